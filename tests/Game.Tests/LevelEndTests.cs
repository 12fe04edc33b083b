/*
 * Plays the end of scene 2 twice through the portal: each run sets the player's tallies, moves it
 * into the portal, then checks the analytics line, the saved record and the delayed score board
 * before reloading the scene. Toggling game music at the end of each run makes the second reload
 * start muted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelEndTests
{
	[Fact]
	public void ThePortalSavesTheRunAndShowsTheScoreBoard()
	{
		Level level = null;
		GameObject board = null;
		Scene.Load(2, () =>
		{
			level = new Level();
			for (int i = 0; i < 2; i++) Scene.Obj("Enemy", null, 50, 0).tag = "enemy";
			for (int i = 0; i < 10; i++) Scene.Trigger("Coin", 60 + i, 0).Add<collectable>();
			board = Scene.Obj("ScoreBoard");
			board.SetActive(false);
			exitController exit = Scene.Trigger("Portal", 10, 0).Add<exitController>();
			exit.scoreBoard = board;
		});

		for (int run = 0; run < 2; run++)
		{
			Engine.Frame();
			level.oru.killedEnemies = 2;
			level.oru.collectedCoins = 8;
			// Run one scores 300 and run two 200.
			level.oru.killingPoints = 300 - run * 100;
			level.manager.coinsCount = 8;
			level.player.transform.position = new Vector3(10, 0, 0);
			Scene.Until(() => !level.player.activeSelf);
			Assert.Contains("Analytics Level-1success {coinStar: True, rescueStar: True, killStar: True}", Engine.Log);
			SaveAndLoad.Load();
			Assert.Equal(8, SaveAndLoad.savedGame[0].CollectedCoins);
			// Still 300 on the second run, so a lower score does not replace the saved best.
			Assert.Equal(300, SaveAndLoad.savedGame[0].ScorePoints[0]);
			Assert.Equal(3, SaveAndLoad.savedGame[0].LevelStars[0]);
			// The score board appears between 3.9 s and 4.1 s after the player disappears, and the
			// music is muted by then.
			Engine.Run(3.9f);
			Assert.False(board.activeSelf);
			Engine.Run(0.2f);
			Assert.True(board.activeSelf);
			Assert.True(Scene.Music.mute);
			SceneManager.LoadScene(2);
			Engine.Run(2 / 60f);
			// The next scene's music plays again unless the user has muted it (second run).
			Assert.True(Scene.Music.isPlaying);
			Assert.Equal(run == 1, Scene.Music.mute);
			SoundManager.instance.ToggleGameMusic();
		}
	}
}

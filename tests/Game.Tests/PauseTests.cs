/*
 * Checks the pause flow, the power shop, death handling with rewarded revives, and the countdown.
 * Tests load scenes or start levels, call the PauseScript button handlers directly, then check
 * time scale, music, canvases, coins, saved data and which Level or GameManager instance is
 * current. Where the game runs with time frozen, UntilWallClock polls with real sleeps instead of
 * Engine time.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests
{
	/// <summary>
	/// True only when the pause canvas and the named screen under it are both active.
	/// </summary>
	static bool Shows(Level level, string screen) { return level.pauseCanvas.activeSelf && level.pauseCanvas.transform.Find(screen).gameObject.activeSelf; }

	[Fact]
	public void PauseFreezesTheGameAndItsButtonsLeaveOrReload()
	{
		Level level = null;
		// Scene 0 is the splash, with no PauseScript of its own.
		Scene.Load(2, () => { if (SceneManager.GetActiveScene().buildIndex > 0) level = new Level(); else Scene.Manager(); });
		Engine.Frame();
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.False(Scene.Music.isPlaying);
		Assert.False(level.controls.activeSelf);
		Assert.True(Shows(level, "PauseScreen"));
		Assert.False(Shows(level, "PlayerDieScreen"));

		// The same handler resumes: time scale, music and controls come back and the canvas
		// closes.
		level.pause.pauseButton();
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Scene.Music.isPlaying);
		Assert.True(level.controls.activeSelf);
		Assert.False(level.pauseCanvas.activeSelf);

		// Restart reloads scene 2 and a new GameManager replaces the old one.
		GameManager first = GameManager.instance;
		level.pause.RestartButton();
		Engine.Frame();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.NotSame(first, GameManager.instance);
		Engine.Frame();
		// NextLevel moves from scene 2 to scene 3.
		Level.Current.pause.NextLevel();
		Engine.Frame();
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Engine.Frame();
		Level.Current.pause.pauseButton();
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		// Leaving for the main menu while paused lands on scene 0 with time scale back to 1.
		Level.Current.pause.MainMenu();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Time scale is 0 while the shop or prompt is open, so this sleeps 50 ms per frame, up to 100
	/// times (about 5 s), and then asserts.
	/// </summary>
	static void UntilWallClock(Func<bool> condition)
	{
		for (int i = 0; i < 100 && !condition(); i++) { Thread.Sleep(50); Engine.Frame(); }
		Assert.True(condition());
	}

	[Fact]
	public void ThePowerShopSellsUnlockedPowersForCoins()
	{
		Level level = null;
		Scene.Load(2, () =>
		{
			// Seeds 600 coins with powers 0, 1 and 3 unlocked.
			Scene.Save(s => { s.CollectedCoins = 600; s.UnlockedPowers[0] = true; s.UnlockedPowers[1] = true; s.UnlockedPowers[3] = true; });
			level = new Level();
		});
		Engine.Frame();
		ControlButtonBlink blink = level.power.GetComponent<ControlButtonBlink>();
		Assert.True(blink.startBlink);
		level.pause.PowerSelect();
		Assert.False(blink.startBlink);
		Assert.True(SaveAndLoad.savedGame[0].introducedPowerButtonBool);
		Engine.Frame();
		Assert.True(level.powerScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		bool[] locks = new bool[6];
		// Child 3 of each power slot is checked; slots 1 to 3 are expected open and slots 0, 4 and
		// 5 locked.
		for (int i = 0; i < 6; i++) locks[i] = level.baseObj.transform.GetChild(i).GetChild(3).gameObject.activeSelf;
		Assert.Equal(new[] { true, false, false, false, true, true }, locks);

		// Choosing 4 costs nothing and changes nothing; choosing 3 costs 500 (600 to 100), saves
		// the total, sets powerSeq to 3 and fills SuperPower.
		level.pause.SetPower(4);
		Assert.Equal(600, GameManager.instance.coinsCount);
		Assert.Equal(1, level.oru.powerSeq);
		level.pause.SetPower(3);
		Assert.Equal(100, GameManager.instance.coinsCount);
		Assert.Equal("100", level.coinsText.text);
		Assert.Equal(100, SaveAndLoad.savedGame[0].CollectedCoins);
		Assert.Equal(3, level.oru.powerSeq);
		Assert.Equal(100f, level.oru.SuperPower);
		UntilWallClock(() => !level.powerScreen.activeSelf);
		Assert.Equal(1, Time.timeScale);

		level.pause.PowerSelect();
		Engine.Frame();
		// With 100 coins, choosing 5 shows the prompt and leaves coins and power unchanged.
		level.pause.SetPower(5);
		Engine.Frame();
		Assert.True(level.prompt.activeSelf);
		Assert.Equal(100, GameManager.instance.coinsCount);
		Assert.Equal(3, level.oru.powerSeq);
		UntilWallClock(() => !level.prompt.activeSelf);
	}

	[Fact]
	public void ADeathShowsTheDieScreenAndARewardedAdRevivesOnce()
	{
		Level level = Scene.StartLevel();
		// With a checkpoint set, a death offers a revive on the die screen instead of restarting.
		level.oru.checkpointPos = new Vector3(3, 0, 0);
		level.oru.health = 0;
		Engine.Frame();
		Assert.False(Scene.Music.isPlaying);
		// Music stops at once, and the die screen appears between 3.9 s and 4.1 s after the death.
		Engine.Run(3.9f);
		Assert.False(level.pauseCanvas.activeSelf);
		Engine.Run(0.2f);
		Assert.True(Shows(level, "PlayerDieScreen"));
		Assert.False(level.dieNotify.activeSelf);
		Assert.True(level.follow.playerDead);

		// Offline, the revive shows the die notice instead of an ad.
		Application.internetReachability = NetworkReachability.NotReachable;
		level.pause.PlayRewardedAdVideo();
		Assert.True(level.dieNotify.activeSelf);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		level.pause.PlayRewardedAdVideo();
		// Online, the finished ad restores 100 health, moves the player to the checkpoint and
		// clears the camera's dead flag.
		Assert.Contains("Analytics Ad Finished {Type: 0, scene: 2}", Engine.Log);
		Assert.Equal(100f, level.oru.health);
		Assert.Equal(new Vector3(3, 0, 0), level.player.transform.position);
		Assert.False(level.follow.playerDead);
		Engine.Frame();
		Assert.True(level.controls.activeSelf);

		// A second death after the revive reloads the level, giving a new GameManager, instead of
		// offering another revive.
		GameManager first = GameManager.instance;
		level.oru.health = 0;
		Engine.Run(4.1f);
		Assert.NotSame(first, GameManager.instance);
	}

	[Fact]
	public void WithoutACheckpointADeathRestartsAndWithNoAdReadyTheReviveIsAtOnce()
	{
		Level level = Scene.StartLevel();
		level.oru.health = 0;
		// Without a checkpoint the level reloads within 4.1 s, so a new Level becomes current.
		Engine.Run(4.1f);
		Assert.NotSame(level, Level.Current);

		level = Level.Current;
		Engine.Frame();
		level.oru.checkpointPos = new Vector3(3, 0, 0);
		level.oru.health = 0;
		Engine.Run(4.1f);
		Assert.True(Shows(level, "PlayerDieScreen"));
		// With no ad ready nothing is logged for an ad and the revive happens at once.
		Engine.AdReady = false;
		level.pause.PlayRewardedAdVideo();
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Advertisement"));
		Assert.Equal(100f, level.oru.health);
		Assert.Equal(new Vector3(3, 0, 0), level.player.transform.position);
	}

	[Fact]
	public void TheCountdownCountsFromTenAndReloads()
	{
		Level level = Scene.StartLevel();
		GameObject counter = Scene.Obj("Countdown");
		counter.Add<RectTransform>().sizeDelta = new Vector2(100, 100);
		Text text = counter.Add<Text>();
		counter.Add<countDownScript>();
		Engine.Frame();
		// Shows "10" after the first frame and "9" one second later, with the rect size unchanged.
		Assert.Equal("10", text.text);
		Engine.Run(1f);
		Assert.Equal("9", text.text);
		Assert.Equal(new Vector2(100, 100), counter.GetComponent<RectTransform>().sizeDelta);
		// At 14.5 s it shows "0" and the level is still current; by 16 s the level has reloaded.
		Engine.Run(13.5f);
		Assert.Equal("0", text.text);
		Assert.Same(level, Level.Current);
		Engine.Run(1.5f);
		Assert.NotSame(level, Level.Current);
	}
}

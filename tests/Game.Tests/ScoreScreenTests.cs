/*
 * Drives ScoreScreen on a score board built by hand in level 1. Each test sets GameManager's
 * counts, activates the board, and steps frames until the bars fill one after another and the
 * score counts up. It then checks the stars, the labels, the high score mark and the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreScreenTests
{
	/// <summary>
	/// The children are made in the order Fill, Label, Icon, Star, so the tests read the label at
	/// child 1 and the star at child 3.
	/// </summary>
	static GameObject Bar(string name, GameObject board)
	{
		GameObject bar = Scene.Obj(name, board);
		bar.Add<Slider>();
		bar.Add<AudioSource>();
		Scene.Obj("Fill", bar);
		Scene.Obj("Label", bar).Add<Text>();
		Scene.Obj("Icon", bar);
		Scene.Obj("Star", bar);
		return bar;
	}

	// Level 1 with the score board, inactive until the portal shows it.
	static ScoreScreen Board()
	{
		ScoreScreen screen = null;
		Scene.Load(2, () =>
		{
			new Level();
			GameObject board = Scene.Obj("ScoreBoard");
			board.Add<AudioSource>();
			GameObject buttons = Scene.Obj("Buttons", board);
			for (int i = 0; i < 3; i++)
			{
				Scene.Obj("Button" + i, buttons).Add<Button>();
				// Each button gets a Blink, which the tests expect to be turned on once counting
				// ends.
				buttons.transform.GetChild(i).gameObject.Add<Blink>();
			}
			screen = board.Add<ScoreScreen>();
			screen.coinsCount = Scene.Obj("Coins", board).Add<Text>();
			screen.LevelScore = Scene.Obj("Score", board).Add<Text>();
			screen.HighScore = Scene.Obj("HighScore", board);
			screen.levelStone = Scene.Obj("Stones", board);
			// The Level1 stone starts inactive; the first test expects the board to turn it on.
			Scene.Obj("Level1", screen.levelStone).SetActive(false);
			screen.coinsBar = Bar("CoinsBar", board);
			screen.rescueBar = Bar("RescueBar", board);
			screen.killBar = Bar("KillBar", board);
			board.SetActive(false);
		});
		Engine.Frame();
		return screen;
	}

	static bool Star(GameObject bar) { return bar.transform.GetChild(3).gameObject.activeSelf; }

	[Fact]
	public void TheScoreBoardFillsItsBarsCountsTheScoreAndUnlocksItsButtons()
	{
		ScoreScreen screen = Board();
		GameManager gm = GameManager.instance;
		// The expected ratios are coins 8/10 = 0.8, prisoners 2/2 = 1 and kills 3/4 = 0.75. The
		// counted score ends at currentScore, 300.
		gm.LevelCoins = 8;
		gm.TotalLevelCoins = 10;
		gm.LevelPrisoners[0] = 2;
		gm.TotalPrisoners[0] = 2;
		gm.KilledEnemies[0] = 3;
		gm.TotalEnemies[0] = 4;
		gm.ScorePoints[0] = 200;
		gm.currentScore = 300;
		screen.gameObject.SetActive(true);
		Engine.Frame();
		Assert.False(screen.transform.GetChild(0).GetChild(0).GetComponent<Button>().interactable);
		Assert.True(screen.levelStone.transform.GetChild(0).gameObject.activeSelf);

		// The bars fill in order, so waiting for the next bar to start means the one before it has
		// finished.
		Scene.Until(() => screen.rescueBar.GetComponent<Slider>().value > 0);
		Assert.Equal(0.8f, screen.coinsBar.GetComponent<Slider>().value, 1);
		Scene.Until(() => screen.killBar.GetComponent<Slider>().value > 0);
		Assert.Equal(1f, screen.rescueBar.GetComponent<Slider>().value);
		// "251" is a point partway through the count. By then the kill bar has settled near 0.75
		// with only two stars shown, and the high score is still hidden.
		Scene.Until(() => screen.LevelScore.text == "251");
		Assert.InRange(screen.killBar.GetComponent<Slider>().value, 0.75f, 0.78f);
		Assert.Equal("3/4", screen.killBar.transform.GetChild(1).GetComponent<Text>().text);
		Assert.True(Star(screen.coinsBar));
		Assert.True(Star(screen.rescueBar));
		Assert.False(Star(screen.killBar));
		Assert.False(screen.HighScore.activeSelf);

		// The high score mark appears within 0.1 s after the count reaches 300, and the three
		// buttons then become usable and blink.
		Scene.Until(() => screen.LevelScore.text == "300");
		Engine.Run(0.1f);
		Assert.True(screen.HighScore.activeSelf);
		for (int i = 0; i < 3; i++)
		{
			Transform button = screen.transform.GetChild(0).GetChild(i);
			Assert.True(button.GetComponent<Button>().interactable);
			Assert.True(button.GetComponent<Blink>().DoBlink);
		}
	}

	[Fact]
	public void ALevelWithNoPrisonersOrEnemiesFillsThoseBarsAndStillCounts()
	{
		ScoreScreen screen = Board();
		// With no prisoners or enemies, those bars read "0/0" and still earn their stars.
		GameManager.instance.LevelCoins = GameManager.instance.TotalLevelCoins = 10;
		GameManager.instance.currentScore = 60;
		screen.gameObject.SetActive(true);
		Scene.Until(() => screen.LevelScore.text == "60");
		Assert.Equal("0/0", screen.rescueBar.transform.GetChild(1).GetComponent<Text>().text);
		Assert.True(Star(screen.rescueBar));
		Assert.True(Star(screen.killBar));
		// The first button becomes usable one frame after the count reaches 60.
		Engine.Frame();
		Assert.True(screen.transform.GetChild(0).GetChild(0).GetComponent<Button>().interactable);
	}
}

/*
 * Builds menu scenes in scene 1 and checks the level cards, the main screen's settings, sound
 * toggles and links, the rate dialog, and the free-coins ad button. Saved data is seeded with
 * Scene.Save before the components start, and results are read back from the UI objects, the
 * engine log and SaveAndLoad after frames or timed runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The lock stone starts inactive, so a locked card shows LevelMenu switching it on.
	/// </summary>
	static LevelMenu Card(int level)
	{
		GameObject card = Scene.Obj("Card" + level);
		LevelMenu menu = card.Add<LevelMenu>();
		menu.level = level;
		menu.star1 = Scene.Obj("Star1", card);
		menu.star2 = Scene.Obj("Star2", card);
		menu.star3 = Scene.Obj("Star3", card);
		menu.Number = Scene.Obj("Number", card).Add<Text>();
		menu.LockedStone = Scene.Obj("LockedStone", card);
		menu.LockedStone.SetActive(false);
		return menu;
	}

	static bool[] Stars(LevelMenu m) { return new[] { m.star1.activeSelf, m.star2.activeSelf, m.star3.activeSelf }; }

	[Fact]
	public void LevelCardsShowLockStarsAndBestScore()
	{
		LevelMenu first = null, second = null, third = null;
		Scene.Load(1, () =>
		{
			// Seeds level 0 with a best score of 120 and two stars; later levels keep their
			// defaults.
			Scene.Save(s => { s.ScorePoints[0] = 120; s.LevelStars[0] = 2; });
			Scene.Sound();
			Scene.Manager();
			first = Card(0);
			second = Card(1);
			third = Card(2);
		});
		Engine.Frame();

		// Level 0 and level 1 are open while level 2, which follows the starless level 1, is
		// locked.
		Assert.False(first.LockedStone.activeSelf);
		// Two saved stars light star1 and star2 only.
		Assert.Equal(new[] { true, true, false }, Stars(first));
		Assert.Equal("120", first.Number.text);
		Assert.False(second.LockedStone.activeSelf);
		Assert.Equal(new[] { false, false, false }, Stars(second));
		Assert.True(third.LockedStone.activeSelf);
	}

	[Fact]
	public void MainMenuSettingsSoundTogglesPopOutAndExit()
	{
		MainScreen menu = null;
		MainScreenButton social = null;
		Scene.Load(1, () =>
		{
			Scene.Sound();
			Scene.Manager();
			GameObject screen = Scene.Obj("MainScreen");
			Scene.Obj("Title", screen);
			GameObject socialButton = Scene.Obj("Social", screen);
			Scene.Obj("Icons", socialButton);
			socialButton.Add<Button>();
			social = socialButton.Add<MainScreenButton>();
			Scene.Obj("Settings", screen);
			menu = screen.Add<MainScreen>();
			menu.MusicCancelIcon = Scene.Obj("MusicCancel");
			menu.AudioCancelIcon = Scene.Obj("AudioCancel");
		});
		Engine.Frame();
		Transform t = menu.transform;
		// Children are Title (0), Social (1) and Settings (2); Settings starts hidden.
		Assert.False(t.GetChild(2).gameObject.activeSelf);

		// Escape swaps Title and Social out for Settings, and a second Escape swaps them back.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { false, false, true }, new[] { t.GetChild(0).gameObject.activeSelf, t.GetChild(1).gameObject.activeSelf, t.GetChild(2).gameObject.activeSelf });
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { true, true, false }, new[] { t.GetChild(0).gameObject.activeSelf, t.GetChild(1).gameObject.activeSelf, t.GetChild(2).gameObject.activeSelf });

		Assert.False(menu.MusicCancelIcon.activeSelf);
		// One call of each toggle turns game sound off and mutes the music, showing both cancel
		// icons; toggling sound again hides only the audio icon.
		social.ToggleSound();
		social.ToggleMusic();
		Engine.Frame();
		Assert.False(SoundManager.instance.audioSound);
		Assert.True(Scene.Music.mute);
		Assert.True(menu.MusicCancelIcon.activeSelf);
		Assert.True(menu.AudioCancelIcon.activeSelf);
		social.ToggleSound();
		Engine.Frame();
		Assert.False(menu.AudioCancelIcon.activeSelf);

		GameObject icons = social.transform.GetChild(0).gameObject;
		// Each click of the social button flips its Icons child.
		social.GetComponent<Button>().onClick.Invoke();
		Assert.False(icons.activeSelf);
		social.GetComponent<Button>().onClick.Invoke();
		Assert.True(icons.activeSelf);
		// Following a social link logs the OpenURL call and closes the icons.
		social.FacebookButton();
		Assert.Contains("OpenURL https://www.facebook.com/examplestudio/", Engine.Log);
		Assert.False(icons.activeSelf);
		menu.ExitApplication();
		Assert.Contains("Application.Quit", Engine.Log);
	}

	/// <summary>
	/// Loads scene 1 with the given best score saved at ScorePoints[1] and a fresh RateUs object.
	/// </summary>
	static RateUs RateScene(int levelTwoScore)
	{
		RateUs rate = null;
		Scene.Load(1, () =>
		{
			Scene.Save(s => s.ScorePoints[1] = levelTwoScore);
			Scene.Sound();
			Scene.Manager();
			rate = RateUsObject();
		});
		return rate;
	}

	/// <summary>
	/// Child order matters: the panel's child 1 is Like, whose child 0, LikeUs, the test expects to
	/// be shown.
	/// </summary>
	static RateUs RateUsObject()
	{
		GameObject go = Scene.Obj("RateUs");
		GameObject panel = Scene.Obj("DialogPanel", go);
		Scene.Obj("Coins", panel);
		GameObject like = Scene.Obj("Like", panel);
		Scene.Obj("LikeUs", like);
		Scene.Obj("Feedback", like);
		Scene.Obj("Rate", panel);
		return go.Add<RateUs>();
	}

	static GameObject Panel(RateUs rate) { return rate.transform.Find("DialogPanel").gameObject; }

	[Fact]
	public void RateUsAsksAfterLevelTwoUntilRatedOrRefused()
	{
		// With a positive score the panel appears between 0.4 s and 0.6 s after the load.
		RateUs rate = RateScene(50);
		Engine.Run(0.4f);
		Assert.False(Panel(rate).activeSelf);
		Engine.Run(0.2f);
		Assert.True(Panel(rate).activeSelf);
		Assert.True(Panel(rate).transform.GetChild(1).GetChild(0).gameObject.activeSelf);

		// SendReport opens a mail link; RateTheApp opens the store page, hides the panel and saves
		// DoneRating, after which a new RateUs stays hidden.
		rate.SendReport();
		Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL mailto:feedback@studio.example?subject="));
		rate.RateTheApp();
		Assert.Contains("OpenURL market://details?id=YOUR_APP_ID", Engine.Log);
		Assert.False(Panel(rate).activeSelf);
		Assert.True(SaveAndLoad.savedGame[0].DoneRating);
		RateUs again = RateUsObject();
		Engine.Run(1f);
		Assert.False(Panel(again).activeSelf);

		rate = RateScene(50);
		Engine.Frame();
		// Refusing saves DoNotShowRateDialog, as the reload from storage shows.
		rate.DoNotShowAgain();
		SaveAndLoad.Load();
		Assert.True(SaveAndLoad.savedGame[0].DoNotShowRateDialog);

		// With a score of 0 the panel has not appeared after a full second.
		rate = RateScene(0);
		Engine.Run(1f);
		Assert.False(Panel(rate).activeSelf);
	}

	[Fact]
	public void FreeCoinsAdAddsCoinsAndTheButtonWaitsOutItsCooldown()
	{
		LevelMenuCoins coins = null;
		UnityAds ads = null;
		Scene.Load(1, () =>
		{
			Scene.Save(s => s.CollectedCoins = 250);
			Scene.Sound();
			Scene.Manager();
			ads = Scene.Obj("Main Camera").Add<UnityAds>();
			GameObject panel = Scene.Obj("CoinsPanel");
			GameObject shown = Scene.Obj("Coins", panel);
			Scene.Obj("Icon", shown);
			Scene.Obj("Count", shown).Add<Text>();
			GameObject button = Scene.Obj("FreeCoins");
			button.Add<Button>();
			Scene.Obj("Timer", button).Add<Text>();
			Scene.Obj("AdIcon", button);
			coins = panel.Add<LevelMenuCoins>();
			coins.FreeCoinsButton = button;
			coins.RewardPrompt = Scene.Obj("RewardPrompt");
			Scene.Obj("Reward", coins.RewardPrompt);
			Scene.Obj("Other", coins.RewardPrompt);
			// The cooldown in milliseconds, kept short so the test can wait it out.
			coins.msToWaitForFreeCoinsButtonActive = 1000;
		});
		Engine.Frame();
		Button free = coins.FreeCoinsButton.GetComponent<Button>();
		Assert.True(free.interactable);

		// A skipped ad leaves the coins at 250 and the button usable.
		Engine.AdResult = UnityEngine.Advertisements.ShowResult.Skipped;
		ads.showRewardedAd(1);
		Engine.Frame();
		Assert.Equal(250, GameManager.instance.coinsCount);
		Assert.True(free.interactable);

		// A finished ad adds 100 (250 to 350), saves it, updates the count text, shows the reward
		// prompt and swaps the ad icon for the timer while disabling the button.
		Engine.AdResult = UnityEngine.Advertisements.ShowResult.Finished;
		ads.showRewardedAd(1);
		Engine.Frame();
		Assert.Equal(350, GameManager.instance.coinsCount);
		SaveAndLoad.Load();
		Assert.Equal(350, SaveAndLoad.savedGame[0].CollectedCoins);
		Assert.Equal("350", coins.transform.GetChild(0).GetChild(1).GetComponent<Text>().text);
		Assert.True(coins.RewardPrompt.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(free.interactable);
		Assert.True(coins.FreeCoinsButton.transform.Find("Timer").gameObject.activeSelf);
		Assert.False(coins.FreeCoinsButton.transform.Find("AdIcon").gameObject.activeSelf);

		// The cooldown is checked against real time, not Engine time, so a 1100 ms sleep is needed
		// to pass the 1000 ms wait.
		System.Threading.Thread.Sleep(1100);
		Engine.Frame();
		Assert.True(free.interactable);
		Assert.True(coins.FreeCoinsButton.transform.Find("AdIcon").gameObject.activeSelf);
	}
}

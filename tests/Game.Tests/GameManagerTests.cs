/*
 * Drives scene loads through the test harness and checks the game manager's level bookkeeping,
 * scene switching with ads, and the splash sequence. Each test builds its objects inside the
 * callback given to Scene.Load, then advances frames with Engine.Frame or Engine.Run so start-up
 * code and coroutines run before the asserts read component state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests
{
	/// <summary>
	/// Builds a prisoner trigger at x with a sprite and Cage and Chains children, all attached
	/// before the prisoner component is added.
	/// </summary>
	static GameObject Prisoner(float x)
	{
		GameObject p = Scene.Trigger("Prisoner", x, 0);
		p.Add<SpriteRenderer>();
		Scene.Obj("Cage", p);
		Scene.Obj("Chains", p);
		p.Add<prisoner>();
		return p;
	}

	[Fact]
	public void LevelStartCountsTheLevelAndStartsItsMusic()
	{
		Level level = null;
		Scene.Load(3, () =>
		{
			Scene.Save(s => s.CollectedCoins = 42);
			level = new Level();
			Scene.Obj("Enemy1", null, 20, 0).tag = "enemy";
			Scene.Obj("Enemy2", null, 30, 0).tag = "enemy";
			Prisoner(40);
			for (int i = 0; i < 3; i++) Scene.Trigger("Coin", 50 + i, 0).Add<collectable>();
		});
		Engine.Frame();

		// With scene 3 loaded the notice reads "Level 2" and the per-level counts sit at index 1,
		// so these arrays are indexed by build index minus two.
		Assert.Equal(2, level.manager.TotalEnemies[1]);
		Assert.Equal(1, level.manager.TotalPrisoners[1]);
		Assert.Equal(3, level.manager.TotalLevelCoins);
		// The label shows the saved coin total, 42, not the three coins lying in the level.
		Assert.Equal("42", level.coinsText.text);
		Assert.True(Scene.Music.isPlaying);
		Assert.Equal("LevelMusic0", Scene.Music.clip.name);
		Assert.Equal("Level 2", level.Notice);
	}

	[Fact]
	public void LoadTheSceneShowsAVideoAdUnlessShowAdIsOff()
	{
		Scene.Load(2, () => new Level());
		Engine.Frame();
		GameManager.instance.LoadTheScene(4);
		Engine.Frame();
		// The logged ad request names scene 2, the scene being left, not the target scene 4.
		Assert.Contains("Analytics Ad Requested {Type: video, scene: 2}", Engine.Log);
		Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);

		Engine.Log.Clear();
		GameManager.instance.showAd = false;
		GameManager.instance.LoadTheScene(5);
		Engine.Frame();
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Analytics Ad Requested"));
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void SplashFadesWaitsAndLoadsTheMenu()
	{
		Image curtain = null;
		Text loading = null;
		Scene.Load(0, () =>
		{
			// Keeps the splash objects out of any other scene this callback is run for.
			if (SceneManager.GetActiveScene().buildIndex != 0) return;
			Scene.Sound();
			Scene.Manager();
			GameObject splash = Scene.Obj("Splash");
			curtain = Scene.Obj("Curtain", splash).Add<Image>();
			splash.Add<FadingScreen>();
			loading = Scene.Obj("Loading").Add<Text>();
			loading.gameObject.Add<loadingScreen>();
		});
		var texts = new List<string>();
		// Samples the loading label once per frame for 80 frames; Distinct collapses repeats so
		// only the order of changes is compared, and the closing "Loading" shows the dots wrap
		// around after three.
		for (int i = 0; i < 80; i++) { Engine.Frame(); texts.Add(loading.text); }
		Assert.True(curtain.color.a < 0.3f);
		Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading" }, Distinct(texts));
		// The splash stays on scene 0 for two more seconds after the fade and has moved to the
		// menu, scene 1, by five.
		Engine.Run(2f);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Engine.Run(3f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	/// <summary>
	/// Collapses consecutive duplicates into one entry per run, so [a, a, b, a] gives [a, b, a],
	/// unlike a set-based distinct.
	/// </summary>
	static List<string> Distinct(List<string> seen)
	{
		var runs = new List<string>();
		foreach (string s in seen) if (runs.Count == 0 || runs[runs.Count - 1] != s) runs.Add(s);
		return runs;
	}
}

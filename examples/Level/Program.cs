// The host's part for one level: sets the engine stand-in up, builds scenes 0, 1 and 2 as their
// scene files would, and plays through them as a player would, printing what the game shows.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

static class Program
{
	static GameObject prefabs;
	static Text notice;
	static OruController player;
	static ScoreScreen scoreBoard;
	static LevelMenu levelCard;

	static void Main()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "level-example");
		Directory.CreateDirectory(Application.persistentDataPath);
		File.Delete(Path.Combine(Application.persistentDataPath, "78cf3449b0358a93fb3cd2c64f0c7574.gd"));
		Engine.LoadScene = index =>
		{
			Console.WriteLine("-- scene " + index);
			if (index == 0) Splash();
			else if (index == 1) LevelSelect();
			else if (index == 2) Level1();
		};
		Engine.LoadScene(0);

		while (SceneManager.GetActiveScene().buildIndex == 0) Engine.Frame();
		Engine.Frame();
		Console.WriteLine("Level 1 card shows score " + levelCard.Number.text + (levelCard.LockedStone.activeSelf ? ", locked" : ", open"));
		levelCard.GetComponent<Button>().onClick.Invoke();
		Engine.Frame();

		player.StartMoving(1);
		string shown = null;
		Button restart = scoreBoard.transform.GetChild(0).GetChild(0).GetComponent<Button>();
		while (!scoreBoard.gameObject.activeInHierarchy || scoreBoard.LevelScore.text != GameManager.instance.currentScore + "" || !restart.interactable)
		{
			Engine.Frame();
			if (notice.gameObject.activeInHierarchy && notice.text != shown) Console.WriteLine("Notice: " + (shown = notice.text));
		}

		Console.WriteLine("Coins text: " + GameManager.instance.coinsText.text);
		Console.WriteLine("Score board: " + scoreBoard.LevelScore.text);
		foreach (GameObject bar in new[] { scoreBoard.coinsBar, scoreBoard.rescueBar, scoreBoard.killBar })
			Console.WriteLine("  " + bar.name + " " + bar.GetComponent<Slider>().value.ToString("0.00") + " " + bar.transform.GetChild(1).GetComponent<Text>().text + (bar.transform.GetChild(3).gameObject.activeSelf ? " star" : ""));
		Console.WriteLine("Game log:");
		foreach (string line in Engine.Log) Console.WriteLine("  " + line);
		SaveAndLoad.Load();
		Console.WriteLine("Saved: level 1 score " + SaveAndLoad.savedGame[0].ScorePoints[0] + ", stars " + SaveAndLoad.savedGame[0].LevelStars[0] + ", coins " + SaveAndLoad.savedGame[0].CollectedCoins);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Prefab(string name)
	{
		if (prefabs == null || !prefabs) { prefabs = Obj("Prefabs"); prefabs.SetActive(false); }
		return Obj(name, prefabs);
	}

	static GameObject Trigger(string name, float x, float y = 0, float size = 1)
	{
		GameObject go = Obj(name, null, x, y);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(size, size);
		return go;
	}

	static Text Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<Text>(); }

	static void Splash()
	{
		GameObject music = Obj("SoundManager");
		music.AddComponent<AudioSource>();
		SoundManager sound = music.AddComponent<SoundManager>();
		sound.mainScreenMusic = new AudioClip("MainScreenMusic");
		sound.levelMusics = new[] { new AudioClip("Forest"), new AudioClip("Caves"), new AudioClip("Ice"), new AudioClip("Lava"), new AudioClip("Sky") };
		Obj("GameManager").AddComponent<GameManager>();
		GameObject splash = Obj("SplashCanvas");
		Obj("Curtain", splash).AddComponent<Image>();
		splash.AddComponent<FadingScreen>();
		Label("Loading", splash).gameObject.AddComponent<loadingScreen>();
	}

	static void LevelSelect()
	{
		Obj("GameManager").AddComponent<GameManager>();
		Obj("Main Camera").AddComponent<UnityAds>();
		GameObject card = Obj("Level1Card");
		card.AddComponent<Button>().onClick.AddListener(() => GameManager.instance.LoadTheScene(2));
		LevelMenu menu = levelCard = card.AddComponent<LevelMenu>();
		menu.star1 = Obj("Star1", card);
		menu.star2 = Obj("Star2", card);
		menu.star3 = Obj("Star3", card);
		menu.LockedStone = Obj("LockedStone");
		menu.LockedStone.SetActive(false);
		menu.Number = Label("Number", card);

		GameObject coins = Obj("CoinsPanel");
		GameObject coinsShown = Obj("Coins", coins);
		Obj("Icon", coinsShown);
		Label("Count", coinsShown);
		GameObject free = Obj("FreeCoins");
		free.AddComponent<Button>();
		Label("Timer", free);
		Obj("AdIcon", free);
		LevelMenuCoins menuCoins = coins.AddComponent<LevelMenuCoins>();
		menuCoins.FreeCoinsButton = free;
		menuCoins.RewardPrompt = Obj("RewardPrompt");
		Obj("Reward", menuCoins.RewardPrompt);
	}

	static void Level1()
	{
		GameObject controls = Obj("ControlsCanvas");
		GameObject coinsPanel = Obj("Coins", controls);
		GameManager manager = Obj("GameManager").AddComponent<GameManager>();
		manager.coinsText = Label("CoinsText", coinsPanel);
		manager.applauseSound = new AudioClip("Applause");
		Obj("CoinsCount", coinsPanel).AddComponent<Blink>();
		GameObject notify = Obj("notify", controls);
		notice = Label("Text", Obj("Notice", notify));
		GameObject command = Obj("Command", notify);
		Label("Text", command);
		Obj("Frame", command);
		Obj("OK", command);
		GameObject powerButton = Obj("PowerButton", controls);
		powerButton.AddComponent<Button>();
		powerButton.AddComponent<ControlButtonBlink>().powerButton = true;
		Obj("Icon", Obj("Prisoner1", Obj("PrisonerCount", controls)));

		GameObject pauseCanvas = Obj("PauseCanvas");
		Obj("PauseScreen", pauseCanvas);
		Obj("notify", Obj("PlayerDieScreen", pauseCanvas));
		GameObject powerScreen = Obj("PowerSelectScreen");
		GameObject powers = Obj("Powers", powerScreen);
		for (int i = 0; i < 6; i++)
		{
			GameObject slot = Obj("Power" + i, powers);
			for (int j = 0; j < 4; j++) Obj(j == 3 ? "Lock" : "Part" + j, slot);
		}

		GameObject healthBar = Obj("HealthBar");
		healthBar.AddComponent<Slider>().maxValue = 100;
		healthBar.AddComponent<Blink>();
		Obj("heart", healthBar).AddComponent<Blink>();
		GameObject body = Obj("Player");
		body.tag = "Player";
		body.layer = 12;
		body.AddComponent<Rigidbody2D>().gravityScale = 0;
		body.AddComponent<BoxCollider2D>();
		body.AddComponent<SpriteRenderer>();
		body.AddComponent<AudioSource>();
		body.AddComponent<Animator>();
		player = body.AddComponent<OruController>();
		player.playerHealthBar = healthBar;

		GameObject cam = Obj("Main Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFollow>().targetObject = body.transform;
		PauseScript pause = cam.AddComponent<PauseScript>();
		pause.pauseCanvas = pauseCanvas;
		pause.ControlsCanvas = controls;
		pause.DieScreen = Obj("DieScreen");
		pause.PowerSelectScreen = powerScreen;
		pause.Player = body;
		pause.baseObj = powers;
		pause.prompt = Obj("Prompt", powerScreen);
		cam.AddComponent<UnityAds>().Player = body;
		player.mainCam = cam;

		for (int i = 0; i < 3; i++) Trigger("Coin", 2 + i).AddComponent<collectable>().coinCollect = new AudioClip("Coin");
		Trigger("Checkpoint", 6).AddComponent<checkpoint>();
		GameObject prisonerObj = Trigger("Prisoner", 8);
		prisonerObj.AddComponent<SpriteRenderer>();
		Obj("Cage", prisonerObj);
		Obj("Chains", prisonerObj);
		prisoner prisoner = prisonerObj.AddComponent<prisoner>();
		prisoner.points = PointsPrefab();
		prisoner.particles = Prefab("FreeParticles");
		prisoner.SafeHide = Prefab("SafeHide");
		prisoner.freeSound = new AudioClip("Free");
		prisoner.ThanksVoice = new AudioClip("Thanks");

		// An enemy that drops into the pit at the start counts as the level's one kill.
		GameObject enemy = Obj("Enemy", null, 5, 3);
		enemy.tag = "enemy";
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<BoxCollider2D>();
		Trigger("Pit", 5, -3, 2).AddComponent<skyFall>();

		exitController exit = Trigger("ExitPortal", 11).AddComponent<exitController>();
		exit.scoreBoard = ScoreBoard();
		exit.portalSound = new AudioClip("Portal");
	}

	static GameObject PointsPrefab()
	{
		GameObject points = Prefab("Points");
		points.AddComponent<Renderer>();
		GameObject text = Obj("Text", points);
		text.AddComponent<Renderer>();
		text.AddComponent<TextMesh>();
		points.AddComponent<killPoints>();
		return points;
	}

	static GameObject ScoreBoard()
	{
		GameObject board = Obj("ScoreBoard");
		board.AddComponent<AudioSource>();
		GameObject buttons = Obj("Buttons", board);
		foreach (string name in new[] { "Restart", "Menu", "Next" })
		{
			GameObject b = Obj(name, buttons);
			b.AddComponent<Button>();
			b.AddComponent<Blink>();
		}
		scoreBoard = board.AddComponent<ScoreScreen>();
		scoreBoard.coinSound = new AudioClip("Star");
		scoreBoard.popSound = new AudioClip("Pop");
		scoreBoard.coinsCount = Label("Coins", board);
		scoreBoard.LevelScore = Label("Score", board);
		scoreBoard.HighScore = Obj("HighScore", board);
		scoreBoard.levelStone = Obj("LevelStones", board);
		Obj("Level1", scoreBoard.levelStone).SetActive(false);
		scoreBoard.coinsBar = Bar("CoinsBar", board);
		scoreBoard.rescueBar = Bar("RescueBar", board);
		scoreBoard.killBar = Bar("KillBar", board);
		board.SetActive(false);
		return board;
	}

	static GameObject Bar(string name, GameObject board)
	{
		GameObject bar = Obj(name, board);
		bar.AddComponent<Slider>();
		bar.AddComponent<AudioSource>();
		Obj("Fill", bar);
		Label("Label", bar);
		Obj("Icon", bar);
		Obj("Star", bar);
		return bar;
	}
}

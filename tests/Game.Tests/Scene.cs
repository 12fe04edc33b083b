using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes in code as their scene files would: objects, components, the children the scripts
/// look up, and the field values an inspector would set.
/// </summary>
public static class Scene
{
	static GameObject prefabs;

	/// <summary>A fresh engine and save folder; the builder makes the scene at buildIndex, Awake has run.</summary>
	public static void Load(int buildIndex, Action build)
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		Engine.LoadScene = i => { prefabs = null; build(); };
		SceneManager.LoadScene(buildIndex);
		Engine.Frame();
	}

	/// <summary>Runs frames until the condition holds; fails after ten seconds of game time.</summary>
	public static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 600 && !condition(); i++) Engine.Frame();
		Assert.True(condition(), "condition not reached");
	}

	public static Level StartLevel(float playerX = 0)
	{
		Level level = null;
		Load(2, () => level = new Level(playerX));
		Engine.Frame();
		return level;
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>A prefab: kept under an inactive holder, so only its copies take part.</summary>
	public static GameObject Prefab(string name, int layer = 0)
	{
		if (prefabs == null) { prefabs = new GameObject("Prefabs"); prefabs.SetActive(false); }
		GameObject go = Obj(name, prefabs);
		go.layer = layer;
		return go;
	}

	/// <summary>The points object an enemy leaves: killPoints with a text child.</summary>
	public static GameObject Points()
	{
		GameObject p = Prefab("Points");
		p.Add<Renderer>();
		GameObject text = Obj("Text", p);
		text.Add<Renderer>();
		text.Add<TextMesh>();
		p.Add<killPoints>();
		return p;
	}

	/// <summary>A shot: a PowerController on layer 13 with a body and a trigger.</summary>
	public static GameObject Shot(int shooterValue, int powerSeq, float x, float y)
	{
		GameObject s = Obj("Shot", null, x, y);
		s.layer = 13;
		s.Add<Rigidbody2D>().gravityScale = 0;
		s.Add<BoxCollider2D>().isTrigger = true;
		s.Add<Animator>();
		PowerController pc = s.Add<PowerController>();
		pc.shooterValue = shooterValue;
		pc.powerSeq = powerSeq;
		return s;
	}

	/// <summary>An enemy's body: tagged "enemy", with sprite, body (no gravity), collider, animator and sound.</summary>
	public static GameObject EnemyBody(float x, float y)
	{
		GameObject e = Obj("Enemy", null, x, y);
		e.tag = "enemy";
		e.Add<SpriteRenderer>();
		e.Add<Rigidbody2D>().gravityScale = 0;
		e.Add<BoxCollider2D>();
		e.Add<Animator>();
		e.Add<AudioSource>();
		return e;
	}

	public static GameObject Trigger(string name, float x, float y, float size = 1f)
	{
		GameObject go = Obj(name, null, x, y);
		BoxCollider2D box = go.Add<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(size, size);
		return go;
	}

	public static SoundManager Sound()
	{
		GameObject go = Obj("SoundManager");
		go.Add<AudioSource>();
		SoundManager sound = go.Add<SoundManager>();
		sound.mainScreenMusic = new AudioClip("MainMusic");
		sound.levelMusics = new AudioClip[5];
		for (int i = 0; i < 5; i++) sound.levelMusics[i] = new AudioClip("LevelMusic" + i);
		return sound;
	}

	public static AudioSource Music { get { return SoundManager.instance.GetComponent<AudioSource>(); } }

	public static GameManager Manager(Text coinsText = null)
	{
		GameManager gm = Obj("GameManager").Add<GameManager>();
		gm.coinsText = coinsText;
		gm.applauseSound = new AudioClip("Applause");
		return gm;
	}

	public static void Save(Action<SaveAndLoad.GameStats> change)
	{
		SaveAndLoad.Load();
		SaveAndLoad.GameStats.current = SaveAndLoad.savedGame[0];
		change(SaveAndLoad.GameStats.current);
		SaveAndLoad.Save();
	}

	public static Button Button(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		Button b = go.Add<Button>();
		go.Add<ControlButtonBlink>();
		return b;
	}
}

/// <summary>
/// A level as its scene file holds it: sound, game manager, the camera with CameraFollow,
/// PauseScript and UnityAds and the canvases PauseScript finds, and the player.
/// </summary>
public class Level
{
	/// <summary>The level built last, so a test can follow a reload.</summary>
	public static Level Current;
	public GameObject cam, player, pauseCanvas, controls, notify, dieNotify, powerScreen, prompt, baseObj, healthBar;
	public OruController oru;
	public PauseScript pause;
	public CameraFollow follow;
	public GameManager manager;
	public Text coinsText;
	public Button left, right, jump, power;

	public Level(float playerX = 0, float playerY = 0)
	{
		Current = this;
		Scene.Sound();
		controls = Scene.Obj("ControlsCanvas");
		GameObject coins = Scene.Obj("Coins", controls);
		coinsText = Scene.Obj("CoinsText", coins).Add<Text>();
		Scene.Obj("CoinsCount", coins).Add<Blink>();
		manager = Scene.Manager(coinsText);

		notify = Scene.Obj("notify", controls);
		GameObject notice = Scene.Obj("Notice", notify);
		Scene.Obj("Text", notice).Add<Text>();
		GameObject command = Scene.Obj("Command", notify);
		Scene.Obj("Text", command).Add<Text>();
		Scene.Obj("Image", command);
		Scene.Obj("OK", command);
		power = Scene.Button("PowerButton", controls);
		power.GetComponent<ControlButtonBlink>().powerButton = true;
		left = Scene.Button("Left", controls);
		right = Scene.Button("Right", controls);
		jump = Scene.Button("Jump", controls);
		GameObject prisoners = Scene.Obj("PrisonerCount", controls);
		for (int i = 0; i < 3; i++) Scene.Obj("Icon", Scene.Obj("Slot" + i, prisoners));

		pauseCanvas = Scene.Obj("PauseCanvas");
		Scene.Obj("PauseScreen", pauseCanvas);
		dieNotify = Scene.Obj("notify", Scene.Obj("PlayerDieScreen", pauseCanvas));
		powerScreen = Scene.Obj("PowerSelectScreen");
		prompt = Scene.Obj("Prompt", powerScreen);
		baseObj = Scene.Obj("Base", powerScreen);
		for (int i = 0; i < 6; i++)
		{
			GameObject slot = Scene.Obj("Power" + i, baseObj);
			for (int j = 0; j < 4; j++) Scene.Obj(j == 3 ? "Lock" : "Part" + j, slot);
		}

		healthBar = Scene.Obj("HealthBar");
		healthBar.Add<Slider>().maxValue = 100;
		healthBar.Add<Blink>();
		Scene.Obj("heart", healthBar).Add<Blink>();

		player = Scene.Obj("Player", null, playerX, playerY);
		player.tag = "Player";
		player.layer = 12;
		player.Add<Rigidbody2D>().gravityScale = 0;
		player.Add<BoxCollider2D>();
		player.Add<SpriteRenderer>();
		player.Add<AudioSource>();
		player.Add<Animator>();
		oru = player.Add<OruController>();
		oru.playerHealthBar = healthBar;
		oru.hitMaterial = new Material("Hit");
		oru.defaultMaterial = new Material("Default");

		cam = Scene.Obj("Main Camera", null, playerX, playerY);
		cam.transform.position = new Vector3(playerX, playerY, -10);
		cam.Add<Camera>();
		follow = cam.Add<CameraFollow>();
		follow.targetObject = player.transform;
		pause = cam.Add<PauseScript>();
		pause.pauseCanvas = pauseCanvas;
		pause.ControlsCanvas = controls;
		pause.DieScreen = Scene.Obj("DieScreen");
		pause.PowerSelectScreen = powerScreen;
		pause.Player = player;
		pause.baseObj = baseObj;
		pause.prompt = prompt;
		cam.Add<UnityAds>().Player = player;
		oru.mainCam = cam;
	}

	public string Notice { get { return notify.transform.GetChild(0).GetChild(0).GetComponent<Text>().text; } }
}

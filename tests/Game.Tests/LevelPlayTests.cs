/*
 * Walks the player into level triggers and checks their effects: power-ups, checkpoint and
 * secret-area notices, a time-freezing tutorial, thoughts, prisoner rescue, and keys with single
 * and multi-key doors. Each test starts a level of its own, places components on triggers, moves
 * the player by setting its position, and advances time with Engine.Run or Scene.Until before
 * reading state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelPlayTests
{
	/// <summary>
	/// Places a power-up trigger at x that gives power seq.
	/// </summary>
	static PowerUpController PowerUp(int seq, float x)
	{
		PowerUpController p = Scene.Trigger("PowerUp", x, 0).Add<PowerUpController>();
		p.PowerSeq = seq;
		return p;
	}

	[Fact]
	public void APowerUpGivesAndUnlocksItsPowerWithANoticeTheFirstTime()
	{
		Level level = Scene.StartLevel(5);
		PowerUpController first = PowerUp(3, 5);
		// A first pickup of power 3 fills SuperPower to 100, shows the unlock notice and saves
		// UnlockedPowers[1] as true.
		Scene.Until(() => level.oru.powerSeq == 3);
		Assert.Equal(100f, level.oru.SuperPower);
		Assert.Equal("New Power Unlocked", level.Notice);
		SaveAndLoad.Load();
		Assert.True(SaveAndLoad.savedGame[0].UnlockedPowers[1]);
		Engine.Frame();
		// The pickup is destroyed one frame after being taken.
		Assert.True(first == null);

		Engine.Run(2.1f);
		Assert.False(level.notify.activeSelf);
		// Reset to 1 so a second pickup of power 3 changes powerSeq again; this time no notice
		// shows, the power already being unlocked.
		level.oru.powerSeq = 1;
		PowerUp(3, 5);
		Scene.Until(() => level.oru.powerSeq == 3);
		Assert.False(level.notify.activeSelf);

		// Taking power 4 has stopped the music within half a second.
		PowerUp(4, 5);
		Scene.Until(() => level.oru.powerSeq == 4);
		Engine.Run(0.5f);
		Assert.False(Scene.Music.isPlaying);
	}

	[Fact]
	public void CheckpointAndSecretAreaNoticesShowOnce()
	{
		Level level = Scene.StartLevel(20);
		// Lets the notice shown at level start expire before the triggers are placed.
		Engine.Run(2.1f);
		Scene.Trigger("Checkpoint", 5, 0).Add<checkpoint>();
		Scene.Trigger("Secret", 10, 0).Add<secretArea>();
		level.player.transform.position = new Vector3(5, 0, 0);
		Engine.Run(0.1f);
		// Reaching the checkpoint stores its position as the respawn point.
		Assert.Equal(new Vector3(5, 0, 0), level.oru.checkpointPos);
		Assert.Equal("Checkpoint!", level.Notice);
		level.player.transform.position = new Vector3(10, 0, 0);
		Engine.Run(0.1f);
		Assert.Equal("Secret Area!", level.Notice);

		// After the notices expire, visiting both triggers again shows neither notice.
		Engine.Run(2.1f);
		level.player.transform.position = new Vector3(5, 0, 0);
		Engine.Run(0.1f);
		level.player.transform.position = new Vector3(10, 0, 0);
		Engine.Run(0.1f);
		Assert.False(level.notify.activeSelf);
	}

	[Fact]
	public void ATutorialCommandFreezesTimeUntilDismissed()
	{
		Level level = Scene.StartLevel(20);
		NotifyUser tutorial = Scene.Trigger("Tutorial", 5, 0).Add<NotifyUser>();
		tutorial.MainCam = level.cam;
		tutorial.Jump = level.jump.gameObject;
		tutorial.type = 2;
		tutorial.Message = "Tap to jump";
		Engine.Frame();
		level.player.transform.position = new Vector3(5, 0, 0);
		// The tutorial freezes time at 0; the extra frame lets its message and the jump button's
		// blink show.
		Scene.Until(() => Time.timeScale == 0);
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Tap to jump", level.notify.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
		Assert.True(level.notify.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(level.jump.GetComponent<ControlButtonBlink>().startBlink);

		// Pressing jump stops the blink; once TimeScaleOne resumes time the notice stays up for
		// 1.5 s and is gone by 1.7 s.
		level.jump.onClick.Invoke();
		Assert.False(level.jump.GetComponent<ControlButtonBlink>().startBlink);
		level.pause.TimeScaleOne();
		Engine.Run(1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(level.notify.activeSelf);
		Engine.Run(0.2f);
		Assert.False(level.notify.activeSelf);
	}

	[Fact]
	public void AThoughtShowsForAMoment()
	{
		Level level = Scene.StartLevel(20);
		GameObject thoughts = Scene.Obj("ThoughtCanvas");
		// Only child 0 starts active; thoughtNumber 1 shows child 1 instead and hides child 0.
		for (int i = 0; i < 3; i++) Scene.Obj("Thought" + i, thoughts).SetActive(i == 0);
		NimiThought thought = Scene.Trigger("Think", 5, 0).Add<NimiThought>();
		thought.ThoughtCanvas = thoughts;
		thought.thoughtNumber = 1;
		level.player.transform.position = new Vector3(5, 0, 0);
		Scene.Until(() => thoughts.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(thoughts.transform.GetChild(0).gameObject.activeSelf);
		// The thought stays up for 1.4 s and is gone by 1.6 s.
		Engine.Run(1.4f);
		Assert.True(thoughts.transform.GetChild(1).gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(thoughts.transform.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void RescuingAPrisonerScoresCountsAndFadesIt()
	{
		Level level = Scene.StartLevel(20);
		GameObject p = Scene.Trigger("Prisoner", 5, 0);
		SpriteRenderer sprite = p.Add<SpriteRenderer>();
		Scene.Obj("Cage", p);
		Scene.Obj("Chains", p);
		prisoner rescue = p.Add<prisoner>();
		rescue.points = Scene.Points();
		rescue.particles = Scene.Prefab("Particles");
		rescue.SafeHide = Scene.Prefab("SafeHide");
		// With the game's sound off the prisoner still fades.
		SoundManager.instance.ToggleGameSound();
		level.player.transform.position = new Vector3(5, 0, 0);
		Scene.Until(() => level.oru.killingPoints > 0);

		// One rescue gives 150 points, counts 1 in LevelPrisoners[0], and in the PrisonerCount
		// slots hides the inner child of slot 0 while slot 1's stays on.
		Assert.Equal(150, level.oru.killingPoints);
		Assert.Equal(1, GameManager.instance.LevelPrisoners[0]);
		Transform slots = level.controls.transform.Find("PrisonerCount");
		Assert.False(slots.GetChild(0).GetChild(0).gameObject.activeSelf);
		Assert.True(slots.GetChild(1).GetChild(0).gameObject.activeSelf);
		Assert.Equal("Rescued", level.Notice);
		// The cage, child 0, is hidden at once, and by 2.5 s the sprite's alpha is below 0.9.
		Assert.False(p.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(2.5f);
		Assert.True(sprite.color.a < 0.9f);
	}

	/// <summary>
	/// The tag decides which kind of door the keys look for: "door" or "MultiKeyDoor".
	/// </summary>
	static GameObject Door(string tag)
	{
		GameObject door = Scene.Obj("Door", null, 30, 0);
		door.tag = tag;
		door.Add<Animator>();
		door.Add<BoxCollider2D>();
		return door;
	}

	static DoorKey Key(float x, bool multi)
	{
		GameObject key = Scene.Trigger("Key", x, 0);
		key.Add<SpriteRenderer>();
		Scene.Obj("Glow", key);
		DoorKey k = key.Add<DoorKey>();
		k.multiKey = multi;
		return k;
	}

	[Fact]
	public void AKeyOpensItsDoorAndMultiKeyDoorsWaitForAllKeys()
	{
		Level level = Scene.StartLevel(20);
		GameObject door = Door("door");
		DoorKey key = Key(5, false);
		level.player.transform.position = new Vector3(5, 0, 0);
		// Taking a key disables its collider, makes its sprite fully transparent and hides its
		// glow child.
		Scene.Until(() => !key.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0f, key.GetComponent<SpriteRenderer>().color.a);
		Assert.False(key.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(1.4f);
		// The door's collider is disabled between 1.4 s and 1.6 s after the pickup, by which time
		// the key is destroyed.
		Assert.True(door.GetComponent<BoxCollider2D>().enabled);
		Engine.Run(0.2f);
		Assert.False(door.GetComponent<BoxCollider2D>().enabled);
		Assert.True(key == null);

		GameObject multi = Door("MultiKeyDoor");
		// With keys = 2 the door counts one key after the first pickup and keeps its collider
		// until the second.
		multi.Add<multiKeyDoor>().keys = 2;
		Key(8, true);
		Key(11, true);
		level.player.transform.position = new Vector3(8, 0, 0);
		Engine.Run(0.5f);
		Assert.Equal(1, multi.GetComponent<multiKeyDoor>().keysCount);
		Assert.True(multi.GetComponent<BoxCollider2D>().enabled);
		level.player.transform.position = new Vector3(11, 0, 0);
		Engine.Run(0.5f);
		Assert.False(multi.GetComponent<BoxCollider2D>().enabled);
	}
}

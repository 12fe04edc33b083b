/*
 * Checks how a level built by Scene.StartLevel reacts over game time: moving through
 * OruController.StartMoving, the camera following, shaking and being held by a zone, moving
 * platforms, parallax, food, blade hits and revive. Each test starts with a fresh engine and save
 * folder, advances time with Engine.Run or Engine.Frame, and then asserts on transforms and
 * component state.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void ControlButtonsMoveThePlayerAndTheCameraFollows()
	{
		// The player starts at the origin and the camera at (0, 0, -10).
		Level level = Scene.StartLevel();
		// After one second moving right, the player is past x 4 and the camera has followed past x
		// 1, still at z -10.
		level.oru.StartMoving(1);
		Engine.Run(1f);
		float x = level.player.transform.position.x;
		Assert.True(x > 4f);
		Assert.True(level.cam.transform.position.x > 1f);
		Assert.Equal(-10f, level.cam.transform.position.z);

		// StartMoving(0) stops the player, so x stays equal to within three decimals.
		level.oru.StartMoving(0);
		Engine.Run(0.5f);
		Assert.Equal(x, level.player.transform.position.x, 3);

		// With health at 0, the same move input leaves the player where it was.
		level.oru.health = 0;
		level.oru.StartMoving(1);
		Engine.Run(0.5f);
		Assert.Equal(x, level.player.transform.position.x, 3);
	}

	[Fact]
	public void ShakeEndsAndACameraZoneHoldsTheCamera()
	{
		Level level = Scene.StartLevel();
		// Shake is still on after 0.3 s and off by 0.7 s, so it ends somewhere between the two.
		level.follow.shake = true;
		Engine.Run(0.3f);
		Assert.True(level.follow.shake);
		Engine.Run(0.4f);
		Assert.False(level.follow.shake);

		// With the player at the origin and the zone at (3, 0), one second later the zone holds
		// the camera: follow is off, the camera has risen toward y 2 and its size is 4.2. Moving
		// the player to x 20 gives the camera back to CameraFollow within one frame.
		setCameraView zone = Scene.Obj("Zone", null, 3, 0).Add<setCameraView>();
		zone.player = level.player;
		zone.camera = level.cam;
		zone.pos = new Vector3(3, 2, -10);
		Engine.Run(1f);
		Assert.False(level.follow.follow);
		Assert.True(level.cam.transform.position.y > 0.5f);
		Assert.Equal(4.2f, level.cam.GetComponent<Camera>().orthographicSize);

		level.player.transform.position = new Vector3(20, 0, 0);
		Engine.Frame();
		Assert.True(level.follow.follow);
	}

	[Fact]
	public void AMovingPlatformCarriesThePlayer()
	{
		Level level = Scene.StartLevel();
		// The platform sits at y -0.9, just under the player. Within half a second it has become
		// the player's parent and carries the player to its own x.
		GameObject platform = Scene.Obj("Platform", null, 0, -0.9f);
		platform.Add<BoxCollider2D>();
		platform.Add<movingPlatform>().horizontal = true;
		Engine.Run(0.5f);
		Assert.Same(platform.transform, level.player.transform.parent);
		Assert.True(platform.transform.position.x > 0.1f);
		Assert.Equal(platform.transform.position.x, level.player.transform.position.x, 3);

		// A circling platform keeps its distance from where it started.
		movingPlatform round = Scene.Obj("Round", null, 10, 5).Add<movingPlatform>();
		// The circle radius is 0.3, and it is checked on every one of 30 frames.
		round.circle = true;
		for (int i = 0; i < 30; i++)
		{
			Engine.Frame();
			Assert.Equal(0.3f, (round.transform.position - new Vector3(10, 5, 0)).magnitude, 3);
		}
	}

	[Fact]
	public void ParallaxScrollsItsTextureWithTime()
	{
		Scene.StartLevel();
		GameObject background = Scene.Obj("Background");
		background.Add<SpriteRenderer>();
		background.Add<ParallaxBackground>();
		Engine.Run(1f);
		// Passes once the material's texture offset has scrolled past 0.1 in one second.
		Assert.True(background.GetComponent<Renderer>().material.mainTextureOffset.x > 0.1f);
	}

	[Fact]
	public void FoodHealsUpToAHundredAndBlinksTheHealthBar()
	{
		Level level = Scene.StartLevel();
		// The first food raises health from 30 to 40 and destroys itself, and both the bar and its
		// heart blink. The second food would give 95 + 10 = 105, but health and the slider stop at
		// 100.
		level.oru.health = 30;
		GameObject food = Scene.Trigger("Food", 0, 0);
		food.Add<PlayerFood>().healthAura = Scene.Prefab("Aura");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(40f, level.oru.health);
		Assert.True(level.healthBar.GetComponent<Blink>().DoBlink);
		Assert.True(level.healthBar.transform.Find("heart").GetComponent<Blink>().DoBlink);
		Assert.True(food == null);

		level.oru.health = 95;
		Scene.Trigger("Food", 0, 0).Add<PlayerFood>().healthAura = Scene.Prefab("Aura");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(100f, level.oru.health);
		Assert.Equal(100f, level.healthBar.GetComponent<UnityEngine.UI.Slider>().value);
	}

	[Fact]
	public void ABladeHitFlashesThePlayerForAMoment()
	{
		Level level = Scene.StartLevel();
		// The blade is at x 0.5, to the player's right. The hit takes 10 health and sets the
		// velocity to (-12, 12), away from the blade. The Hit material shows on the next frame and
		// is back to Default within 0.3 s.
		GameObject blade = Scene.Trigger("Blade", 0.5f, 0);
		blade.Add<SpriteRenderer>();
		blade.Add<Blade>().bloodParticles = Scene.Prefab("Blood");
		Scene.Until(() => level.oru.health < 100);
		Assert.Equal(90f, level.oru.health);
		Assert.Equal(new Vector2(-12, 12), level.player.GetComponent<Rigidbody2D>().velocity);
		Assert.True(level.oru.flashActive);
		Engine.Frame();
		Assert.Equal("Hit", level.player.GetComponent<SpriteRenderer>().material.name);
		Engine.Run(0.3f);
		Assert.False(level.oru.flashActive);
		Assert.Equal("Default", level.player.GetComponent<SpriteRenderer>().material.name);
	}

	[Fact]
	public void ReviveBringsTheDeadPlayerBackAtItsCheckpointOnce()
	{
		Level level = Scene.StartLevel();
		// One frame lets the zero health register as a death. A revive restores health to 100 at
		// the checkpoint and can be used only once.
		level.oru.checkpointPos = new Vector3(5, 1, 0);
		level.oru.health = 0;
		Engine.Frame();
		Assert.True(GameManager.instance.CanRevive());
		level.oru.RevivePlayer();
		Assert.Equal(100f, level.oru.health);
		Assert.Equal(new Vector3(5, 1, 0), level.player.transform.position);
		Assert.False(GameManager.instance.CanRevive());
	}
}

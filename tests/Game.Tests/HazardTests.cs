/*
 * Places one hazard at a time in a shared level and checks damage, flashing, deaths and resets.
 * Hazard starts the level on first use and gives it a checkpoint, Walk places the player on a
 * spot, and Scene.Until steps frames until a condition holds. The constructor clears the static
 * level, and xUnit builds a new instance per test, so each test starts a level of its own.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// Shared by Hazard, Walk and the tests; null until the first Hazard call of a test.
	/// </summary>
	static Level level;

	static GameObject Hazard(string name, float x, float y = 0)
	{
		if (level == null)
		{
			level = Scene.StartLevel(20);
			// With a checkpoint a death shows the die screen instead of restarting the level.
			level.oru.checkpointPos = new Vector3(20, 0, 0);
		}
		return Scene.Trigger(name, x, y);
	}

	/// <summary>
	/// Sets the transform directly, so the player jumps onto the spot rather than moving there.
	/// </summary>
	static void Walk(float x, float y = 0) { level.player.transform.position = new Vector3(x, y, 0); }

	public HazardTests() { level = null; }

	[Fact]
	public void ABlockSkullHurtsAndAnotherKillsAndComesBack()
	{
		Skull block = Hazard("Block", 5).Add<Skull>();
		block.block = true;
		block.explosion = Scene.Prefab("Explosion");
		Walk(5);
		Scene.Until(() => level.oru.health < 100);
		// One touch of a block skull takes 10 from the starting 100 and flashes the player.
		Assert.Equal(90f, level.oru.health);
		Assert.True(level.oru.flashActive);

		Skull skull = Hazard("Skull", 10).Add<Skull>();
		skull.reaction = Scene.Prefab("Laugh");
		Walk(10);
		// A plain skull drives health below zero, not just to zero.
		Scene.Until(() => level.oru.health < 0);
		Engine.Frame();
		// After the kill the skull sits at the origin; with the player away at x = 30 it stays
		// there for 7.8 s and is back at its start, x = 10, by 8.1 s.
		Assert.Equal(Vector3.zero, skull.transform.position);
		Walk(30);
		Engine.Run(7.8f);
		Assert.Equal(Vector3.zero, skull.transform.position);
		Engine.Run(0.3f);
		Assert.Equal(new Vector3(10, 0, 0), skull.transform.position);
	}

	[Fact]
	public void ThePitKillsThePlayerAndRemovesAFallingEnemy()
	{
		Hazard("Pit", 5, -5).Add<skyFall>();
		GameObject enemy = Scene.Obj("Enemy", null, 5, -3);
		enemy.tag = "enemy";
		enemy.Add<Rigidbody2D>();
		enemy.Add<BoxCollider2D>();
		// A destroyed object compares equal to null through Unity's equality operator, so this
		// waits until the pit has removed the falling enemy.
		Scene.Until(() => enemy == null);
		Assert.Equal(1, level.oru.killedEnemies);
		Walk(5, -5);
		Scene.Until(() => level.oru.health < 0);
	}

	[Fact]
	public void DeathFallKills()
	{
		Hazard("Fall", 5).Add<DeathFall>();
		Walk(5);
		// Unlike the skull, this hazard leaves health at exactly 0.
		Scene.Until(() => level.oru.health == 0);
	}

	[Fact]
	public void AStoneFallsOnThePlayerUnderIt()
	{
		GameObject stone = Hazard("Stone", 5, 3);
		stone.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		FallingStone falling = stone.Add<FallingStone>();
		falling.Player = level.player;
		falling.mainCam = level.cam;
		falling.crumbleParticles = Scene.Prefab("Crumble");
		// With the player away, half a second leaves the stone at y = 3; it drops only once the
		// player stands under it at x = 5.
		Engine.Run(0.5f);
		Assert.Equal(3f, stone.transform.position.y);
		Walk(5);
		Scene.Until(() => level.oru.health < 100);
		// The stone takes 25 from 100, flashes the player and starts the camera shake.
		Assert.Equal(75f, level.oru.health);
		Assert.True(level.oru.flashActive);
		Assert.True(level.follow.shake);
	}

	[Fact]
	public void AGroundBlockFallsAfterATouchAndComesBack()
	{
		GameObject block = Hazard("Block", 5, -0.9f);
		block.Add<Rigidbody2D>().isKinematic = true;
		block.Add<FallingGroundBlock>();
		Walk(5);
		// The block has not dropped 0.4 s after the touch, has dropped below y = -1 by 0.9 s with
		// the player gone, and 2 s later is back at -0.9 and kinematic again.
		Engine.Run(0.4f);
		Assert.Equal(-0.9f, block.transform.position.y);
		Walk(20);
		Engine.Run(0.5f);
		Assert.True(block.transform.position.y < -1f);
		Engine.Run(2f);
		Assert.Equal(-0.9f, block.transform.position.y);
		Assert.True(block.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void SpikesFlashThemselvesAndThePlayer()
	{
		GameObject plant = Hazard("Spikes", 5);
		plant.Add<SpriteRenderer>();
		PlantSpikes spikes = plant.Add<PlantSpikes>();
		spikes.hitMaterial = new Material("Hit");
		Walk(5);
		Scene.Until(() => level.oru.flashActive);
		Engine.Frame();
		// The sprite's material has become the assigned hit material one frame after the player
		// flashes.
		Assert.Equal("Hit", plant.GetComponent<SpriteRenderer>().material.name);
	}

	[Fact]
	public void TheLaserTakesTwelveAndAHalf()
	{
		Hazard("Laser", 5).Add<smilaLaser>();
		Walk(5);
		Scene.Until(() => level.oru.health < 100);
		// 100 - 12.5 = 87.5.
		Assert.Equal(87.5f, level.oru.health);
		Assert.True(level.oru.flashActive);
	}

	[Fact]
	public void TheBladeWallChasesAndResetsAfterADeath()
	{
		movingBladesWall wall = Hazard("Wall", 5).Add<movingBladesWall>();
		wall.player = level.player;
		Walk(5);
		// The wall starts once the player reaches it at x = 5 and moves right past x = 6 within a
		// second of the player leaving.
		Scene.Until(() => wall.start);
		Walk(40);
		Engine.Run(1f);
		Assert.True(wall.transform.position.x > 6f);
		// After a death the wall keeps going for 3.9 s; by 4.1 s it has stopped and returned to x
		// = 5.
		level.oru.health = 0;
		Engine.Run(3.9f);
		Assert.True(wall.start);
		Engine.Run(0.2f);
		Assert.False(wall.start);
		Assert.Equal(5f, wall.transform.position.x);
	}

	[Fact]
	public void ABubbleHoldsThePlayerUntilAShotBurstsIt()
	{
		GameObject b = Hazard("Bubble", 5);
		b.Add<Animator>();
		b.Add<AudioSource>();
		b.Add<Rigidbody2D>().gravityScale = 0;
		b.Add<bubble>();
		Walk(5);
		// The bubble takes the player by deactivating it and pointing the camera's follow target
		// at itself.
		Scene.Until(() => !level.player.activeSelf);
		Assert.Same(b.transform, level.follow.targetObject);
		b.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 1);
		Engine.Run(1f);
		Vector3 at = b.transform.position;
		// A shot at the bubble's current position frees the player at about the bubble's height,
		// checked to one decimal place, and hides the bubble.
		Scene.Shot(0, 1, at.x, at.y);
		Scene.Until(() => level.player.activeSelf);
		Assert.Equal(at.y, level.player.transform.position.y, 1);
		Assert.Same(level.player.transform, level.follow.targetObject);
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void ABouncingBulletTakesSeventeen()
	{
		// The bullet is built with Scene.Obj, not Hazard, so this test starts the level itself and
		// sets no checkpoint.
		level = level ?? Scene.StartLevel(20);
		GameObject bullet = Scene.Obj("Bullet", null, 5, 0);
		bullet.Add<Rigidbody2D>().gravityScale = 0;
		bullet.Add<CircleCollider2D>().isTrigger = true;
		bullet.Add<Animator>();
		bullet.Add<BouncingBullet>();
		Walk(5);
		Scene.Until(() => level.oru.health < 100);
		// 100 - 17 = 83.
		Assert.Equal(83f, level.oru.health);
		Assert.True(level.oru.flashActive);
	}

	[Fact]
	public void CheckCollisionFlashesThePlayer()
	{
		GameObject feet = Hazard("Feet", 5);
		feet.Add<Rigidbody2D>().isKinematic = true;
		feet.Add<CheckCollision>();
		// The frame lets CheckCollision start before the layer-10 wall collider appears under it.
		Engine.Frame();
		GameObject wall = Scene.Obj("Wall", null, 5, 0);
		wall.layer = 10;
		wall.Add<BoxCollider2D>();
		Scene.Until(() => level.oru.flashActive);
	}
}

/*
 * Exercises each ordinary enemy script. A test makes a body with Enemy, adds one script and wires
 * in its prefabs through the helpers here. It then runs the engine for set times or until a
 * condition holds, and checks movement, shots, damage per power and the rewards of death. The
 * first Enemy call in a test builds the level with the player at playerX and keeps it in the
 * static level field; later calls reuse it. The constructor clears that field, and because xUnit
 * makes a new instance for every test, each test starts with a fresh level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static Level level;

	public EnemyTests() { level = null; }

	static GameObject Enemy(float x, float y = 0, float playerX = 0)
	{
		if (level == null)
		{
			level = Scene.StartLevel(playerX);
			level.oru.checkpointPos = new Vector3(playerX, 0, 0);
		}
		return Scene.EnemyBody(x, y);
	}

	internal static GameObject EnemyShot(bool boss = false)
	{
		// The template shot flies without gravity and hits as a 0.2-unit trigger. Its shooterValue
		// of 1 is what EnemyShots looks for.
		GameObject shot = Scene.Prefab("EnemyShot", 13);
		shot.Add<Rigidbody2D>().gravityScale = 0;
		BoxCollider2D box = shot.Add<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(0.2f, 0.2f);
		shot.Add<Animator>();
		PowerController pc = shot.Add<PowerController>();
		pc.shooterValue = 1;
		pc.boss = boss;
		return shot;
	}

	internal static PowerController[] EnemyShots()
	{
		// Requiring a "(Clone)" name keeps the template itself from being taken for a fired shot.
		return Object.FindObjectsOfType<PowerController>().Where(p => p.shooterValue == 1 && p.gameObject.name.EndsWith("(Clone)")).ToArray();
	}

	internal static int Count(string prefab)
	{
		// Every game object gets one Transform in its constructor, so counting transforms counts
		// clones; Count("Bug") matches objects named "Bug(Clone)".
		return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == prefab + "(Clone)");
	}

	static GameObject Ground(float x, float width)
	{
		// The box is 1 unit high around y -0.9, so its top sits at -0.4. For example, Ground(10,
		// 10) spans x 5 to 15.
		GameObject ground = Scene.Obj("Ground", null, x, -0.9f);
		ground.layer = 8;
		ground.Add<BoxCollider2D>().size = new Vector2(width, 1);
		return ground;
	}

	internal static GameObject Door(string tag = "door")
	{
		GameObject door = Scene.Obj("Door", null, 40, 0);
		door.tag = tag;
		door.Add<Animator>();
		door.Add<BoxCollider2D>();
		// Only a door with this tag gets a multiKeyDoor, which needs 5 keys; tests then read its
		// keysCount.
		if (tag == "MultiKeyDoor") door.Add<multiKeyDoor>().keys = 5;
		return door;
	}

	internal static void Shoot(GameObject enemy, int powerSeq, int shooterValue = 0)
	{
		Scene.Shot(shooterValue, powerSeq, enemy.transform.position.x, enemy.transform.position.y);
		// One slow frame: several physics steps run before the frame's destroys.
		Engine.Frame(0.1f);
	}

	internal static void AssertDiedOnceWith(OruController player, int points)
	{
		Assert.Equal(1, player.killedEnemies);
		Assert.Equal(points, player.killingPoints);
		Assert.Single(Object.FindObjectsOfType<killPoints>());
		// Exactly one killPoints object must exist before one more frame runs; the label must then
		// read, for example, "+50" for the walker.
		Engine.Frame();
		Assert.Equal("+" + points, Object.FindObjectOfType<killPoints>().transform.GetChild(0).GetComponent<TextMesh>().text);
	}

	static GameObject Coin()
	{
		GameObject coin = Scene.Prefab("Coin");
		coin.Add<collectable>();
		return coin;
	}

	[Fact]
	public void AWalkerTurnsAtALedgeTakesShotsByItsTableAndDropsACoin()
	{
		GameObject e = Enemy(10, 0, -20);
		Ground(10, 10);
		EnemyController enemy = e.Add<EnemyController>();
		enemy.groundCheckLayerMask = 1 << 8;
		enemy.wallCheckLayerMask = 1 << 14;
		enemy.hitEffect = Scene.Prefab("Hit");
		enemy.deathParticle = Scene.Prefab("Death");
		enemy.coin = Coin();
		enemy.points = Scene.Points();
		enemy.foods = new[] { Scene.Prefab("Food") };
		enemy.hitMaterial = new Material("Hit");
		// The walker starts at x 10, halfway along ground that runs from 5 to 15, with the player
		// far off at -20. After 3 seconds it must still be past the left edge at 5.
		Engine.Run(3f);
		Assert.True(e.transform.position.x > 5f);

		// A shot with shooterValue 1 must leave the walker at 100. A power-1 shot with
		// shooterValue 0 costs it 25 and swaps in the hit material.
		Shoot(e, 1, 1);
		Assert.Equal(100f, enemy.health);
		Shoot(e, 1);
		Assert.Equal(75f, enemy.health);
		Assert.Equal("Hit", e.GetComponent<SpriteRenderer>().material.name);
		Shoot(e, 2);
		Assert.True(e == null);
		AssertDiedOnceWith(level.oru, 50);
		Assert.Single(Object.FindObjectsOfType<collectable>());
	}

	[Fact]
	public void ABatShootsDodgesAndOpensItsDoorOnDeath()
	{
		GameObject e = Enemy(3, 2);
		GameObject detector = Scene.Obj("Detector", e, 3, 2);
		BoxCollider2D area = detector.Add<BoxCollider2D>();
		area.isTrigger = true;
		// The detector is made at the bat's own 3,2 with a half-width of 2, so the player shot at
		// 4.5,2 falls within that reach and must start and then end a dodge.
		area.size = new Vector2(4, 4);
		detector.Add<bulletDetector>();
		BatEnemy bat = e.Add<BatEnemy>();
		bat.Player = level.player;
		bat.shooter = true;
		bat.canDodge = true;
		bat.coolDown = 0.1f;
		bat.power = EnemyShot();
		bat.hitEffect = Scene.Prefab("Hit");
		bat.deathParticle = Scene.Prefab("Death");
		bat.coin = Coin();
		bat.points = Scene.Points();
		bat.door = Door();
		Scene.Until(() => EnemyShots().Length > 0);
		Assert.True(EnemyShots()[0].GetComponent<Rigidbody2D>().velocity.x < 0);

		Scene.Shot(0, 1, 4.5f, 2);
		Scene.Until(() => bat.dodge);
		Scene.Until(() => !bat.dodge);
		Shoot(e, 1);
		// A power-1 shot costs the bat 15; power 4 then kills it, and its door's collider must be
		// switched off.
		Assert.Equal(85f, bat.health);
		Shoot(e, 4);
		Assert.True(e == null);
		Assert.False(bat.door.GetComponent<BoxCollider2D>().enabled);
		AssertDiedOnceWith(level.oru, 120);
		Assert.Single(Object.FindObjectsOfType<collectable>());
	}

	[Fact]
	public void APigTurnsAtTheLedgeAttacksAndCountsAKeyOnDeath()
	{
		// A pig 3 units wide on ground from -3 to 3, its attack point 1 unit ahead of it.
		GameObject e = Enemy(2, 0, -20);
		e.transform.localScale = new Vector3(3, 3, 1);
		Scene.Obj("AttackPos", e, 1, 0);
		Ground(0, 6);
		PigEnemy pig = e.Add<PigEnemy>();
		pig.Player = level.player;
		pig.groundCheckLayerMask = 1 << 8;
		pig.wallCheckLayerMask = 1 << 14;
		pig.hitEffect = Scene.Prefab("Hit");
		pig.deathParticle = Scene.Prefab("Death");
		pig.points = Scene.Points();
		pig.multiKey = true;
		pig.door = Door("MultiKeyDoor");
		float farthest = 0;
		// Each pass reads the position before the next frame, keeping the greatest distance from x
		// 0 over 240 frames. That distance must reach 2.5 but never pass 3, the ground's edge.
		for (int i = 0; i < 240; i++, Engine.Frame()) farthest = System.Math.Max(farthest, Mathf.Abs(e.transform.position.x));
		Assert.InRange(farthest, 2.5f, 3f);

		Scene.Until(() => Mathf.Abs(e.transform.position.x) < 0.1f);
		float dir = System.Math.Sign(e.GetComponent<Rigidbody2D>().velocity.x);
		// The player is put 3 units ahead in the pig's walking direction, for example at x 3 while
		// it walks right. The player is expected to lose 10 health and be set moving at 30
		// sideways and 12 up.
		level.player.transform.position = new Vector3(e.transform.position.x + 3 * dir, 0, 0);
		Scene.Until(() => level.oru.health < 100);
		Assert.Equal(90f, level.oru.health);
		Assert.True(level.oru.flashActive);
		Assert.Equal(new Vector2(30 * dir, 12), level.player.GetComponent<Rigidbody2D>().velocity);

		Shoot(e, 3);
		// Power 3 costs the pig 15, and power 5 kills it, adding one key to the multi-key door.
		Assert.Equal(85f, pig.health);
		Shoot(e, 5);
		Assert.True(e == null);
		Assert.Equal(1, pig.door.GetComponent<multiKeyDoor>().keysCount);
		AssertDiedOnceWith(level.oru, 150);
	}

	[Fact]
	public void ADiamondFiresAtThePlayerAndOpensItsDoorOnDeath()
	{
		GameObject e = Enemy(4);
		DiamondEnemy diamond = e.Add<DiamondEnemy>();
		diamond.Player = level.player;
		diamond.shield = Scene.Obj("Shield", e);
		diamond.power = Scene.Prefab("Beam");
		diamond.hitEffect = Scene.Prefab("Hit");
		diamond.deathParticle = Scene.Prefab("Death");
		diamond.points = Scene.Points();
		diamond.door = Door();
		Scene.Until(() => Count("Beam") > 0);
		Assert.Equal(180f, Object.FindObjectsOfType<Transform>().First(t => t.gameObject.name == "Beam(Clone)").eulerAngles.y);

		Shoot(e, 5);
		// The extra frame must pass before the diamond compares equal to null; the same holds for
		// the shooter, eye and teleporter below.
		Engine.Frame();
		Assert.True(e == null);
		Assert.False(diamond.door.GetComponent<BoxCollider2D>().enabled);
		AssertDiedOnceWith(level.oru, 150);
	}

	[Fact]
	public void AShooterHitsThePlayerUnlessItsPowerIsFourAndTakesShotsByItsTable()
	{
		GameObject e = Enemy(4, 0.3f);
		EnemyShooter shooter = e.Add<EnemyShooter>();
		shooter.power = EnemyShot();
		shooter.hitEffect = Scene.Prefab("Hit");
		shooter.deathParticle = Scene.Prefab("Death");
		shooter.points = Scene.Points();
		shooter.door = Door();
		Scene.Until(() => level.oru.health < 100);
		// The shot is expected to cost the player 20. With powerSeq 4, a further 2.5 seconds must
		// pass with no more loss.
		Assert.Equal(80f, level.oru.health);
		Assert.True(level.oru.flashActive);
		level.oru.powerSeq = 4;
		Engine.Run(2.5f);
		Assert.Equal(80f, level.oru.health);

		Shoot(e, 2);
		// Power 2 costs the shooter 11, and power 6 costs a further 25, taking it from 89 to 64;
		// power 4 then finishes it.
		Assert.Equal(89f, shooter.health);
		Shoot(e, 6);
		Assert.Equal(64f, shooter.health);
		Shoot(e, 4);
		Engine.Frame();
		Assert.True(e == null);
		Assert.False(shooter.door.GetComponent<BoxCollider2D>().enabled);
		AssertDiedOnceWith(level.oru, 100);
	}

	internal static GameObject Ray(float x, float y, int layer)
	{
		GameObject ray = Scene.Trigger("Ray", x, y);
		ray.layer = layer;
		// Kinematic bodies skip gravity in Step, so the ray stays where it is put. Layer 13 also
		// gets the laser script.
		ray.Add<Rigidbody2D>().isKinematic = true;
		if (layer == 13) ray.Add<laser>();
		return ray;
	}

	[Fact]
	public void APlayerBeamStopsAtGroundAndHitsAnEnemyInOpenLine()
	{
		EnemyShooter[] shooters = new EnemyShooter[2];
		for (int i = 0; i < 2; i++)
		{
			shooters[i] = Enemy(9, i * 5, -20).Add<EnemyShooter>();
			shooters[i].hitEffect = Scene.Prefab("Hit");
			GameObject beam = Ray(0, i * 5, 13);
			beam.tag = "Laser";
			// Each beam sits at x 0 on its own row, with its box shifted half a unit right, facing
			// a shooter at x 9.
			beam.GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
			beam.Add<PlayerLaser>();
		}
		// The ground spans x 2 to 3 on the lower row only. After 0.3 seconds the shooter on that
		// row must still be at 100, while the one in the open drops to 65.
		Ground(2.5f, 1);
		Engine.Run(0.3f);
		Assert.Equal(100f, shooters[0].health);
		Assert.Equal(65f, shooters[1].health);
	}

	[Fact]
	public void AnEyeFiresAlongItsLineAndALaserHurtsIt()
	{
		GameObject e = Enemy(6);
		LaserEye eye = e.Add<LaserEye>();
		eye.Player = level.player;
		eye.bullet = EnemyShot();
		eye.hitEffect = Scene.Prefab("Hit");
		eye.deathParticles = Scene.Prefab("Death");
		eye.points = Scene.Points();
		eye.multiKey = true;
		GameObject door = Door("MultiKeyDoor");
		Scene.Until(() => EnemyShots().Length > 0);
		Assert.Equal(-100f, EnemyShots()[0].GetComponent<Rigidbody2D>().velocity.x);

		Ray(6, 0, 13);
		Engine.Run(0.05f);
		// Half of one tenth of a second inside the laser ray costs the eye 17.5.
		Assert.Equal(82.5f, eye.health);
		Shoot(e, 7);
		Engine.Frame();
		Assert.True(e == null);
		Assert.Equal(1, door.GetComponent<multiKeyDoor>().keysCount);
		AssertDiedOnceWith(level.oru, 150);
	}

	[Fact]
	public void ATeleporterFiresHidesAndComesBackFiveUnitsOn()
	{
		GameObject e = Enemy(4);
		TeleportingEnemy tele = e.Add<TeleportingEnemy>();
		tele.Player = level.player;
		tele.bullet = EnemyShot();
		tele.hitEffect = Scene.Prefab("Hit");
		tele.deathParticle = Scene.Prefab("Death");
		tele.points = Scene.Points();
		tele.multiKey = true;
		GameObject door = Door("MultiKeyDoor");
		Scene.Until(() => EnemyShots().Length > 0);
		Assert.True(EnemyShots()[0].GetComponent<Rigidbody2D>().velocity.x < 0);
		Scene.Until(() => !e.GetComponent<Collider2D>().enabled);
		Scene.Until(() => e.GetComponent<Collider2D>().enabled);
		// The teleporter hides with its collider disabled and must reappear at x 9, five units on
		// from 4.
		Assert.Equal(9f, e.transform.position.x);

		Shoot(e, 1);
		Assert.Equal(91f, tele.health);
		Shoot(e, 5);
		Engine.Frame();
		Assert.True(e == null);
		Assert.Equal(1, door.GetComponent<multiKeyDoor>().keysCount);
		AssertDiedOnceWith(level.oru, 150);
	}

	[Fact]
	public void AFireBugExplodesOnThePlayer()
	{
		GameObject e = Enemy(0.5f);
		// A trigger body half a unit from the player is expected to cost the player 20 and be gone
		// within 0.8 seconds more.
		e.GetComponent<BoxCollider2D>().isTrigger = true;
		e.Add<FireBug>();
		Scene.Until(() => level.oru.health < 100);
		Assert.Equal(80f, level.oru.health);
		Assert.True(level.oru.flashActive);
		Engine.Run(0.8f);
		Assert.True(e == null);
	}

	[Fact]
	public void ABitingPlantFlashesWhenShot()
	{
		GameObject e = Enemy(5);
		BitingPlant plant = e.Add<BitingPlant>();
		plant.hitMaterial = new Material("Hit");
		plant.defaultMaterial = new Material("Default");
		Shoot(e, 1);
		Assert.Equal("Hit", e.GetComponent<SpriteRenderer>().material.name);
		Engine.Run(0.2f);
		Assert.Equal("Default", e.GetComponent<SpriteRenderer>().material.name);
	}

	[Fact]
	public void BugAndBubbleCreatorsSpawnOnTheirTimers()
	{
		GameObject nest = Enemy(3);
		BugCreator bugs = nest.Add<BugCreator>();
		bugs.Player = level.player;
		bugs.bug = Scene.Prefab("Bug");
		BubbleCreator bubbles = Scene.Obj("Vent", null, 30, 0).Add<BubbleCreator>();
		bubbles.bubbleClone = Scene.Prefab("Bubble");
		// The bubble template has no gravity, and the last check wants its clone rising faster
		// than 1.
		bubbles.bubbleClone.Add<Rigidbody2D>().gravityScale = 0;
		Engine.Frame();
		Assert.Equal(1, Count("Bug"));
		Engine.Run(2.9f);
		// The first bug comes with the first frame. The second bug and the first bubble appear
		// between 2.9 and 3.1 seconds after it.
		Assert.Equal(1, Count("Bug"));
		Assert.Equal(0, Count("Bubble"));
		Engine.Run(0.2f);
		Assert.Equal(2, Count("Bug"));
		Assert.Equal(1, Count("Bubble"));
		Assert.Contains(Object.FindObjectsOfType<Rigidbody2D>(), r => r.gameObject.name == "Bubble(Clone)" && r.velocity.y > 1);
	}
}

/*
 * Checks the boss scripts end to end. Boss builds the level, sets up a camera zone at x 50 and
 * returns an enemy body; each test then adds one boss script, wires in prefabs and a health bar,
 * and drives the engine for set times or until a condition holds. Boss stores the level and zone
 * in static fields that AssertDied and the tests read later, so Boss must run first in every test.
 * A death is confirmed by three things: the destroyed body compares equal to null, exactly one Key
 * clone exists, and the player's kill tally is right.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests
{
	static Level level;
	static setCameraView zone;

	static GameObject Boss(float x, float y)
	{
		level = Scene.StartLevel();
		level.oru.checkpointPos = Vector3.zero;
		zone = Scene.Obj("Zone", null, 50, 0).Add<setCameraView>();
		zone.player = level.player;
		zone.camera = level.cam;
		return Scene.EnemyBody(x, y);
	}

	static Slider Bar()
	{
		Slider bar = Scene.Obj("BossHealth").Add<Slider>();
		// The bar's maximum is raised to 100 because the slider clamps every value into its range.
		// With the default maximum of 1, setting 95.5 would read back as 1.
		bar.maxValue = 100;
		return bar;
	}

	static void AssertDied(GameObject boss, int points)
	{
		Assert.True(boss == null);
		Assert.Equal(1, EnemyTests.Count("Key"));
		EnemyTests.AssertDiedOnceWith(level.oru, points);
	}

	[Fact]
	public void TheFirstBossDropsBugsAndReleasesTheCameraOnDeath()
	{
		GameObject b = Boss(0, 1);
		Boss1 boss = b.Add<Boss1>();
		boss.enemyHealthBar = Bar();
		boss.bug = Scene.Prefab("Bug");
		boss.bug.Add<Rigidbody2D>();
		boss.hitEffect = Scene.Prefab("Hit");
		boss.deathParticle = Scene.Prefab("Death");
		boss.key = Scene.Prefab("Key");
		boss.points = Scene.Points();
		// Reading the count first lets the test expect exactly one more in TotalEnemies[0] once
		// the boss has dropped its first bug.
		int enemies = GameManager.instance.TotalEnemies[0];
		Scene.Until(() => EnemyTests.Count("Bug") == 1);
		Assert.Equal(enemies + 1, GameManager.instance.TotalEnemies[0]);

		EnemyTests.Shoot(b, 2);
		// The expected values mean power 2 takes 4.5 off the boss, and the bar mirrors its health.
		Assert.Equal(95.5f, boss.health);
		Assert.Equal(95.5f, boss.enemyHealthBar.value);
		// A trigger on layer 17 laid over the boss is expected to finish it within 0.05 seconds.
		EnemyTests.Ray(b.transform.position.x, 1, 17);
		Engine.Run(0.05f);
		AssertDied(b, 200);
		Assert.False(zone.enemyAlive);
	}

	[Fact]
	public void TheOwlFiresAtThePlayerAndLeavesItsKey()
	{
		GameObject b = Boss(3, 1);
		OwlEnemy owl = b.Add<OwlEnemy>();
		owl.Player = level.player;
		owl.bullet = EnemyTests.EnemyShot();
		owl.enemyHealthBar = Bar();
		owl.hitEffect = Scene.Prefab("Hit");
		owl.deathParticle = Scene.Prefab("Death");
		owl.key = Scene.Prefab("Key");
		owl.points = Scene.Points();
		Scene.Until(() => EnemyTests.EnemyShots().Length > 0);
		Assert.All(EnemyTests.EnemyShots(), s => Assert.True(s.boss));

		EnemyTests.Shoot(b, 1);
		Assert.Equal(97f, owl.enemyHealthBar.value);
		// With health lowered to 4, the power-3 shot that follows is expected to kill the owl.
		owl.health = 4;
		EnemyTests.Shoot(b, 3);
		AssertDied(b, 200);
		Assert.False(zone.enemyAlive);
	}

	[Fact]
	public void TheSpiderFiresAfterItsQuietWindowAndLeavesItsKey()
	{
		GameObject b = Boss(3, 1);
		Scene.Obj("Spin", b, 3, 1);
		SpiderEnemy spider = b.Add<SpiderEnemy>();
		spider.Player = level.player;
		spider.point = Scene.Obj("Point", null, 4, 1);
		spider.bullet = EnemyTests.EnemyShot();
		spider.enemyHealthBar = Bar();
		spider.hitEffect = Scene.Prefab("Hit");
		spider.deathParticle = Scene.Prefab("Death");
		spider.key = Scene.Prefab("Key");
		spider.points = Scene.Points();
		// Nothing may be fired in the first 3.9 seconds; after that the test only waits for a shot
		// to appear.
		Engine.Run(3.9f);
		Assert.Empty(EnemyTests.EnemyShots());
		Scene.Until(() => EnemyTests.EnemyShots().Length > 0);

		EnemyTests.Shoot(b, 2);
		Assert.Equal(95.5f, spider.enemyHealthBar.value);
		EnemyTests.Ray(3, 1, 17);
		Engine.Run(0.05f);
		AssertDied(b, 200);
	}

	static KingGod King(bool first)
	{
		GameObject b = Boss(5, 1);
		GameObject door = EnemyTests.Door();
		Scene.Obj("Beam", b, 5, 1).SetActive(false);
		KingGod king = b.Add<KingGod>();
		king.first = first;
		king.player = level.player;
		king.camera = level.cam;
		king.door = door;
		king.enemyHealthBar = Bar();
		king.bullet = EnemyTests.EnemyShot();
		king.blast = Scene.Prefab("Blast");
		king.hitEffect = Scene.Prefab("Hit");
		king.deathParticles = Scene.Prefab("Death");
		king.points = Scene.Points();
		king.CelebrationParticles = Scene.Obj("Celebration");
		king.CelebrationParticles.SetActive(false);
		king.hitMaterial = new Material("Hit");
		// Both encounters run 2.1 seconds before the layer-17 trigger is laid over the king at
		// 5,1.
		Engine.Run(2.1f);
		EnemyTests.Ray(5, 1, 17);
		return king;
	}

	[Fact]
	public void TheKingEscapesInTheFirstEncounter()
	{
		KingGod king = King(true);
		GameObject door = king.door;
		Engine.Run(0.5f);
		Assert.True(king.transform.position.y > 2f);
		Assert.False(door.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal("It's not over!", level.Notice);
		Assert.Equal(0, level.oru.killedEnemies);
		Engine.Run(2.6f);
		Assert.True(king == null);
	}

	[Fact]
	public void TheKingDiesInBlastsInTheFinalEncounterAndTheWorldIsSaved()
	{
		KingGod king = King(false);
		GameObject door = king.door;
		Engine.Run(1f);
		Assert.True(EnemyTests.Count("Blast") > 0);
		Assert.True(door.GetComponent<BoxCollider2D>().enabled);
		Scene.Until(() => king == null);
		Assert.False(door.GetComponent<BoxCollider2D>().enabled);
		// The king compares equal to null once destroyed, yet the C# reference still reaches its
		// fields.
		Assert.True(king.CelebrationParticles.activeSelf);
		Assert.Equal("Congratulations! World is saved.", level.Notice);
		EnemyTests.AssertDiedOnceWith(level.oru, 500);
	}

	[Fact]
	public void AFollowerKeepsToItsBodyAndGoesWithIt()
	{
		GameObject body = Boss(3, 1);
		bossfollow follower = Scene.Obj("HealthBarHolder").Add<bossfollow>();
		follower.body = body;
		body.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
		Engine.Run(1f);
		// With precision 1, the x positions are compared to one decimal place after the body has
		// moved at 1 unit per second for a second.
		Assert.Equal(body.transform.position.x, follower.transform.position.x, 1);
		Object.Destroy(body);
		Engine.Run(0.1f);
		Assert.True(follower == null);
	}
}

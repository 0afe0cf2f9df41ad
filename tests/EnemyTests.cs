/*
 * Checks enemy behaviour end to end: targeting and firing by Enemy, spawning and target handout by
 * EnemyManager, waves, steering and kill counting by MotherShip and EnemyShip, and the chasing
 * Uav_01 and FlyBy. Scenes are built in code, with players and waypoints found through the Player
 * and WayPoints tags. Carrier builds one shared scene of a GameManager, a tagged player, two
 * waypoints and a MotherShip holding a ship prefab, handing back the GameManager and waypoints
 * through out parameters. Prefab fields are changed before any clone spawns, so a value set on the
 * prefab reaches every ship.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J12 to J16: enemies, ships and drones.
public class EnemyTests : SceneTest
{
	/// <summary>
	/// Counts Fire calls on the Weapon object, one per burst the Enemy starts.
	/// </summary>
	class Fired : MonoBehaviour
	{
		public int Shots;
		void Fire() { Shots++; }
	}

	[Fact]
	public void EnemyAimsAtTheLastPlayerAndFiresWithinItsAngle()
	{
		// Two Players exist; the enemy must pick the one made last.
		new GameObject("Old player").AddComponent<Player>();
		Player player = new GameObject("Player").AddComponent<Player>();
		player.transform.position = new Vector3(0, 0, 100);
		GameObject weapon = new GameObject("Weapon");
		Fired fired = weapon.AddComponent<Fired>();
		GameObject go = Inactive("Enemy");
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.leftGun = go.AddComponent<ParticleEmitter>();
		enemy.rightGun = Child(go, "Right").AddComponent<ParticleEmitter>();
		enemy.leftGun.emit = enemy.rightGun.emit = false;
		enemy.targetLight = go.AddComponent<Light>();
		enemy.Weapon = weapon;
		go.SetActive(true);
		Host.Step(0.02f);
		Assert.Same(player, enemy.player);
		// actualSensitivity must land between 0.15 and 0.55.
		Assert.InRange(enemy.actualSensitivity, 0.15f, 0.55f);
		Assert.False(enemy.targetLight.enabled);
		Assert.True(enemy.leftGun.emit && enemy.rightGun.emit);
		Assert.Equal(1, fired.Shots);
		Assert.Equal(Color.red, enemy.targetLight.color);
		// Held in the firing angle, one burst goes on.
		Host.Run(0.3f);
		// Staying in the firing angle for 0.3 seconds keeps the same burst going, so no second
		// Fire comes.
		Assert.Equal(1, fired.Shots);
		Assert.True(enemy.leftGun.emit && enemy.rightGun.emit);
		Assert.Equal(Color.red, enemy.targetLight.color);

		// A 20 degree yaw takes the player out of the firing angle: the guns stop and the light
		// turns green, and facing it again starts a second burst.
		go.transform.rotation = Quaternion.Euler(0, 20, 0);
		Host.Run(0.3f);
		Assert.False(enemy.leftGun.emit || enemy.rightGun.emit);
		Assert.Equal(Color.green, enemy.targetLight.color);
		go.transform.rotation = Quaternion.identity;
		Host.Step(0.02f);
		Assert.Equal(2, fired.Shots);

		// With AttackDistance 50 the player, 100 away, is out of range, so turning away and back
		// fires nothing more, though the light reads red.
		enemy.AttackDistance = 50f;
		go.transform.rotation = Quaternion.Euler(0, 20, 0);
		Host.Run(0.3f);
		go.transform.rotation = Quaternion.identity;
		Host.Step(0.02f);
		Assert.Equal(2, fired.Shots);
		Assert.Equal(Color.red, enemy.targetLight.color);

		// Leaving the targeting cone stops the guns.
		enemy.AttackDistance = 4000f;
		// AttackDistance 4000 brings the player back in range, and the guns emit again without any
		// turning.
		Host.Run(0.3f);
		Assert.True(enemy.leftGun.emit);
		go.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Run(0.3f);
		Assert.False(enemy.leftGun.emit || enemy.rightGun.emit);
	}

	/// <summary>
	/// A prefab holding only an Enemy, for EnemyManager to clone.
	/// </summary>
	static GameObject EnemyPrefab()
	{
		GameObject prefab = Host.Prefab("Enemy");
		prefab.AddComponent<Enemy>();
		return prefab;
	}

	[Fact]
	public void EnemyManagerSpawnsEnemyNumEnemiesOneEverySpawnTime()
	{
		GameObject go = Inactive("EnemyManager");
		EnemyManager manager = go.AddComponent<EnemyManager>();
		manager.enemyPrefab = EnemyPrefab();
		manager.SpawnPosition = Child(go, "Spawn").transform;
		manager.SpawnPosition.position = new Vector3(5, 6, 7);
		manager.EnemyNum = 2;
		manager.SpawnTime = 1f;
		List<string> created = new List<string>();
		// Each raise of EnemiesCreatedEvent adds one entry, the names in its list joined by
		// commas.
		manager.EnemiesCreatedEvent += list => created.Add(string.Join(",", list.Select(e => e.name)));
		go.SetActive(true);
		// With SpawnTime 1 nothing exists at 0.9 seconds; by 3.9 seconds two raises have come,
		// each naming one enemy, Enemy_0 then Enemy_1, and no third since EnemyNum is 2.
		Host.Run(0.9f);
		Assert.Empty(created);
		Host.Run(3f);
		Assert.Equal(new[] { "Enemy_0", "Enemy_1" }, created);
		Enemy[] enemies = Object.FindObjectsOfType(typeof(Enemy)) as Enemy[];
		Assert.Equal(2, enemies.Length);
		// Both clones stand at the SpawnPosition, (5,6,7).
		Assert.All(enemies, e => Assert.Equal(new Vector3(5, 6, 7), e.transform.position));
	}

	[Fact]
	public void EnemyManagerBuildsTheTargetFieldAndNeverHandsTheSameTargetTwiceInARow()
	{
		GameObject go = Inactive("EnemyManager");
		EnemyManager manager = go.AddComponent<EnemyManager>();
		// _CreateField true with EnemyNum 0 builds only the target field: 20 targets, each within
		// 150 of the origin.
		manager._CreateField = true;
		manager.EnemyNum = 0;
		go.SetActive(true);
		manager.InitializeAndCreateFirstWave();
		Assert.Equal(20, manager.targets.Count);
		Assert.All(manager.targets, t => Assert.True(t.transform.position.magnitude <= 150f));
		List<GameObject> handed = manager.GetTargets(50);
		// Over 50 handouts no target directly follows itself.
		for (int i = 1; i < handed.Count; i++) Assert.NotSame(handed[i - 1], handed[i]);

		GameObject field = new GameObject("Field");
		// B sits under A, so targets come from children at any depth, A before B.
		Child(Child(field, "A"), "B");
		manager.Field = field.transform;
		manager._CreateField = false;
		manager.InitializeAndCreateFirstWave();
		Assert.Equal(new[] { "A", "B" }, manager.targets.Select(t => t.name).ToArray());
		manager.targets.RemoveAt(1);
		// With one target left, the no-repeat rule gives way and A is handed out twice.
		Assert.Equal(new[] { "A", "A" }, manager.GetTargets(2).Select(t => t.name).ToArray());
	}

	/// <summary>
	/// Ships get speed 50 and a weak DistanceToShipsForce of 0.01; the MotherShip is set to release
	/// ShipsToSpawn 2 ships, one per SpawnTime second, with NextSpawnTine 10.
	/// </summary>
	static MotherShip Carrier(out GameManager gameManager, out GameObject wayPoints)
	{
		gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0, -500);
		wayPoints = new GameObject("WayPoints");
		wayPoints.tag = "WayPoints";
		Child(wayPoints, "Point1").transform.position = new Vector3(500, 0, 0);
		Child(wayPoints, "Point2").transform.position = new Vector3(-500, 0, 0);

		GameObject ship = Host.Prefab("EnemyShip");
		ship.tag = "Enemy";
		ship.AddComponent<SphereCollider>().radius = 3f;
		ship.AddComponent<Rigidbody>().useGravity = false;
		EnemyShip enemyShip = ship.AddComponent<EnemyShip>();
		enemyShip.speed = 50f;
		enemyShip.DistanceToShipsForce = 0.01f;
		ship.AddComponent<ReticleState>();
		ship.AddComponent<RemoveMe>();

		GameObject go = Inactive("MotherShip");
		go.AddComponent<SphereCollider>().radius = 20f;
		MotherShip mother = go.AddComponent<MotherShip>();
		mother.ShipPrefab = ship;
		mother.SpawnPosition = go.transform;
		mother.SpawnTime = 1f;
		mother.ShipsToSpawn = 2;
		mother.NextSpawnTine = 10f;
		go.SetActive(true);
		return mother;
	}

	[Fact]
	public void MotherShipSpawnsWavesOfShipsThatFlyToTheirTargetsAndCountsTheDestroyed()
	{
		GameManager gameManager;
		GameObject wayPoints;
		MotherShip mother = Carrier(out gameManager, out wayPoints);
		// At 1.1 seconds one ship is out and the MotherShip's collider is a trigger; at 2.1 there
		// are two, the second named Enemy_Ship1.
		Host.Run(1.1f);
		Assert.Single(mother.Ships);
		Assert.True(mother.GetComponent<SphereCollider>().isTrigger);
		// Targets list the player first, then the WayPoints children in their order.
		Assert.Equal(new[] { "Player", "Point1", "Point2" }, mother.Targets.Select(t => t.name).ToArray());
		Host.Run(1f);
		Assert.Equal(2, mother.Ships.Count);
		Assert.Equal("Enemy_Ship1", mother.Ships[1].name);
		Host.Run(2.1f);
		// By 4.2 seconds the collider is solid again and no third ship has come.
		Assert.False(mother.GetComponent<SphereCollider>().isTrigger);
		Assert.Equal(2, mother.Ships.Count);

		// Ships head for the first target, the player, and keep apart.
		Transform first = mother.Ships[0];
		// Starting near z 0, the first ship must be past z -100 on its way to the player at z
		// -500, facing within about 25 degrees of -z (forward z below -0.9).
		Assert.True(first.position.z < -100f);
		Assert.True(Vector3.Distance(mother.Ships[0].position, mother.Ships[1].position) > 10f);
		Assert.True(first.forward.z < -0.9f);

		// Destroying a ship raises ShipsDestroyed and drops it from Ships.
		Object.Destroy(first.gameObject);
		Host.Step(0.02f);
		Assert.Equal(1, gameManager.ShipsDestroyed);
		Assert.Single(mother.Ships);
		// A replacement brings the count back to 2 within 10 seconds, and 12 more seconds add none
		// beyond ShipsToSpawn.
		Host.Run(10f);
		Assert.Equal(2, mother.Ships.Count);
		Host.Run(12f);
		Assert.Equal(2, mother.Ships.Count);

		// Once isGameOver is set, a destroyed ship is no longer counted.
		gameManager.isGameOver = true;
		Object.Destroy(mother.Ships[0].gameObject);
		Host.Step(0.02f);
		Assert.Equal(1, gameManager.ShipsDestroyed);
		NoErrors();
	}

	[Fact]
	public void ShipSteersAwayFromAnObstacleBeside()
	{
		GameManager gameManager;
		GameObject wayPoints;
		MotherShip mother = Carrier(out gameManager, out wayPoints);
		mother.ShipsToSpawn = 1;
		Host.Run(1.1f);
		Transform ship = mother.Ships[0];
		// free is the velocity before any obstacle; the checks below measure the change along the
		// ship's right axis.
		Vector3 free = ship.GetComponent<Rigidbody>().velocity;
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<SphereCollider>().radius = 10f;
		// A rock 30 to the right must push the ship more than 10 to the left.
		rock.transform.position = ship.position + ship.right * 30f;
		Host.Step(0.02f);
		Vector3 avoiding = ship.GetComponent<Rigidbody>().velocity;
		Assert.True(Vector3.Dot(avoiding - free, ship.right) < -10f);

		// Seen by the left front sensor, it pushes the ship to the right.
		EnemyShip enemyShip = ship.GetComponent<EnemyShip>();
		Vector3 leftRay = Quaternion.AngleAxis(-enemyShip.frontSensorsAngle, ship.up) * ship.forward;
		rock.GetComponent<SphereCollider>().radius = 1f;
		// The rock sits 4 along the left sensor ray, which starts 2 ahead and frontSensorSideDist
		// to the left, so that sensor sees it.
		rock.transform.position = ship.position + ship.forward * 2f - ship.right * enemyShip.frontSensorSideDist + leftRay * 4f;
		Host.Step(0.02f);
		Assert.True(Vector3.Dot(ship.GetComponent<Rigidbody>().velocity - free, ship.right) > 10f);

		// Ahead of the nose, it halves the speed.
		rock.transform.position = Vector3.zero;
		// Moving the rock to the origin clears the way; after 2 seconds the free velocity is
		// measured again.
		Host.Run(2f);
		free = ship.GetComponent<Rigidbody>().velocity;
		rock.transform.position = ship.position + ship.forward * 6f;
		Host.Step(0.02f);
		// With the rock 6 ahead, forward speed must fall to 40 to 60 percent of the free speed.
		Assert.InRange(Vector3.Dot(ship.GetComponent<Rigidbody>().velocity, ship.forward), free.magnitude * 0.4f, free.magnitude * 0.6f);
	}

	[Fact]
	public void ANearShipPushesHarderThanAFarOne()
	{
		GameManager gameManager;
		GameObject wayPoints;
		MotherShip mother = Carrier(out gameManager, out wayPoints);
		// Setting DistanceToShipsForce 20 on the prefab before any spawn gives both ships the
		// stronger push.
		mother.ShipPrefab.GetComponent<EnemyShip>().DistanceToShipsForce = 20f;
		Host.Run(2.1f);
		Transform ship = mother.Ships[0], other = mother.Ships[1];
		// pushAt moves the other ship the given distance to the right, steps once and returns the
		// velocity along right; a lower result is a stronger push to the left.
		System.Func<float, float> pushAt = distance =>
		{
			other.position = ship.position + ship.right * distance;
			Host.Step(0.02f);
			return Vector3.Dot(ship.GetComponent<Rigidbody>().velocity, ship.right);
		};
		// At 200 the push is taken as the baseline; at 10 it must be harder than at 90.
		float free = pushAt(200f), near = pushAt(10f), far = pushAt(90f);
		Assert.True(near < far && far < free);
	}

	[Fact]
	public void DroneChasesThePlayerAndTheWaypointsAndAvoidsWhatIsNotTerrain()
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0, 300);
		GameObject wayPoints = new GameObject("WayPoints");
		wayPoints.tag = "WayPoints";
		Child(wayPoints, "Point").transform.position = new Vector3(300, 0, 300);
		GameObject go = Inactive("Drone");
		go.AddComponent<Rigidbody>().useGravity = false;
		Uav_01 drone = go.AddComponent<Uav_01>();
		drone.Velocity = 0f;
		go.SetActive(true);

		Host.Step(0.02f);
		Assert.Equal(new[] { "Player", "Point" }, drone.targets.Select(t => t.name).ToArray());
		Assert.Same(player.transform, drone.CurrentTarget);
		// Velocity is set to 0, yet after one step the body must move at 300.
		Assert.Equal(300f, go.GetComponent<Rigidbody>().velocity.magnitude, 1);
		Host.Run(1.5f);
		// By 1.5 seconds the drone, starting 300 from the player, has moved on to the waypoint.
		Assert.Same(drone.targets[1], drone.CurrentTarget);

		GameObject ground = new GameObject("Ground");
		ground.tag = "Terrain";
		ground.AddComponent<SphereCollider>().radius = 2f;
		// An obstacle 14 ahead tagged Terrain leaves AvoidanceOffset at zero.
		ground.transform.position = go.transform.position + go.transform.forward * 14f;
		Host.Step(0.02f);
		Assert.Equal(0f, drone.AvoidanceOffset.magnitude);
		ground.tag = "Untagged";
		// The same obstacle untagged, placed 14 ahead again, must give a non-zero AvoidanceOffset.
		ground.transform.position = go.transform.position + go.transform.forward * 14f;
		Host.Step(0.02f);
		Assert.NotEqual(0f, drone.AvoidanceOffset.magnitude);

		// After the player is destroyed the targets list drops the null entry and CurrentTarget
		// stays set.
		Object.Destroy(player);
		Host.Run(0.04f);
		Assert.DoesNotContain(drone.targets, t => t == null);
		Assert.False(drone.CurrentTarget == null);
		GameObject next = new GameObject("Next player");
		next.tag = "Player";
		Host.Step(0.02f);
		// A new Player-tagged object is appended at the end of the targets.
		Assert.Same(next.transform, drone.targets.Last());
		NoErrors();
	}

	[Fact]
	public void FlyByStartsOffsetFliesAtThePlayerAndStartsOverPastDistanciaMax()
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(10, 0, 10);
		FlyBy flyBy = new GameObject("FlyBy").AddComponent<FlyBy>();
		// distanciaMax 300 sets the range beyond which FlyBy starts over.
		flyBy.distanciaMax = 300;
		Host.Step(0.02f);
		// After the first step FlyBy stands at (70,0,213.8), 60 across and 203.8 along z from the
		// player, facing it to within 0.1 degree.
		Assert.Equal(new Vector3(70, 0, 213.8f), flyBy.transform.position);
		Assert.True(Vector3.Angle(flyBy.transform.forward, player.transform.position - flyBy.transform.position) < 0.1f);
		Host.Run(0.5f);
		// From about 212 away, distancia must fall to between 110 and 125 in half a second.
		Assert.InRange(flyBy.distancia, 110, 125);
		player.transform.position = new Vector3(10, 0, -500);
		Host.Step(0.02f);
		// The player at z -500 is beyond distanciaMax, so FlyBy starts over at x 70, 200 on the
		// positive z side of the player.
		Assert.Equal(new Vector3(70, 0, -300), flyBy.transform.position);
	}
}

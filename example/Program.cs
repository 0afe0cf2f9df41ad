// The start: there is no scene file, so this does Unity's part. It builds one scene from the
// game's own components, joined as the game joins them, holds the keys given on the command line,
// runs the scene for the seconds given, and prints each second what the HUD drew and the state of
// the game.
//   dotnet run --project example -- <seconds> [held keys...]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static FlyScript s_Jet;
	static ReticleSystem2 s_Reticles;
	static MotherShip s_MotherShip;
	static GameManager s_GameManager;

	static int Main(string[] args)
	{
		float seconds;
		if (args.Length == 0 || !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- <seconds> [held keys, e.g. w up space]");
			return 2;
		}
		Host.Reset();
		BuildScene();
		foreach (string key in args.Skip(1)) Host.Press(key);
		Console.WriteLine("holding: " + (args.Length > 1 ? string.Join(" ", args.Skip(1)) : "nothing"));
		for (int second = 1; second <= Math.Ceiling(seconds); second++)
		{
			Host.Run(Math.Min(1f, seconds - (second - 1)));
			Report(second);
		}
		foreach (Host.LogEntry entry in Host.Logs.Where(l => l.type == LogType.Error || l.type == LogType.Exception)) Console.WriteLine(entry);
		return 0;
	}

	static GameObject Inactive(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		return go;
	}

	static void BuildScene()
	{
		s_GameManager = new GameObject("GameManager").AddComponent<GameManager>();

		// The player's jet, flying north 300 up, with its camera behind it.
		GameObject jet = Inactive("Jet");
		jet.tag = "Player";
		jet.transform.position = new Vector3(0, 300, 0);
		jet.AddComponent<Player>();
		jet.AddComponent<SphereCollider>().radius = 3f;
		Rigidbody body = jet.AddComponent<Rigidbody>();
		body.mass = 1000f;
		body.useGravity = false;
		body.velocity = new Vector3(0, 0, 100);
		s_Jet = jet.AddComponent<FlyScript>();
		jet.AddComponent<JetGUI>()._FlyScript = s_Jet;
		Surfaces surfaces = jet.AddComponent<Surfaces>();
		surfaces.ElevTransformLeft = new GameObject("Elevator").transform;
		surfaces.ElevTransformLeft.parent = jet.transform;
		s_Reticles = jet.AddComponent<ReticleSystem2>();
		s_Reticles.LockedWindowMinLimit = new Vector2(0.3f, 0.3f);
		s_Reticles.LockedWindowMaxLimit = new Vector2(0.7f, 0.7f);
		s_Reticles.EngageDistance = 1500f;
		s_Reticles.ReticleSize = new Vector2(40, 40);
		s_Reticles.NormalLocker = new Texture { name = "normal" };
		s_Reticles.PreLocker = new Texture { name = "locking" };
		s_Reticles.Locker = new Texture { name = "locked" };
		GameObject missile = Host.Prefab("Missile");
		missile.AddComponent<SphereCollider>();
		missile.AddComponent<Rigidbody>().useGravity = false;
		GameObject explosion = Host.Prefab("Explosion");
		explosion.tag = "Explosion";
		missile.AddComponent<Rocket_SP>().explosion = explosion;
		// The launcher sits on a hardpoint under the jet, outside its collider.
		GameObject hardpoint = new GameObject("Hardpoint");
		hardpoint.transform.parent = jet.transform;
		hardpoint.transform.localPosition = new Vector3(0, -4, 1);
		Missile_Launcher launcher = hardpoint.AddComponent<Missile_Launcher>();
		launcher.MissilePref = missile.transform;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.parent = jet.transform;
		camera.transform.localPosition = new Vector3(0, 2, -10);

		// The waypoints the ships patrol, and the mothership ahead of the jet.
		GameObject wayPoints = new GameObject("WayPoints");
		wayPoints.tag = "WayPoints";
		foreach (Vector3 p in new[] { new Vector3(-600, 300, 900), new Vector3(600, 300, 900) })
		{
			GameObject point = new GameObject("WayPoint");
			point.transform.position = p;
			point.transform.parent = wayPoints.transform;
		}
		GameObject ship = Host.Prefab("EnemyShip");
		ship.tag = "Enemy";
		ship.AddComponent<SphereCollider>().radius = 4f;
		ship.AddComponent<Rigidbody>().useGravity = false;
		EnemyShip enemyShip = ship.AddComponent<EnemyShip>();
		enemyShip.speed = 60f;
		enemyShip.MinDistanceToShips = 30f;
		enemyShip.DistanceToShipsForce = 0.02f;
		ship.AddComponent<ReticleState>();
		ship.AddComponent<RemoveMe>();
		GameObject mother = Inactive("MotherShip");
		mother.transform.position = new Vector3(0, 400, 2000);
		mother.AddComponent<SphereCollider>().radius = 40f;
		s_MotherShip = mother.AddComponent<MotherShip>();
		s_MotherShip.ShipPrefab = ship;
		s_MotherShip.SpawnPosition = mother.transform;
		// The wave is full at 0.75 s, so the mothership is solid again (2 s later) before a missile
		// fired at the start reaches it.
		s_MotherShip.SpawnTime = 0.25f;
		s_MotherShip.ShipsToSpawn = 3;
		launcher.Target = mother.transform;

		jet.SetActive(true);
		mother.SetActive(true);
	}

	static void Report(int second)
	{
		string hud = string.Join(" | ", Host.GuiRecords.Where(r => r.kind == "Box").Select(r => r.text));
		string reticles = string.Join(" ", Host.GuiRecords.Where(r => r.kind == "DrawTexture" && r.texture != null)
			.GroupBy(r => r.texture.name).Select(g => g.Key + " x" + g.Count()));
		Transform locked = s_Reticles.GetTargetLocked();
		int alive = UnityEngine.Object.FindObjectsOfType(typeof(EnemyShip)).Length;
		Vector3 nearest = s_MotherShip.Ships.Where(s => s).Select(s => s.position).OrderBy(p => (p - s_Jet.transform.position).sqrMagnitude).DefaultIfEmpty(Vector3.zero).First();
		int missiles = UnityEngine.Object.FindObjectsOfType(typeof(Rocket_SP)).Length;
		GameObject[] explosions = GameObject.FindGameObjectsWithTag("Explosion");
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"t={0,2}s  HUD: {1}  reticles: {2}  ships alive {3}, destroyed {4}, nearest at {5}  locked: {6}  missiles in flight {7}, explosions {8}{9}",
			second, hud, reticles == "" ? "none" : reticles, alive, s_GameManager.ShipsDestroyed,
			alive > 0 ? nearest.ToString() : "-", locked ? locked.name : "none", missiles, explosions.Length,
			explosions.Length > 0 ? string.Format(CultureInfo.InvariantCulture, " (last at {0}, {1:F0} m from the jet)",
				explosions.Last().transform.position, (explosions.Last().transform.position - s_Jet.transform.position).magnitude) : ""));
	}
}

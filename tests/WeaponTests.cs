/*
 * Tests for target locking, rockets, bombs, the missile launcher and the gatling gun, each built
 * in an empty scene and driven frame by frame through Host. Helpers build the player's jet with
 * its lock system, enemies, the enemy camera and each weapon with its projectile prefab, always
 * inactive first so every field is set before the object wakes. Tests then step or run time, fire
 * through SendMessage or simulated keys, and check lock states, projectile positions and
 * velocities, explosions, sounds and the damage totals collected by Damageable. Every test ends in
 * the state it checks; none cleans up, since the base constructor resets Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Takes the damage that rockets and bombs send.</summary>
public class Damageable : MonoBehaviour
{
	/// <summary>
	/// Sum of all damage received, so two hits add up and the tests can bound the total.
	/// </summary>
	public float Damage;
	/// <summary>
	/// Private, so other classes can only reach it by name, for example through SendMessage.
	/// </summary>
	void ApplyDamage(float damage) { Damage += damage; }
}

// J6 to J11: target lock, rockets, bombs, missiles and the gatling gun.
public class WeaponTests : SceneTest
{
	/// <summary>
	/// The enemy is built inactive so the collider, lock state and Damageable exist before its
	/// scripts wake. The 5-unit radius is the size the rocket test's damage bounds assume.
	/// </summary>
	static GameObject EnemyAt(string name, Vector3 position)
	{
		GameObject enemy = Inactive(name);
		enemy.tag = "Enemy";
		enemy.transform.position = position;
		enemy.AddComponent<SphereCollider>().radius = 5f;
		enemy.AddComponent<ReticleState>();
		enemy.AddComponent<Enemy>();
		enemy.AddComponent<Damageable>();
		enemy.SetActive(true);
		return enemy;
	}

	/// <summary>
	/// The enemy camera is left active here; the lock test expects the lock system to switch it off
	/// on the first frame.
	/// </summary>
	static CameraFollow EnemyCamera()
	{
		GameObject go = new GameObject("EnemyCamera");
		go.tag = "EnemyCamera";
		go.AddComponent<Camera>();
		return go.AddComponent<CameraFollow>();
	}

	// The player's jet at the origin, looking along z, with the lock system.
	static GameObject Jet(Vector3 velocity)
	{
		MainCamera();
		GameObject jet = Inactive("Jet");
		jet.tag = "Player";
		jet.AddComponent<SphereCollider>();
		Rigidbody body = jet.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = true;
		body.velocity = velocity;
		// The lock window is the middle 40 percent of the viewport on both axes, and enemies count
		// only within 2000 units.
		ReticleSystem2 reticles = jet.AddComponent<ReticleSystem2>();
		reticles.LockedWindowMinLimit = new Vector2(0.3f, 0.3f);
		reticles.LockedWindowMaxLimit = new Vector2(0.7f, 0.7f);
		reticles.EngageDistance = 2000f;
		reticles.ReticleSize = new Vector2(40, 40);
		// Placeholder textures, so the reticle drawing has something to draw and the GUI records
		// can be matched against Locker.
		reticles.NormalLocker = new Texture();
		reticles.PreLocker = new Texture();
		reticles.Locker = new Texture();
		jet.SetActive(true);
		return jet;
	}

	[Fact]
	public void LocksTheNearestEnemyInTheWindowAndTheEnemyCameraFollowsIt()
	{
		CameraFollow follow = EnemyCamera();
		ReticleSystem2 reticles = Jet(Vector3.zero).GetComponent<ReticleSystem2>();
		GameObject far = EnemyAt("Far", new Vector3(0, 0, 600));
		GameObject near = EnemyAt("Near", new Vector3(20, 0, 300));
		// At (300, 0, 100) this enemy is about 72 degrees off the nose, well outside the window.
		EnemyAt("Outside", new Vector3(300, 0, 100));
		Host.Step(0.02f);
		Assert.False(follow.gameObject.activeSelf);
		// After one frame the near enemy, only about 4 degrees off centre, is in state 1; no lock
		// has been reported yet.
		Assert.Equal(1, near.GetComponent<ReticleState>().GetState());
		Assert.Null(reticles.GetTargetLocked());

		Host.Run(1.5f);
		Assert.Equal(2, near.GetComponent<ReticleState>().GetState());
		Assert.Equal(0, far.GetComponent<ReticleState>().GetState());
		// After 1.5 s the nearer enemy in the window is locked (state 2), the farther one stays at
		// 0, and Locker is drawn once.
		Assert.Same(near.transform, reticles.GetTargetLocked());
		Assert.True(follow.gameObject.activeSelf);
		Assert.Same(near, follow.target);
		Assert.Equal(1, Host.GuiRecords.Count(r => r.texture == reticles.Locker));

		// Moving the enemy to x = 400 at z = 300 puts it about 53 degrees off the nose, out of the
		// window, so the lock and the camera target must clear.
		near.transform.position = new Vector3(400, 0, 300);
		Host.Run(0.2f);
		Assert.Equal(0, near.GetComponent<ReticleState>().GetState());
		Assert.Null(follow.target);
		// The far enemy, still centred, is then locked and followed.
		Host.Run(0.4f);
		Assert.Same(far.transform, reticles.GetTargetLocked());
		Assert.Same(far, follow.target);
		NoErrors();
	}

	[Fact]
	public void AnEnemyWithoutReticleStateIsNeverReportedLocked()
	{
		ReticleSystem2 reticles = Jet(Vector3.zero).GetComponent<ReticleSystem2>();
		GameObject plain = new GameObject("Plain");
		plain.tag = "Enemy";
		plain.transform.position = new Vector3(0, 0, 200);
		Host.Step(0.02f);
		// Without ReticleState the enemy is still chosen as Target, but GetTargetLocked stays
		// null.
		Assert.Same(plain.transform, reticles.Target);
		Assert.Null(reticles.GetTargetLocked());
		NoErrors();
	}

	[Fact]
	public void EnemyCameraEasesTowardItsTargetAndALockedEnemyKeepsIt()
	{
		CameraFollow follow = EnemyCamera();
		GameObject first = EnemyAt("First", new Vector3(0, 0, 100));
		GameObject second = EnemyAt("Second", new Vector3(50, 0, 100));
		follow.SetTarget(first.transform);
		// The camera starts at the origin, 100 units from the target; after 0.1 s it must be
		// closer, but by less than 10 units, so it eases rather than jumps.
		Host.Step(0.1f);
		float distance = Vector3.Distance(follow.transform.position, first.transform.position);
		Assert.InRange(distance, 90f, 99.9f);
		Host.Run(10f);
		Assert.True(Vector3.Distance(follow.transform.position, first.transform.position) < distance / 2f);

		// While the current target is flagged locked, SetTarget must not switch away from it.
		first.GetComponent<Enemy>().isLocked = true;
		follow.SetTarget(second.transform);
		Assert.Same(first, follow.target);
		first.GetComponent<Enemy>().isLocked = false;
		follow.SetTarget(second.transform);
		Assert.Same(second, follow.target);
	}

	static GameObject Explosion()
	{
		GameObject explosion = Host.Prefab("Explosion");
		// Explosion copies carry Delete with a 2 s removal time.
		explosion.AddComponent<Delete>().RemoveTime = 2f;
		return explosion;
	}

	static RocketLauncher_SP Launcher(GameObject jet)
	{
		// Rocket prefab: small collider and no gravity.
		GameObject rocket = Host.Prefab("Rocket");
		rocket.AddComponent<SphereCollider>().radius = 0.5f;
		Rigidbody rocketBody = rocket.AddComponent<Rigidbody>();
		rocketBody.useGravity = false;
		rocket.AddComponent<Rocket_SP>().explosion = Explosion();

		GameObject left = Child(jet, "RocketLeft"), right = Child(jet, "RocketRight");
		left.transform.localPosition = new Vector3(-3, 0, 0);
		right.transform.localPosition = new Vector3(3, 0, 0);
		jet.AddComponent<RocketLeftShootTime>().RocketLeft = left;
		jet.AddComponent<RocketRightShootTime>().RocketRight = right;
		GameObject aiming = new GameObject("RocketAiming");
		// Found by its tag; the launcher test later reads it back as rSystem.
		aiming.tag = "RocketAimingSystem";

		GameObject launcherObject = Inactive("Launcher", jet);
		RocketLauncher_SP launcher = launcherObject.AddComponent<RocketLauncher_SP>();
		launcher.projectile = rocketBody;
		launcher.RocketLeft = left;
		launcher.RocketRight = right;
		launcher.Acollider = jet.GetComponent<Collider>();
		launcherObject.SetActive(true);
		return launcher;
	}

	[Fact]
	public void RocketsAlternateThePodsHomeOnTheLockedEnemyAndExplode()
	{
		// The jet moves at 100 along z; the first rocket is expected to leave at 110.
		GameObject jet = Jet(new Vector3(0, 0, 100));
		RocketLauncher_SP launcher = Launcher(jet);
		GameObject enemy = EnemyAt("Enemy", new Vector3(30, 10, 1000));
		// The bystander is 42 units from the locked enemy, close enough to take some blast damage
		// but less than the direct hits.
		GameObject bystander = EnemyAt("Bystander", new Vector3(72, 10, 1000));
		Host.Run(1.5f);
		Assert.NotNull(jet.GetComponent<ReticleSystem2>().GetTargetLocked());

		launcher.SendMessage("Fire");
		Rocket_SP rocket = Object.FindObjectOfType(typeof(Rocket_SP)) as Rocket_SP;
		// The first shot leaves from the left pod at (-3, 0, 0).
		Assert.Equal(new Vector3(-3, 0, 0), rocket.transform.position);
		Assert.Equal(new Vector3(0, 0, 110), rocket.GetComponent<Rigidbody>().velocity);
		Host.Step(0.02f);
		// Firing hides the pod that fired, so shots alternate left and right.
		Assert.False(launcher.RocketLeft.activeSelf);
		Assert.True(launcher.RocketRight.activeSelf);
		launcher.SendMessage("Fire");
		Assert.Equal(2, (Object.FindObjectsOfType(typeof(Rocket_SP)) as Rocket_SP[]).Length);
		// With both pods hidden a third Fire adds no rocket: the count stays at 2.
		launcher.SendMessage("Fire");
		Assert.Equal(2, (Object.FindObjectsOfType(typeof(Rocket_SP)) as Rocket_SP[]).Length);

		Host.Run(3f);
		Assert.True(rocket == null);
		// Both rockets hit: each gives 200 less the fall-off over the enemy's radius.
		Assert.InRange(enemy.GetComponent<Damageable>().Damage, 300f, 380f);
		Assert.InRange(bystander.GetComponent<Damageable>().Damage, 1f, 100f);
		Assert.NotNull(Object.FindObjectsOfType(typeof(GameObject)).FirstOrDefault(g => g.name == "Explosion(Clone)"));
		// After 3 s the left pod is shown again, ready to fire.
		Assert.True(launcher.RocketLeft.activeSelf);
		NoErrors();
	}

	[Fact]
	public void RocketWithoutATargetFliesStraightAndTimesOut()
	{
		GameObject jet = Jet(new Vector3(0, 0, 100));
		RocketLauncher_SP launcher = Launcher(jet);
		Host.Step(0.02f);
		launcher.SendMessage("Fire");
		Rocket_SP rocket = Object.FindObjectOfType(typeof(Rocket_SP)) as Rocket_SP;
		Host.Run(1f);
		// With no lock the rocket keeps flying along z, at 700 after one second, and is destroyed
		// by 10.1 s.
		Assert.Equal(new Vector3(0, 0, 700), rocket.GetComponent<Rigidbody>().velocity);
		Host.Run(9.1f);
		Assert.True(rocket == null);
	}

	[Fact]
	public void DisablingTheLauncherHidesTheAimingSystem()
	{
		RocketLauncher_SP launcher = Launcher(Jet(Vector3.zero));
		Host.Step(0.02f);
		GameObject aiming = launcher.rSystem;
		// Turning the launcher off and on hides and shows the aiming object.
		launcher.enabled = false;
		Assert.False(aiming.activeSelf);
		launcher.enabled = true;
		Assert.True(aiming.activeSelf);
	}

	static BombsLauncher_SP Bomber(GameObject jet, out BombAimingSystem aiming)
	{
		GameObject ground = new GameObject("Ground");
		// A 2000 by 1 by 2000 box centred at y = -0.5 has its top face at y = 0.
		ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 2000);
		ground.transform.position = new Vector3(0, -0.5f, 0);
		jet.transform.position = new Vector3(0, 100, 0);

		GameObject bomb = Host.Prefab("Bombs");
		bomb.AddComponent<SphereCollider>().radius = 0.5f;
		Rigidbody bombBody = bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<Bombs_SP>().explosion = Explosion();

		GameObject system = Inactive("BombAiming", jet);
		system.tag = "BombAmingSystem";
		system.AddComponent<LineRenderer>();
		aiming = system.AddComponent<BombAimingSystem>();
		// Mask 1 selects only the Default layer, where the ground box sits, so the sight's ray can
		// hit it.
		aiming.layerMask = 1;
		aiming.Mira2 = jet.transform;
		aiming.info = new GameObject("Info").AddComponent<GUIText>().transform;
		aiming.Arrow = new GameObject("Arrow").AddComponent<GUITexture>().transform;
		aiming.Sphere = new GameObject("Marker");
		system.SetActive(true);

		GameObject left = Child(jet, "BombLeft"), right = Child(jet, "BombRight");
		left.transform.localPosition = new Vector3(-2, -1, 0);
		right.transform.localPosition = new Vector3(2, -1, 0);
		jet.AddComponent<BombLeftShootTime>().BombLeft = left;
		jet.AddComponent<BombRightShootTime>().BombRight = right;
		GameObject launcherObject = Inactive("BombLauncher", jet);
		BombsLauncher_SP launcher = launcherObject.AddComponent<BombsLauncher_SP>();
		launcher.projectile = bombBody;
		launcher.BombtLeft = left;
		launcher.BombtRight = right;
		// Bombs leave at 50 units per second; the no-aim test checks this forward speed survives
		// the fall.
		launcher.initialSpeed = 50f;
		launcher.Acollider = jet.GetComponent<Collider>();
		launcherObject.SetActive(true);
		return launcher;
	}

	[Fact]
	public void BombsFlyToTheAimedGroundPointAndDamageAroundIt()
	{
		BombAimingSystem aiming;
		GameObject jet = Jet(Vector3.zero);
		BombsLauncher_SP launcher = Bomber(jet, out aiming);
		GameObject tank = new GameObject("Tank");
		// The tank is about 10 units past the aimed point, inside the blast but not at its centre.
		tank.transform.position = new Vector3(0, 1, 183);
		tank.AddComponent<SphereCollider>();
		Damageable damage = tank.AddComponent<Damageable>();
		Host.Step(0.02f);

		// The sight looks 30 degrees down from 100 up: the ground is 200 away along it.
		Assert.Equal(173.205f, aiming.getBombTarget().z, 2);
		// The ground hit is at y = 0, so the target is one unit above it; the line's end point is
		// one unit lower again, on the ground.
		Assert.Equal(1f, aiming.getBombTarget().y, 3);
		Assert.Equal(aiming.getBombTarget(), aiming.Sphere.transform.position);
		Assert.True(aiming.Sphere.activeSelf);
		// The readout starts with the 200-unit range to the ground point.
		Assert.Equal("200", aiming.info.GetComponent<GUIText>().text.Substring(0, 3));
		Assert.Equal(aiming.getBombTarget() - Vector3.up, aiming.GetComponent<LineRenderer>().GetPosition(1));
		Assert.False(aiming.Arrow.GetComponent<GUITexture>().enabled);

		launcher.SendMessage("Fire");
		launcher.SendMessage("Fire");
		Bombs_SP[] bombs = Object.FindObjectsOfType(typeof(Bombs_SP)) as Bombs_SP[];
		// The two bombs leave from the pods at x = -2 and x = 2.
		Assert.Equal(new[] { -2f, 2f }, bombs.Select(b => b.transform.position.x).ToArray());
		Host.Run(0.8f);
		Assert.True(bombs.All(b => b == null));
		Assert.InRange(damage.Damage, 100f, 200f);
		// Each bomb explodes once, so there are exactly two explosion copies.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(GameObject)).Count(g => g.name == "Explosion(Clone)"));
		NoErrors();
	}

	[Fact]
	public void BombWithoutAnAimPointFallsAndTheSightHidesWithTheLauncher()
	{
		BombAimingSystem aiming;
		GameObject jet = Jet(Vector3.zero);
		BombsLauncher_SP launcher = Bomber(jet, out aiming);
		// Mask 0 selects no layer, so the sight's ray hits nothing.
		aiming.layerMask = 0;
		Host.Step(0.02f);
		// With no hit the target is Vector3.zero, the marker hides and the arrow shows.
		Assert.Equal(Vector3.zero, aiming.getBombTarget());
		Assert.False(aiming.Sphere.activeSelf);
		Assert.True(aiming.Arrow.GetComponent<GUITexture>().enabled);

		launcher.SendMessage("Fire");
		Rigidbody bomb = (Object.FindObjectOfType(typeof(Bombs_SP)) as Bombs_SP).GetComponent<Rigidbody>();
		Host.Run(0.5f);
		Assert.Equal(50f, bomb.velocity.z, 2);
		// The bomb keeps its 50 forward; half a second of falling gives a downward speed beyond 4,
		// as under the default gravity of about 9.81.
		Assert.True(bomb.velocity.y < -4f);

		launcher.enabled = false;
		Assert.False(aiming.gameObject.activeSelf);
		launcher.enabled = true;
		Assert.True(aiming.gameObject.activeSelf);
	}

	[Fact]
	public void SpaceLaunchesAMissileThatHomesOnTheLauncherTarget()
	{
		GameObject missile = Host.Prefab("Missile");
		missile.AddComponent<Rigidbody>().useGravity = false;
		missile.AddComponent<Rocket_SP>();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(300, 0, 100);
		GameObject launcherObject = Inactive("MissileLauncher");
		Missile_Launcher launcher = launcherObject.AddComponent<Missile_Launcher>();
		launcher.MissilePref = missile.transform;
		// The target lies to the right at (300, 0, 100), so homing must turn the missile toward
		// +x.
		launcher.Target = target.transform;
		launcherObject.SetActive(true);

		Host.Press(KeyCode.Space);
		Host.Step(0.02f);
		Rocket_SP launched = Object.FindObjectOfType(typeof(Rocket_SP)) as Rocket_SP;
		Assert.Equal(Vector3.zero, launched.transform.position);
		Host.Run(0.8f);
		// A forward x above 0.5 means the missile has turned more than 30 degrees toward the
		// target.
		Assert.True(launched.transform.forward.x > 0.5f);
	}

	[Fact]
	public void HoldingLeftShiftFiresTheGunsWithTheirSounds()
	{
		GameObject round = Host.Prefab("Round");
		Rigidbody roundBody = round.AddComponent<Rigidbody>();
		roundBody.useGravity = false;
		GameObject gunObject = Inactive("Gatling");
		GatlingGun gun = gunObject.AddComponent<GatlingGun>();
		gun.GatlingA = gunObject.AddComponent<AudioSource>();
		gun.GatlingB = gunObject.AddComponent<AudioSource>();
		gun.GatlingC = gunObject.AddComponent<AudioSource>();
		// Two barrels, at local x = 0 and x = 1, share one round prefab.
		for (int i = 0; i < 2; i++)
		{
			GameObject barrel = Child(gunObject, "Barrel" + i);
			barrel.transform.localPosition = new Vector3(i, 0, 0);
			barrel.AddComponent<MachineGun>().projectile = roundBody;
		}
		gunObject.SetActive(true);

		Host.Press("left shift");
		Host.Run(0.1f);
		Assert.True(gun.GatlingC.isPlaying);
		Assert.True(gun.GatlingA.isPlaying);
		Assert.False(gun.GatlingB.isPlaying);
		Rigidbody[] rounds = Object.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		// In 0.1 s each barrel fires 5 rounds; only the barrel at x = 1 has rounds past x = 0.5,
		// and every round flies at 800 along z.
		Assert.Equal(10, rounds.Length);
		Assert.Equal(5, rounds.Count(r => r.transform.position.x > 0.5f));
		Assert.All(rounds, r => Assert.Equal(new Vector3(0, 0, 800), r.velocity));

		Host.Release("left shift");
		Host.Step(0.02f);
		Assert.False(gun.GatlingA.isPlaying);
		Assert.True(gun.GatlingB.isPlaying);
		// After release, sound B plays instead of A and no further rounds appear.
		Assert.Equal(10, Object.FindObjectsOfType(typeof(Rigidbody)).Length);

		// A press and a release on frames without a physics step are heard all the same.
		Host.Press("left shift");
		// Steps of 0.01 s and 0.005 s check that key changes on frames without a physics step
		// still start and stop sound A.
		Host.Step(0.01f);
		Assert.True(gun.GatlingA.isPlaying);
		Host.Release("left shift");
		Host.Step(0.005f);
		Assert.False(gun.GatlingA.isPlaying);
		NoErrors();
	}
}

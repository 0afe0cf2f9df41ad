/*
 * Flies FlyScript, JFly_MIRAGE2000RdkV3, AI_JFly_F16Std and FlightArcadeControl with keyboard and
 * mouse input fed through the Host, then checks velocities, rotations, HUD text and control state.
 * Plane builds a 1000 kg body at a height and activates it once set up, and Jet is that body at
 * 1000 with a FlyScript. F16 adds a ground box whose top is at y 0 and three wheel transforms
 * under the body, and Arcade returns an inactive FlightArcadeControl so each test can set its
 * limits before it starts. The Mirage script's non-public fields are read through reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// J1 to J4: the flight models.
public class FlightTests : SceneTest
{
	// A jet of 1000 kg without the engine's gravity (its script adds its own weight), at a height.
	static T Plane<T>(Vector3 velocity, float height) where T : Component
	{
		GameObject go = Inactive(typeof(T).Name);
		go.AddComponent<SphereCollider>();
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = 1000f;
		body.useGravity = false;
		body.velocity = velocity;
		T plane = go.AddComponent<T>();
		// Position is set before SetActive, so the script starts at the chosen height.
		go.transform.position = new Vector3(0, height, 0);
		go.SetActive(true);
		return plane;
	}

	static FlyScript Jet(Vector3 velocity) { return Plane<FlyScript>(velocity, 1000f); }

	[Fact]
	public void HoldingWRaisesTheSpeedThatJetGuiDraws()
	{
		FlyScript fly = Jet(Vector3.zero);
		GameObject hud = Inactive("HUD");
		hud.AddComponent<JetGUI>()._FlyScript = fly;
		hud.SetActive(true);

		Host.Press("w");
		Host.Run(2f);
		// speed is read after 2 seconds, and the next 2 seconds must raise it further.
		float speed = fly.SpeedOnGUI;
		Assert.True(fly.GetComponent<Rigidbody>().velocity.z > 10f);
		Host.Run(2f);
		Assert.True(fly.SpeedOnGUI > speed);
		// Only two Box records may exist, speed then altitude, each formatted with "#." to a whole
		// number.
		string[] boxes = Host.GuiRecords.Where(r => r.kind == "Box").Select(r => r.text).ToArray();
		Assert.Equal(new[] { "Km/h " + fly.SpeedOnGUI.ToString("#."), "Alt. " + fly.positiony.ToString("#.") }, boxes);
		NoErrors();
	}

	// Local angular velocity after half a second at speed with the key held.
	static Vector3 TurnWith(string key)
	{
		// TurnWith runs several times in one test, so each call resets first and starts from one
		// fresh jet.
		Host.Reset();
		FlyScript fly = Jet(new Vector3(0, 0, 100));
		if (key != null) Host.Press(key);
		Host.Run(0.5f);
		// Rotating the angular velocity by the inverse rotation gives it in the jet's own axes, x
		// for pitch and z for roll.
		return Quaternion.Inverse(fly.transform.rotation) * fly.GetComponent<Rigidbody>().angularVelocity;
	}

	[Fact]
	public void ArrowsRollAndPitchTheBody()
	{
		// The no-key baseline takes in whatever turn the jet makes by itself; each key must move
		// its axis more than 0.01 away from it.
		Vector3 none = TurnWith(null), right = TurnWith("right"), left = TurnWith("left");
		Vector3 up = TurnWith("up"), down = TurnWith("down");
		Assert.True(right.z < none.z - 0.01f);
		Assert.True(left.z > none.z + 0.01f);
		Assert.True(up.x > none.x + 0.01f);
		Assert.True(down.x < none.x - 0.01f);
	}

	[Fact]
	public void CommaTogglesMouseSteeringThroughCrossPlatformInput()
	{
		FlyScript fly = Jet(new Vector3(0, 0, 100));
		Host.Press(",");
		Host.Step(0.02f);
		Host.Release(",");
		// One press turns mouseSteer on and hides the cursor; in that mode holding w sets
		// Afterburner to 2, and releasing returns it to Afterburner_nor.
		Assert.True(fly.mouseSteer);
		Assert.False(Cursor.visible);
		Host.Press("w");
		Host.Step(0.02f);
		Assert.Equal(2f, fly.Afterburner);
		Host.Release("w");
		Host.Step(0.02f);
		Assert.Equal(fly.Afterburner_nor, fly.Afterburner);

		// A press on a frame with no physics step, or with two, toggles once.
		Host.Press(",");
		Host.Step(0.01f);
		Host.Release(",");
		// The 0.01 frame toggles mouseSteer back off and the 0.03 frame turns it on again, once
		// each.
		Assert.False(fly.mouseSteer);
		Host.Press(",");
		Host.Step(0.03f);
		Host.Release(",");
		Assert.True(fly.mouseSteer);
	}

	[Fact]
	public void HoldingSBrakesBothJetsEveryStep()
	{
		Rigidbody jet = Jet(new Vector3(0, 0, 100)).GetComponent<Rigidbody>();
		Rigidbody mirage = Plane<JFly_MIRAGE2000RdkV3>(new Vector3(0, 0, 100), 500f).GetComponent<Rigidbody>();
		// forward is the velocity's part along the body's own z axis.
		System.Func<Rigidbody, float> forward = body => (Quaternion.Inverse(body.transform.rotation) * body.velocity).z;
		Host.Press("s");
		Host.Run(0.2f);
		// Speeds are sampled after 0.2 seconds of braking; the next 0.8 seconds must cut more than
		// 20 from each.
		float jetSpeed = forward(jet), mirageSpeed = forward(mirage);
		Host.Run(0.8f);
		Assert.True(forward(jet) < jetSpeed - 20f);
		Assert.True(forward(mirage) < mirageSpeed - 20f);
	}

	[Fact]
	public void PowerDropsToPowerOffAbove5200()
	{
		FlyScript fly = Jet(Vector3.zero);
		Host.Step(0.02f);
		Assert.Equal(fly.power_On, fly.power);
		fly.transform.position = new Vector3(0, 5300, 0);
		Host.Step(0.02f);
		// 5300 is above 5200, so power switches to power_Off on the next step.
		Assert.Equal(fly.power_Off, fly.power);
	}

	[Fact]
	public void MirageDrawsItsSpeedAndAltitudeAndClampsMouseRollAndPitch()
	{
		JFly_MIRAGE2000RdkV3 mirage = Plane<JFly_MIRAGE2000RdkV3>(Vector3.zero, 500f);
		Rigidbody body = mirage.GetComponent<Rigidbody>();
		Host.Press("w");
		Host.Run(2f);
		Assert.True(body.velocity.z > 10f);
		// SpeedOnGUI and positiony are non-public in this script, so reflection reads them to
		// match the drawn labels.
		float shown = (float)typeof(JFly_MIRAGE2000RdkV3).GetField("SpeedOnGUI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mirage);
		Assert.True(shown > 10f);
		Assert.Contains(Host.GuiRecords, r => r.text == "Km/h " + shown.ToString("#."));
		float altitude = (float)typeof(JFly_MIRAGE2000RdkV3).GetField("positiony", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mirage);
		Assert.Contains(Host.GuiRecords, r => r.text == "Alt. " + altitude.ToString("#."));

		// The comma stays pressed through the loop; 30 steps of mouse input 1 and -1 must leave
		// roll and pitch at their clamp of 1, pitch taking the opposite sign of the second value.
		Host.Press(",");
		for (int i = 0; i < 30; i++)
		{
			Host.SetMouse(Vector3.zero, 1f, -1f);
			Host.Step(0.02f);
		}
		FieldInfo roll = typeof(JFly_MIRAGE2000RdkV3).GetField("roll", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo pitch = typeof(JFly_MIRAGE2000RdkV3).GetField("pitch", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(1f, (float)roll.GetValue(mirage));
		Assert.Equal(1f, (float)pitch.GetValue(mirage), 3);
	}

	static AI_JFly_F16Std F16(bool withFrontWheel)
	{
		// The box spans y -1 to 0, so the ground surface is y 0.
		GameObject ground = new GameObject("Ground");
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.size = new Vector3(1000, 1, 1000);
		ground.transform.position = new Vector3(0, -0.5f, 0);

		GameObject go = Inactive("F16");
		// At body height 1.2 the wheels, at local y -0.8, start at 0.4 before they settle.
		go.transform.position = new Vector3(0, 1.2f, 0);
		go.AddComponent<Rigidbody>().mass = 1000f;
		go.AddComponent<AudioSource>();
		go.AddComponent<NetworkView>();
		AI_JFly_F16Std f16 = go.AddComponent<AI_JFly_F16Std>();
		f16.power = 5000f;
		// Without a frontWheel the script reports an unconnected wheel, which
		// F16WithoutAWheelSaysSo checks.
		if (withFrontWheel) f16.frontWheel = Child(go, "Front").transform;
		f16.leftWheel = Child(go, "Left").transform;
		f16.rightWheel = Child(go, "Right").transform;
		if (withFrontWheel) f16.frontWheel.localPosition = new Vector3(0, -0.8f, 3);
		f16.leftWheel.localPosition = new Vector3(-1.5f, -0.8f, 0);
		f16.rightWheel.localPosition = new Vector3(1.5f, -0.8f, 0);
		go.SetActive(true);
		return f16;
	}

	[Fact]
	public void F16RollsOnItsWheelsOverTheGround()
	{
		AI_JFly_F16Std f16 = F16(true);
		Host.Run(1f);
		// Once started the F16 is tagged Enemy and carries one WheelCollider per wheel transform.
		Assert.Equal("Enemy", f16.tag);
		WheelCollider[] wheels = f16.GetComponentsInChildren<WheelCollider>();
		Assert.Equal(3, wheels.Length);
		Rigidbody body = f16.GetComponent<Rigidbody>();
		// With gravity each wheel stays on the ground, its centre no lower than its radius over it.
		System.Action onWheels = () => Assert.All(wheels, w =>
		{
			WheelHit hit;
			Assert.True(w.GetGroundHit(out hit));
			Assert.InRange(w.transform.position.y, w.radius - 0.01f, w.radius + 0.1f);
		});
		onWheels();
		Assert.True(body.velocity.z > 1f);
		// power 5000 must drive the body forward with every wheel turning.
		Assert.All(wheels, w => Assert.True(w.rpm > 0f));
		// Each wheel's bottom sits on the ground at y 0.
		Assert.Equal(0.3f, f16.leftWheel.position.y, 1);
		// Taken with the onWheels range, these heights give radii near 0.3 for the left wheel and
		// 0.25 for the front.
		Assert.Equal(0.25f, f16.frontWheel.position.y, 1);

		Host.Press("b");
		Host.Step(0.02f);
		// b puts 500 brake torque on the left wheel, found as the one with x below -1.
		Assert.Equal(500f, wheels.First(w => w.transform.position.x < -1f).brakeTorque);
		onWheels();
		Host.Release("b");
		Host.Press("e");
		float heading = f16.transform.eulerAngles.y;
		Host.Run(0.5f);
		// Holding e turns the heading 40 to 60 degrees to the left over half a second, with every
		// wheel still on the ground.
		Assert.InRange(Mathf.DeltaAngle(heading, f16.transform.eulerAngles.y), -60f, -40f);
		onWheels();
		Host.Release("e");
		Host.Press("pause");
		Host.Step(0.02f);
		// pause makes the body kinematic.
		Assert.True(body.isKinematic);
		NoErrors();
	}

	[Fact]
	public void F16InFlightPushesItsTailDown()
	{
		AI_JFly_F16Std f16 = F16(true);
		f16.transform.position = new Vector3(0, 500, 0);
		f16.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 100);
		Host.Run(0.3f);
		// A negative Euler x means the nose has risen, which is how the tail going down shows.
		Assert.True(Mathf.DeltaAngle(0, f16.transform.eulerAngles.x) < -1f);
	}

	[Fact]
	public void F16WithoutAWheelSaysSo()
	{
		F16(false);
		Host.Step(0.02f);
		// The missing frontWheel must surface as a logged exception carrying this message.
		Assert.Contains(Host.Logs, l => l.type == LogType.Exception && l.message.Contains("wheel not connected to script!"));
	}

	static FlightArcadeControl Arcade()
	{
		GameObject go = Inactive("Arcade");
		go.AddComponent<Rigidbody>().useGravity = false;
		FlightArcadeControl arcade = go.AddComponent<FlightArcadeControl>();
		arcade.ElevTransform = Child(go, "Elev").transform;
		arcade.AilTransformLeft = Child(go, "AilL").transform;
		arcade.AilTransformRight = Child(go, "AilR").transform;
		arcade.TimTransform = Child(go, "Tim").transform;
		arcade.KeyboarControl = true;
		// Returned inactive with all four control transforms set and KeyboarControl on.
		return arcade;
	}

	[Fact]
	public void ArcadeBankTurnsTheHeadingWithinLimitRoll()
	{
		FlightArcadeControl arcade = Arcade();
		arcade.sensAler = 10f;
		arcade.LimitRoll = 20f;
		arcade.gameObject.SetActive(true);
		Host.Press("right");
		Host.Run(3f);
		// After 3 seconds of right, the bank settles at LimitRoll 20 (z near -20) and the heading
		// has turned more than 10 degrees.
		float bank = Mathf.DeltaAngle(0, arcade.transform.eulerAngles.z);
		Assert.InRange(bank, -21f, -19f);
		Assert.True(Mathf.DeltaAngle(0, arcade.transform.eulerAngles.y) > 10f);
		// GetBlobShadowY may trail the heading by at most one degree, and velocity must equal
		// forward times 100.
		Assert.InRange(Mathf.DeltaAngle(arcade.GetBlobShadowY(), arcade.transform.eulerAngles.y), 0f, 1f);
		Assert.Equal(arcade.transform.forward * 100f, arcade.GetComponent<Rigidbody>().velocity);
		Assert.NotEqual(0f, arcade.AilTransformRight.localEulerAngles.z);

		// Stoplane must hold the rotation unchanged for the next half second.
		arcade.Stoplane = true;
		Quaternion held = arcade.transform.rotation;
		Host.Run(0.5f);
		Assert.True(held == arcade.transform.rotation);
	}

	[Fact]
	public void ArcadePitchStaysWithinLimitPitch()
	{
		FlightArcadeControl arcade = Arcade();
		arcade.LimitPitch = 20f;
		arcade.gameObject.SetActive(true);
		Host.Press("down");
		Host.Run(3f);
		// down holds pitch near -20 and up near +20, LimitPitch on each side; 6 seconds leave time
		// to swing across the full 40 degrees.
		Assert.InRange(Mathf.DeltaAngle(0, arcade.transform.eulerAngles.x), -21f, -19f);
		Host.Release("down");
		Host.Press("up");
		Host.Run(6f);
		Assert.InRange(Mathf.DeltaAngle(0, arcade.transform.eulerAngles.x), 19f, 21f);
	}

	[Fact]
	public void ArcadeTurnsTheKeyboardOffOnAndroid()
	{
		// On Android the script turns KeyboarControl off, so the right key leaves the bank at 0.
		Host.SetPlatform(RuntimePlatform.Android);
		FlightArcadeControl arcade = Arcade();
		arcade.gameObject.SetActive(true);
		Host.Press("right");
		Host.Run(1f);
		Assert.False(arcade.KeyboarControl);
		Assert.Equal(0f, Mathf.DeltaAngle(0, arcade.transform.eulerAngles.z), 3);
	}
}

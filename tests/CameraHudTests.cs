/*
 * Tests the camera switchers and HUD scripts by building small scenes in code and stepping frames
 * through Host. The checks cover which cameras are active, which GUI rectangles were drawn and
 * what objects remain. Scripts go on inactive objects and are wired before activation. A key tap
 * is one press frame then one release frame. The last test registers a level builder so that a
 * reload can be counted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J24 to J29: cameras and HUD.
public class CameraHudTests : SceneTest
{
	[Fact]
	public void CCyclesTheCamerasWithExactlyOneActive()
	{
		JCamera[] cameras = new JCamera[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = new GameObject("Camera" + i);
			cameras[i] = go.AddComponent<JCamera>();
			cameras[i].myCamera = go.AddComponent<Camera>();
		}
		GameObject controlObject = Inactive("Control");
		controlObject.AddComponent<JCameraControl>().cameras = cameras;
		controlObject.SetActive(true);

		Host.Step(0.02f);
		Assert.Equal(new[] { true, false, false }, cameras.Select(c => c.isActive).ToArray());
		for (int press = 1; press <= 3; press++)
		{
			Host.Press("c");
			Host.Step(0.02f);
			Host.Release("c");
			Host.Step(0.02f);
			Assert.Equal(1, cameras.Count(c => c.isActive));
			// Each tap moves one camera on and wraps: press 1 gives camera 1, press 2 gives camera
			// 2, press 3 gives camera 0.
			Assert.True(cameras[press % 3].isActive);
		}
	}
}

public class HudTests : SceneTest
{
	[Fact]
	public void GhostVectorDrawsWhereTheNosePointsSmoothed()
	{
		MainCamera();
		GameObject ghostObject = Inactive("Ghost");
		GhostVector ghost = ghostObject.AddComponent<GhostVector>();
		ghost.GhostVectorTexture = new Texture();
		ghost.Size = new Vector2(0.1f, 0.1f);
		ghostObject.SetActive(true);
		Host.Step(0.02f);
		// With no object tagged Player yet, the vector is still drawn once, but with zero width.
		Assert.Equal(0f, Host.GuiRecords.Single().rect.width);

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		Host.Step(0.02f);
		Host.Step(0.02f);
		// Two frames pass after the Player appears before the rectangle is read; with the Player
		// facing forward it must sit at these fixed screen values to one decimal.
		Rect rect = Host.GuiRecords.Single().rect;
		Assert.Equal(512f - 51.2f, rect.x, 1);
		Assert.Equal(384f - 76.8f, rect.y, 1);

		player.transform.rotation = Quaternion.Euler(0, 10, 0);
		Host.Step(0.02f);
		float moved = Host.GuiRecords.Single().rect.x - rect.x;
		Host.Run(2f);
		float target = Host.GuiRecords.Single().rect.x - rect.x;
		// A 10 degree yaw moves the drawing right. The first frame covers less than a quarter of
		// the offset reached after two seconds, which shows the smoothing.
		Assert.True(moved > 0f && moved < target / 4f);
		Assert.True(target > 50f);
	}

	[Fact]
	public void HealthbarsAreDrawnAboveTheTargetAndNotBehindTheCamera()
	{
		MainCamera();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(0, -1, 10);
		GameObject bars = Inactive("Bars");
		HealthbarEmpty empty = bars.AddComponent<HealthbarEmpty>();
		empty.target = target.transform;
		empty.HealthBarEmpty = new Texture2D(1, 1);
		HealthbarFull full = bars.AddComponent<HealthbarFull>();
		full.target = target.transform;
		full.HealthBarFull = new Texture2D(1, 1);
		bars.SetActive(true);
		Host.Step(0.02f);
		Assert.Equal("100%", bars.GetComponent<GUIText>().text);
		Assert.Equal(2, Host.GuiRecords.Count);
		// Both bars draw in one GUI pass: the first record, at depth 1, is the 50-wide bar; the
		// second is at depth 0.
		Assert.Equal(new Rect(492, 354, 50, 3), Host.GuiRecords[0].rect);
		Assert.Equal(1, Host.GuiRecords[0].depth);
		Assert.Equal(0, Host.GuiRecords[1].depth);

		full.setHealthBar(250f);
		Host.Step(0.02f);
		Assert.Equal("250%", bars.GetComponent<GUIText>().text);
		// The label shows 250% while the full bar is 25 wide, half of the first bar's 50, so the
		// width is not that percentage of 50.
		Assert.Equal(25f, Host.GuiRecords[1].rect.width);

		target.transform.position = new Vector3(0, 0, -10);
		Host.Step(0.02f);
		// A target behind the camera leaves no GUI records at all, not even the empty bar.
		Assert.Empty(Host.GuiRecords);
	}

	[Fact]
	public void SkinApplierAppliesTheSkinEachGuiCall()
	{
		GUISkin skin = new GUISkin();
		GameObject go = Inactive("Skin");
		go.AddComponent<SkinApplier>().RDKSkin = skin;
		go.SetActive(true);
		Host.Step(0.02f);
		Assert.Same(skin, GUI.skin);
		GUI.skin = new GUISkin();
		Host.Step(0.02f);
		// A skin set elsewhere between frames is replaced again on the next GUI pass.
		Assert.Same(skin, GUI.skin);
	}

	[Fact]
	public void EnableDisableShowsTheFirstObjectAndTheJetGuiAndHidesThemAll()
	{
		GameObject[] objects = { Inactive("A"), Inactive("B"), Inactive("C") };
		GameObject jetGui = Inactive("JetGui");
		GameObject go = Inactive("Switch");
		EnableDisable script = go.AddComponent<EnableDisable>();
		script.Gobjects = objects;
		script.JetGui = jetGui;
		go.SetActive(true);
		// No frame is stepped: activating the object alone has shown only the first object and the
		// jet GUI.
		Assert.Equal(new[] { true, false, false }, objects.Select(o => o.activeSelf).ToArray());
		Assert.True(jetGui.activeSelf);

		objects[1].SetActive(true);
		script.enabled = false;
		// Disabling the script hides every object at once, including one turned on by hand.
		Assert.All(objects, o => Assert.False(o.activeSelf));
	}
}

public class DemoControlsTests : SceneTest
{
	/// <summary>
	/// Counts level builds; it is static and outlives a test, so the test zeroes it before
	/// registering the builder.
	/// </summary>
	static int s_Built;

	static void Level()
	{
		s_Built++;
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		GameObject wayPoints = new GameObject("WayPoints");
		wayPoints.tag = "WayPoints";
		GameObject ship = Host.Prefab("Ship");
		ship.AddComponent<Rigidbody>().useGravity = false;
		ship.AddComponent<EnemyShip>();
		GameObject mother = Inactive("MotherShip");
		mother.AddComponent<SphereCollider>();
		MotherShip carrier = mother.AddComponent<MotherShip>();
		carrier.ShipPrefab = ship;
		carrier.SpawnPosition = mother.transform;
		// No ships at start, so every EnemyShip found later comes from the L taps.
		carrier.ShipsToSpawn = 0;
		mother.SetActive(true);
		GameObject model = new GameObject("Model"), city = new GameObject("City");
		JCamera[] cameras = new JCamera[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = new GameObject("Camera" + i);
			cameras[i] = go.AddComponent<JCamera>();
			cameras[i].myCamera = go.AddComponent<Camera>();
		}
		GameObject demoObject = Inactive("Demo");
		DemoControls demo = demoObject.AddComponent<DemoControls>();
		demo._MotherShip = mother;
		demo._MotherShipModel = model;
		demo._CityModel = city;
		demo.Cameras = cameras;
		demoObject.SetActive(true);
	}

	static void Tap(KeyCode key)
	{
		Host.Press(key);
		Host.Step(0.02f);
		Host.Release(key);
		Host.Step(0.02f);
	}

	static GameObject Find(string name)
	{
		return (Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]).FirstOrDefault(g => g.name == name);
	}

	[Fact]
	public void DemoKeysChooseCamerasToggleModelsAddShipsAndReload()
	{
		s_Built = 0;
		Host.RegisterLevel(0, Level);
		Level();
		Host.Step(0.02f);
		MotherShip mother = Object.FindObjectOfType(typeof(MotherShip)) as MotherShip;

		Tap(KeyCode.Alpha3);
		JCamera[] cameras = Object.FindObjectOfType(typeof(DemoControls)) is DemoControls d ? d.Cameras : null;
		Assert.Equal(new[] { false, false, true }, cameras.Select(c => c.isActive).ToArray());
		Tap(KeyCode.Alpha1);
		Assert.Equal(new[] { true, false, false }, cameras.Select(c => c.isActive).ToArray());

		// Model is fetched while active. Find goes through FindObjectsOfType, which in the scene
		// stub lists only objects active in the hierarchy, so Model could not be found once M
		// hides it.
		GameObject model = Find("Model");
		Tap(KeyCode.M);
		Assert.False(model.activeSelf);
		Tap(KeyCode.M);
		Assert.True(model.activeSelf);
		Tap(KeyCode.X);
		Assert.Null(Find("City"));

		Tap(KeyCode.L);
		Tap(KeyCode.L);
		Assert.Equal(2, mother.Ships.Count);
		Assert.Equal(2, (Object.FindObjectsOfType(typeof(EnemyShip)) as EnemyShip[]).Length);

		Tap(KeyCode.N);
		// N reloads level 0, so the registered builder ran a second time. The old MotherShip is
		// gone, the new one starts with no ships, and City is back.
		Assert.Equal(2, s_Built);
		Assert.True(mother == null);
		Assert.Empty(Object.FindObjectsOfType(typeof(EnemyShip)));
		Assert.Single(Object.FindObjectsOfType(typeof(MotherShip)));
		Assert.NotNull(Find("City"));
		NoErrors();
	}
}

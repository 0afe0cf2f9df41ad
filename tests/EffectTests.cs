/*
 * Drives small effect and helper components through the shared Host, building objects in code,
 * advancing the scene with Step or Run and then checking transforms, materials, gizmos, audio and
 * decal children. Objects made with Inactive are filled in first and only then activated, so their
 * startup code sees the fields the test has set. Prefabs from Host.Prefab are cloned to check that
 * each clone keeps its own state while the prefab's own renderer stays untouched. Noise is the one
 * case that draws on Random, which is seeded with Random.InitState(5) before the curves are made.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J30 to J41: effects and helpers.
public class EffectTests : SceneTest
{
	[Fact]
	public void DeleteRemovesTheObjectAfterRemoveTime()
	{
		GameObject go = Inactive("Temp");
		// RemoveTime 1 is set while the object is inactive; after 0.9 seconds it must still exist,
		// and after 0.2 more (1.1 in total) it must be gone, which brackets the removal around the
		// one second mark.
		go.AddComponent<Delete>().RemoveTime = 1f;
		go.SetActive(true);
		Host.Run(0.9f);
		// Unity's overloaded == reports a destroyed object as null, which a plain reference check
		// such as Assert.Null would not see.
		Assert.False(go == null);
		Host.Run(0.2f);
		Assert.True(go == null);
	}

	[Fact]
	public void UnParentAtStartLeavesTheParentWhereItIs()
	{
		GameObject parent = new GameObject("Parent");
		parent.transform.position = new Vector3(10, 0, 0);
		GameObject child = Child(parent, "Child");
		child.transform.localPosition = new Vector3(0, 5, 0);
		parent.transform.localScale = Vector3.one * 2f;
		child.AddComponent<UnParentAtStart>();
		// With the parent at x 10 and scale 2, the child's local (0,5,0) sits at world (10, 10,
		// 0); after one step the child must have no parent, keep that world position and carry the
		// parent's scale of 2 as its own localScale.
		Host.Step(0.02f);
		Assert.Null(child.transform.parent);
		Assert.Equal(new Vector3(10, 10, 0), child.transform.position);
		Assert.Equal(Vector3.one * 2f, child.transform.localScale);
	}

	[Fact]
	public void NoiseIsSmoothWithinOneAndEachInstanceHasItsOwnCurve()
	{
		Random.InitState(5);
		// a and b are made back to back with the same argument, so a summed difference above 1
		// over 200 steps shows each instance follows its own curve rather than a shared one.
		Noise a = new Noise(1f), b = new Noise(1f);
		float previous = a.Update(), differences = 0f;
		for (int i = 0; i < 200; i++)
		{
			Host.Step(0.02f);
			float value = a.Update();
			Assert.InRange(value, -1f, 1f);
			// Each 0.02 second step may move the value by less than 0.2, the smoothness the test
			// name asks for.
			Assert.True(Mathf.Abs(value - previous) < 0.2f);
			differences += Mathf.Abs(value - b.Update());
			previous = value;
		}
		Assert.True(differences > 1f);
	}
}

public class EffectComponentTests : SceneTest
{
	[Fact]
	public void FadeOutLowersTheAlphaAfterStartTimeOnEachCloneOnItsOwn()
	{
		GameObject prefab = Host.Prefab("Fade");
		prefab.AddComponent<MeshRenderer>().materials = new[] { new Material() };
		prefab.AddComponent<FadeOut>().InitialColour = new Color(0.2f, 0.4f, 0.6f);
		// The first clone is made one second before the second, so after 4.5 seconds it has faded
		// to about half alpha while the second, at 3.5 seconds, is still fully opaque; one more
		// second brings the second to half as well.
		Renderer first = ((GameObject)Object.Instantiate(prefab)).GetComponent<Renderer>();
		Host.Run(1f);
		Renderer second = ((GameObject)Object.Instantiate(prefab)).GetComponent<Renderer>();
		Host.Run(3.5f);
		// Only alpha may change: red, green and blue must stay those of InitialColour.
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, first.material.color.a), first.material.color);
		Assert.InRange(first.material.color.a, 0.45f, 0.55f);
		Assert.Equal(1f, second.material.color.a);
		Host.Run(1f);
		Assert.InRange(second.material.color.a, 0.45f, 0.55f);
		// The prefab's material keeps alpha 1, so each clone fades its own material.
		Assert.Equal(1f, prefab.GetComponent<Renderer>().material.color.a);
	}

	[Fact]
	public void ShaderFaderAndUVScrollerDriveTheirMaterials()
	{
		GameObject go = new GameObject("Effect");
		Renderer renderer = go.AddComponent<MeshRenderer>();
		renderer.materials = new[] { new Material(), new Material() };
		go.AddComponent<SM_TransRimShaderFader>();
		SM_UVScroller scroller = go.AddComponent<SM_UVScroller>();
		// Slot 1 goes to the scroller, leaving the first material, the one renderer.material
		// returns, to the fader.
		scroller.targetMaterialSlot = 1;
		scroller.speedX = 1f;
		Host.Run(0.2f);
		// _AllPower reads 0.8 after 0.2 seconds and 0 once 1/3 second has passed in total.
		Assert.Equal(0.8f, renderer.material.GetFloat("_AllPower"), 3);
		Host.Step(1f / 3f - 0.2f);
		Assert.Equal(0f, renderer.material.GetFloat("_AllPower"), 3);
		Vector2 offset = renderer.materials[1].GetTextureOffset("_MainTex");
		// With speedX 1 the x offset after 1/3 second is 1 × 1/3; y reaches 1/6 under the
		// scroller's default settings.
		Assert.Equal(1f / 3f, offset.x, 3);
		Assert.Equal(1f / 6f, offset.y, 3);
	}

	[Fact]
	public void RadarTurnsAndSphereMovesAtTheirSpeeds()
	{
		RotacionRadar radar = new GameObject("Radar").AddComponent<RotacionRadar>();
		spherespeed sphere = new GameObject("Sphere").AddComponent<spherespeed>();
		sphere.transform.rotation = Quaternion.Euler(0, 90, 0);
		// Over 2 seconds the radar yaws 10 degrees, 5 per second, and the sphere, yawed 90 degrees
		// so that its forward is +x, travels 20 along x, 10 per second.
		Host.Run(2f);
		Assert.Equal(10f, radar.transform.eulerAngles.y, 2);
		Assert.Equal(20f, sphere.transform.position.x, 2);
	}

	[Fact]
	public void ExplosionEffectPlaysItsClipWhenItSpawns()
	{
		AudioClip clip = new AudioClip();
		GameObject prefab = Host.Prefab("Explosion");
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<ExplosionEffect>().SoundEffect = clip;
		GameObject explosion = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		Host.Step(0.02f);
		Assert.Equal(new[] { clip }, explosion.GetComponent<AudioSource>().Played);
		Assert.Empty(prefab.GetComponent<AudioSource>().Played);
	}

	[Fact]
	public void FloatWithRayCastKeepsAbove100AndTheGround()
	{
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		ground.transform.position = new Vector3(0, 59.5f, 0);
		GameObject go = new GameObject("Floater");
		go.AddComponent<FloatWithRayCast>();
		Host.Step(0.02f);
		// The box top is at 59.5 + 0.5 = 60, so 161 is 101 above it; holding that height through
		// the next half second shows it is kept, not set once.
		Assert.Equal(161f, go.transform.position.y, 3);
		Host.Run(0.5f);
		Assert.Equal(161f, go.transform.position.y, 3);
		go.transform.position = new Vector3(200, 20, 0);
		Host.Step(0.02f);
		// At x 200 the box, spanning -50 to 50, is out of reach, and the floater settles at 101.
		Assert.Equal(101f, go.transform.position.y, 3);
	}

	[Fact]
	public void TerrainDistanceSetupSetsTheActiveTerrain()
	{
		Terrain terrain = new GameObject("Terrain").AddComponent<Terrain>();
		new GameObject("Setup").AddComponent<TerrainDistanceSetup>();
		Host.Step(0.02f);
		// The Setup object is given no reference; the values must reach the terrain created first.
		Assert.Equal(11000f, terrain.basemapDistance);
		Assert.Equal(5000f, terrain.detailObjectDistance);
		Assert.Equal(5000f, terrain.treeBillboardDistance);
	}

	class Clicked : MonoBehaviour
	{
		public int Clicks;
		void OnMouseDown() { Clicks++; }
	}

	[Fact]
	public void TouchThatBeginsOverAColliderSendsItOnMouseDown()
	{
		MainCamera();
		new GameObject("Touch").AddComponent<TouchToMouse>();
		GameObject button = new GameObject("Button");
		button.transform.position = new Vector3(0, 0, 10);
		button.AddComponent<SphereCollider>();
		Clicked clicked = button.AddComponent<Clicked>();
		// A Began touch over the sphere at z 10 must send exactly one OnMouseDown.
		Host.SetTouches(new Touch { position = new Vector2(512, 384), phase = TouchPhase.Began });
		Host.Step(0.02f);
		Assert.Equal(1, clicked.Clicks);
		Host.SetTouches(new Touch { position = new Vector2(512, 384), phase = TouchPhase.Moved });
		Host.Step(0.02f);
		// A Moved touch on the same spot and a Began touch at (10,10), off the sphere, send
		// nothing, so the count stays 1.
		Host.SetTouches(new Touch { position = new Vector2(10, 10), phase = TouchPhase.Began });
		Host.Step(0.02f);
		Assert.Equal(1, clicked.Clicks);
	}

	[Fact]
	public void DrawSphereEditorDrawsAYellowGizmoOfRadiusRad()
	{
		GameObject go = new GameObject("Range");
		go.transform.position = new Vector3(1, 2, 3);
		go.AddComponent<DrawSphere_Editor>().Rad = 7f;
		Host.DrawGizmos();
		// Single fails unless DrawGizmos records exactly one sphere: at the object's position,
		// with radius Rad and yellow colour.
		Gizmos.Record sphere = Host.GizmoRecords.Single();
		Assert.Equal(new Vector3(1, 2, 3), sphere.center);
		Assert.Equal(7f, sphere.radius);
		Assert.Equal(Color.yellow, sphere.color);
	}
}

public class DecalTests : SceneTest
{
	[Fact]
	public void DecalsAttachTheirOwnRenderersOnAChildWhenTheyStart()
	{
		DS_Decals decals = new GameObject("Decals").AddComponent<DS_Decals>();
		DS_SkinnedDecals skinned = new GameObject("Skinned").AddComponent<DS_SkinnedDecals>();
		Host.Step(0.02f);
		// After one step each decal component has a renderer of its own matching type, placed on a
		// child of itself.
		Assert.IsType<DS_DecalsMeshRenderer>(decals.MeshRendererComponent);
		Assert.Same(decals.transform, decals.MeshRendererComponent.transform.parent);
		Assert.IsType<DS_SkinnedDecalsMeshRenderer>(skinned.MeshRendererComponent);
		Assert.Same(skinned.transform, skinned.MeshRendererComponent.transform.parent);
		// A second step must leave the child count at 1, so the renderer child is not added again.
		Host.Step(0.02f);
		Assert.Equal(1, decals.transform.childCount);
		// The projector must derive from DecalProjectorComponent in the Edelweiss.DecalSystem
		// namespace.
		Assert.True(new GameObject("Projector").AddComponent<DS_DecalProjector>() is Edelweiss.DecalSystem.DecalProjectorComponent);
	}
}

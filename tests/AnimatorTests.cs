/*
 * Drives each control-surface script through Host key presses and frame runs, and checks how far
 * its surfaces turn from identity. Each test adds the script to an inactive plane and points its
 * surface fields at children of that plane. Only then does it activate the plane, so the fields
 * are set before activation.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// J5: the control-surface animators.
public class AnimatorTests : SceneTest
{
	[Theory]
	[InlineData(typeof(AircraftControls))]
	[InlineData(typeof(movimiento_superficies))]
	[InlineData(typeof(movimiento_superficies2timonesV1))]
	[InlineData(typeof(movimiento_superficiesV3))]
	[InlineData(typeof(movimiento_superficiesV4))]
	public void HeldKeyTurnsItsSurfaceUpToGradosMaxAndReleaseEasesItBack(Type animator)
	{
		GameObject plane = Inactive("Plane");
		Component script = plane.AddComponent(animator);
		// Every public GameObject field of the animator gets a child named after it, so an
		// animator with an extra surface field is wired without changing the test.
		FieldInfo[] surfaces = animator.GetFields().Where(f => f.FieldType == typeof(GameObject)).ToArray();
		foreach (FieldInfo f in surfaces) f.SetValue(script, Child(plane, f.Name));
		plane.SetActive(true);

		foreach (string key in new[] { "q", "e", "left", "right", "up", "down" })
		{
			Host.Press(key);
			Host.Run(0.6f);
			float[] angles = surfaces.Select(f => AngleFromIdentity(((GameObject)f.GetValue(script)).transform)).ToArray();
			Assert.True(angles.Any(a => a > 0.5f), key + " turned nothing");
			// A key passes only if some surface moved more than half a degree and each moved
			// surface sits at 20 degrees to two places, so a surface stopping short fails.
			Assert.All(angles.Where(a => a > 0.5f), a => Assert.Equal(20f, a, 2));

			Host.Release(key);
			Host.Run(2f);
			foreach (FieldInfo f in surfaces) Assert.Equal(0f, AngleFromIdentity(((GameObject)f.GetValue(script)).transform), 2);

			// Held for an odd number of frames, then tapped again while the surface returns.
			Host.Press(key);
			Host.Run(0.06f);
			Host.Release(key);
			// One frame released, then one frame pressed, catches the surface partway back; it
			// must still settle at zero.
			Host.Step(0.02f);
			Host.Press(key);
			Host.Step(0.02f);
			Host.Release(key);
			Host.Run(2f);
			foreach (FieldInfo f in surfaces) Assert.Equal(0f, AngleFromIdentity(((GameObject)f.GetValue(script)).transform), 2);
		}
		NoErrors();
	}

	[Fact]
	public void HoldingBothKeysOfAPairMovesNeither()
	{
		GameObject plane = Inactive("Plane");
		movimiento_superficiesV4 script = plane.AddComponent<movimiento_superficiesV4>();
		script.Timon = Child(plane, "Timon");
		script.Elevadores = Child(plane, "Elevadores");
		script.FlapLeft = Child(plane, "FlapLeft");
		script.FlapRight = Child(plane, "FlapRight");
		plane.SetActive(true);

		Host.Press("q");
		Host.Press("e");
		Host.Run(0.2f);
		// With q and e both held, the two counters must sum to zero and the rudder must stay put.
		Assert.Equal(0, script.izquierda + script.derecha);
		Assert.Equal(0f, AngleFromIdentity(script.Timon.transform), 3);
	}

	[Fact]
	public void SurfacesFollowTheAxesAndEaseTheRudders()
	{
		GameObject plane = Inactive("Plane");
		Surfaces surfaces = plane.AddComponent<Surfaces>();
		surfaces.ElevTransformLeft = Child(plane, "ElevL").transform;
		surfaces.AilTransformRight = Child(plane, "AilR").transform;
		surfaces.TimTransformLeft = Child(plane, "TimL").transform;
		plane.SetActive(true);

		Host.Press("up");
		Host.Press("right");
		Host.Press("e");
		Host.Step(0.02f);
		// Full Vertical gives the elevator 26.5 degrees and full Horizontal the aileron 1.5.
		Assert.Equal(26.5f, AngleFromIdentity(surfaces.ElevTransformLeft), 2);
		Assert.Equal(1.5f, AngleFromIdentity(surfaces.AilTransformRight), 2);
		float first = AngleFromIdentity(surfaces.TimTransformLeft);
		// The rudder eases in: one 0.02 s frame leaves it between 0.01 and 5 degrees, and only the
		// three-second run brings it to 10.
		Assert.InRange(first, 0.01f, 5f);
		Host.Run(3f);
		Assert.Equal(10f, AngleFromIdentity(surfaces.TimTransformLeft), 1);

		Host.Release("up");
		Host.Release("right");
		Host.Release("e");
		Host.Step(0.02f);
		Assert.Equal(0f, AngleFromIdentity(surfaces.ElevTransformLeft), 3);
		// One frame after release the elevator is already at zero while the rudder is still
		// between 5 and 10 degrees, so the rudder also eases on the way back.
		Assert.InRange(AngleFromIdentity(surfaces.TimTransformLeft), 5f, 10f);
		Host.Run(3f);
		Assert.Equal(0f, AngleFromIdentity(surfaces.TimTransformLeft), 1);
	}
}

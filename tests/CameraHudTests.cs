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
			Assert.True(cameras[press % 3].isActive);
		}
	}
}

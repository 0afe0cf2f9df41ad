using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene. Objects are built inactive, given their fields, then
/// activated, as a loaded scene wakes its objects.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
	}

	protected static GameObject Inactive(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	protected static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	protected static void NoErrors()
	{
		Assert.DoesNotContain(Host.Logs, l => l.type == LogType.Error || l.type == LogType.Exception);
	}

	protected static float AngleFromIdentity(Transform t)
	{
		Quaternion q = t.localRotation;
		float s = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z);
		return 2f * Mathf.Rad2Deg * (float)System.Math.Atan2(s, Mathf.Abs(q.w));
	}
}

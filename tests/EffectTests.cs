using UnityEngine;
using Xunit;

// J30 to J41: effects and helpers.
public class EffectTests : SceneTest
{
	[Fact]
	public void DeleteRemovesTheObjectAfterRemoveTime()
	{
		GameObject go = Inactive("Temp");
		go.AddComponent<Delete>().RemoveTime = 1f;
		go.SetActive(true);
		Host.Run(0.9f);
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
		child.AddComponent<UnParentAtStart>();
		Host.Step(0.02f);
		Assert.Null(child.transform.parent);
		Assert.Equal(new Vector3(10, 5, 0), child.transform.position);
	}

	[Fact]
	public void NoiseIsSmoothWithinOneAndEachInstanceHasItsOwnCurve()
	{
		Random.InitState(5);
		Noise a = new Noise(1f), b = new Noise(1f);
		float previous = a.Update(), differences = 0f;
		for (int i = 0; i < 200; i++)
		{
			Host.Step(0.02f);
			float value = a.Update();
			Assert.InRange(value, -1f, 1f);
			Assert.True(Mathf.Abs(value - previous) < 0.2f);
			differences += Mathf.Abs(value - b.Update());
			previous = value;
		}
		Assert.True(differences > 1f);
	}
}

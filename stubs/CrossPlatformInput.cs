// Stand-in for Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput): with
// no virtual controls on screen, its axes are the engine's input axes.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) { return Input.GetAxis(name); }
	}
}

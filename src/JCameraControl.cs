using UnityEngine;

/// <summary>
/// Cycles the listed cameras with the C key, keeping exactly one active.
/// </summary>
public class JCameraControl : MonoBehaviour {
		public JCamera[] cameras;
		int pos;
		// Use this for initialization
		void Start () {
				foreach(JCamera cam in cameras) {
						// All cameras are switched off first, so only index 0 starts active.
						if(cam) cam.Deactivate();
				}
				if(cameras.Length > 0 && cameras[0]) cameras[0].Activate();
		}
	
		// Update is called once per frame
		void Update () {
				// Entries must all be assigned here; unlike Start, there is no null check.
				if(Input.GetKeyDown("c") && cameras.Length > 1) {
						cameras[pos].Deactivate();
						pos = (pos+1) % cameras.Length;
						cameras[pos].Activate();
				}
		}
}

/*
 * Switches the referenced camera's object on or off; isActive instead reads the Camera on this
 * object.
 */
using UnityEngine;

public class JCamera : MonoBehaviour {

		public Camera myCamera ;
		
		public void Activate() {
				myCamera.gameObject.active = true;
		}


		
		public void Deactivate() {
		myCamera.gameObject.active = false;
		}

		public bool isActive {
				get {
						return GetComponent<Camera>().gameObject.active;
				}
		}

}

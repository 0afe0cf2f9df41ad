/*
 * Makes the assigned GUISkin the active skin on every GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class SkinApplier : MonoBehaviour {
public GUISkin RDKSkin;
public virtual void  OnGUI (){
				GUI.skin = RDKSkin;
		}
}

/*
 * Each GUI pass shows the FlyScript's speed and altitude in two boxes to the left and right of
 * screen centre.
 */
using UnityEngine;

public class JetGUI : MonoBehaviour {
	public GUISkin skin;
	public FlyScript _FlyScript;
	void OnGUI(){
		GUI.skin = skin;
		GUI.contentColor = Color.white;
		
		GUI.Box(new Rect((Screen.width/2)-198, (Screen.height/2)-35,80,20), "Km/h "+_FlyScript.SpeedOnGUI.ToString("#."));
		
		GUI.Box(new Rect((Screen.width/2)+135, (Screen.height/2)-35,80,20), "Alt. "+_FlyScript.positiony.ToString("#."));
	}
}

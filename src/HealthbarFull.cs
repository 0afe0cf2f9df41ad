/*
 * Draws a full-health bar above a target's screen position and shows its percentage in an attached
 * GUIText, and setHealthBar sets both. Drawing is skipped without a main camera or when the target
 * is behind it.
 */
using UnityEngine;

public partial class HealthbarFull : MonoBehaviour 
{
	public Texture2D HealthBarFull;
	Vector3 offset = Vector3.up;
	public Transform target;
	public float clampBorderSize = 0.05f;
	public bool useMainCamera = true;
	public bool clampToScreen = false;
	public Camera cameraToUse;
	public Camera cam;
	public Vector3 thisTransform;
	public Transform camTransform;
	
	public float HealthBarFullWidth = 500;
	
	void Start()
	{
		GetComponent<GUIText>().text = "100%";
		GUI.depth = 0;
	}
	void OnGUI () {
		gDepth();
	}
	
	void gDepth () {
		GUI.depth = 0;
		// hide healthbar if it's behind the camera (useful when the healthbar is attached to a player's body)
		if(!Camera.main)
			return;
		Vector3 pos = Camera.main.WorldToScreenPoint(target.position+offset);
		
		
		pos.y = Screen.height - pos.y;
		
		if(pos.z < 0) return;
		// The width is HealthBarFullWidth/10, so the default 500 gives 50 pixels and
		// setHealthBar(100) gives 10.
		Rect drawRectFull = new Rect(pos.x-20, pos.y-30, HealthBarFullWidth/10, 3);
		GUI.DrawTexture(drawRectFull, HealthBarFull, ScaleMode.ScaleAndCrop, false, 0);
	}
	public void setHealthBar(float val){
		HealthBarFullWidth = val;
		GetComponent<GUIText>().text = val.ToString() + "%";
	}
}

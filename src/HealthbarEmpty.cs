using UnityEngine;

public partial class HealthbarEmpty : MonoBehaviour 
{
	public Texture2D HealthBarEmpty;
	Vector3 offset = Vector3.up;
	public Transform target;
	public float clampBorderSize = 0.05f;
	public bool useMainCamera = true;
	public bool clampToScreen = false;
	public Camera cameraToUse;
	public Camera cam;
	public Vector3 thisTransform;
	public Transform camTransform;
	
	void Start()
	{
		// Empty
	}
	
	void gDepth () {
		GUI.depth = 1;
		// hide healthbar if it's behind the camera (useful when the healthbar is attached to a player's body)
		if(!Camera.main)
			return;
		// The bar floats one unit above the target in world space.
		Vector3 pos = Camera.main.WorldToScreenPoint(target.position+offset);
		
		
		pos.y = Screen.height - pos.y;
		
		// A negative z means the point is behind the camera; drawing it would mirror the bar onto
		// the screen.
		if(pos.z < 0) return;
		// Fixed 50 by 3 pixel background, drawn under the full bar, which uses the same -20, -30
		// offset.
		Rect drawRect = new Rect(pos.x-20, pos.y-30, 50, 3);
		GUI.DrawTexture(drawRect, HealthBarEmpty, ScaleMode.ScaleAndCrop, false, 0);
	}
	void OnGUI () {
		gDepth ();
	}
}

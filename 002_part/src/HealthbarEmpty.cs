using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class HealthbarEmpty : MonoBehaviour {

public Texture2D HealthBarEmpty;
public Transform target;
public Vector3 offset = Vector3.up;
public bool clampToScreen = false;
public float clampBorderSize = 0.05f;
public bool useMainCamera = true;
public Camera cameraToUse;
public Camera cam;
public Vector3 thisTransform;
public Transform camTransform;
// Use this for initialization
public virtual void  Start (){
	
}

public virtual void  gDepth (){
	
		GUI.depth = 1;
		if (!Camera.main)
			return;
 
		Vector3 pos = Camera.main.WorldToScreenPoint(target.position+offset);
			  // Screen space has y up and GUI space y down, so flip it.
			  pos.y = Screen.height - pos.y;
	 	
		// Negative z means the point is behind the camera; draw nothing.
		if (pos.z >= 0)
		{ 
			Rect box = new Rect(pos.x - 20, pos.y - 30, 50, 3);
			GUI.DrawTexture (box,HealthBarEmpty,ScaleMode.ScaleAndCrop,false,0);
		}

}

public virtual void  OnGUI (){
		gDepth ();
}
}

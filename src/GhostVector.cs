/*
 * Draws a marker texture where a point Distance units ahead of the aircraft's nose lands on
 * screen, easing toward that spot each frame. Update finds the Player-tagged aircraft if none is
 * set and seeds the eased position once through Init. It then moves the draw rectangle that OnGUI
 * paints.
 */
using UnityEngine;

public class GhostVector : MonoBehaviour {
	public float Smooth = 5;
	public Texture GhostVectorTexture;
	public Transform Aircraft;
	public float Distance = 1000;
	private Vector3 HorizontalDir;
	private Vector3 HorizontalPoint;
	private Vector3 SmoothPosition;
	
	public Vector2 Size;
	
	Rect rVelocityVector;

	bool Initialized;
	
	void Init (){
		rVelocityVector = new Rect (Screen.width*0.5f,Screen.height*0.3f,Screen.width*Size.x,Screen.height*Size.y);
		HorizontalDir = Aircraft.forward;
		HorizontalDir.Normalize();
		HorizontalPoint = Aircraft.position + HorizontalDir*Distance;
		Vector3 pos = Camera.main.WorldToScreenPoint (HorizontalPoint);
		// Screen y grows upward but GUI y grows downward, so y is flipped here and again in
		// Update.
		pos.y = Screen.height - pos.y;
		SmoothPosition = pos;
		Initialized = true;
	}
	
	void Update () {
		if (Aircraft == null)
		{
			GameObject go = GameObject.FindGameObjectWithTag ("Player");
			if (go != null)
			{
				Aircraft = go.transform;
				Init();
			}
			return;
		}
		// An Aircraft set before play is seeded on the first frame.
		if (!Initialized) Init();
		HorizontalDir = Aircraft.forward;
		HorizontalDir.Normalize();
		HorizontalPoint = Aircraft.position + HorizontalDir*Distance;
		Vector3 pos = Camera.main.WorldToScreenPoint (HorizontalPoint);
		
		
		
		pos.y = Screen.height - pos.y;
		SmoothPosition = Vector3.Slerp (SmoothPosition, pos, Time.deltaTime*Smooth);
		
		// The marker is centred on the point horizontally and rests its bottom edge on it.
		rVelocityVector.x = SmoothPosition.x - rVelocityVector.width*0.5f;
		rVelocityVector.y = SmoothPosition.y - rVelocityVector.height;
	}
	void OnGUI () {
		GUI.DrawTexture(rVelocityVector, GhostVectorTexture, ScaleMode.ScaleToFit);
	}
}

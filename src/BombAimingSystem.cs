/*
 * Aims a bomb drop for the object tagged Player, which is looked up again each frame until it is
 * found. Each frame a ray is cast from Mira2 plus RayOffset, along this object's forward tilted by
 * Angle about its right axis. A hit moves Sphere there, stores the point as bombTarget and shows
 * the distance. A miss clears bombTarget to zero and shows Arrow instead.
 */
using UnityEngine;

public class BombAimingSystem : MonoBehaviour {
		
		private Transform target;
		public LayerMask layerMask;

		
		public float MaxRayDistance = 2000f;
		public Vector3 RayOffset = Vector3.zero;
		public Color startColor;
		public float Angle = 30.0f;
		
		private float distanceToGround;
		public Transform info;
		public Transform Arrow;
		public Transform Mira2;
		public Vector3 bombTarget;
		public GameObject Sphere;
		public float HeightFromGround = 1f;
		
		private Vector3 horizontDir;
		private Vector3 horizontPoint;
		float speed = 0.1f;

		void Start(){
				GameObject go = GameObject.FindGameObjectWithTag ("Player");
				if (go != null) {
						target = go.transform;
				}
		}

		void Update () {
				if (target) {
	
						horizontDir = target.forward;
			
						// One unit ahead of the player; used only as the line's end when the ray
						// misses.
						horizontPoint = target.position +  horizontDir.normalized;
			
						rayCast ();
						ArrowPosition ();
			
				} else {
						GameObject go = GameObject.FindGameObjectWithTag ("Player");
						if (go != null) {
								target = go.transform;
						}
				}
				
		}
		
		void rayCast(){
				Vector3 offset = Vector3.zero;
				Vector3 startPos = Mira2.position ;
				Vector3 direction = target.TransformDirection (Vector3.forward);
				RaycastHit hit;
				LineRenderer  line = GetComponent<LineRenderer>();

				// A positive Angle tips the forward direction downward, 30 degrees by default.
				Vector3 targetDir = Quaternion.AngleAxis(Angle, transform.right) * transform.forward;

				line.SetPosition(0,startPos);
				Vector3 aimPoint = direction * 100f + new Vector3(0,-45,0);
	

				offset = startPos + RayOffset;

				if (Physics.Raycast (offset,targetDir, out hit, MaxRayDistance,layerMask)) {

						Debug.DrawLine (offset, hit.point, Color.red);
						line.SetPosition(1,hit.point);
						distanceToGround =  hit.distance;
						Sphere.active = true;

						Vector3 sp =  hit.point + new Vector3(0,HeightFromGround,0);
						Sphere.transform.position = sp;
						bombTarget = sp;
	
						// Viewport coordinates (0..1) place the GUIText over the hit point on
						// screen.
						info.position =  Camera.main.WorldToViewportPoint(sp);
						info.GetComponent<GUIText>().text = distanceToGround.ToString();
						Arrow.GetComponent<GUITexture> ().enabled = false;

						Sphere.transform.eulerAngles = Vector3.zero;
						
				}else {
						line.SetPosition(1,horizontPoint);
						Sphere.active = false;
						info.GetComponent<GUIText>().text = string.Empty;
						bombTarget = Vector3.zero;
						Arrow.GetComponent<GUITexture> ().enabled = true;
				}
		}

		 /// <summary>
		 /// Returns the last frame's point, or Vector3.zero when nothing was hit.
		 /// </summary>
		 public Vector3 getBombTarget(){
				return bombTarget;
		}
		
		void ArrowPosition(){
				Vector3 v3Pos = Camera.main.WorldToViewportPoint (Mira2.position + new Vector3(0,5,0));
				Arrow.position = v3Pos;
		}		
		
}

/*
 * Flies a UAV around a list of targets: the player first, when found, then the children of the
 * object tagged WayPoints. Each Update advances to the next target once within distFromPath and
 * runs the ray sensors. It then turns toward the current target at a rate that eases up to
 * RotationSlerp. Finally it sets the rigidbody velocity straight along forward and adds any
 * avoidance offset to the Euler angles.
 */
using UnityEngine;
using System.Collections.Generic;

public class Uav_01: MonoBehaviour {
		private GameObject WayPoints;
		public List<UnityEngine.Transform> targets;
		public int currentPathObj;


		public float RotationSlerp = 10f;

		Vector3 sVel = Vector3.zero;


		public float sensorLength = 5f;
		public float frontSensorStartPoint = 5f;
		public float frontSensorSideDist = 5f;
		public float frontSensorsAngle = 30f;
		public float sidewaySensorLength = 5f;
	
		/// <summary>
		/// Starts at 0 and eases up to RotationSlerp with a one-second smooth time, so early turns
		/// are slow.
		/// </summary>
		private float SmoothRotationSlerp;
		private float dVel;
		public float avoidSpeed = 10f;
		/// <summary>
		/// Set back to MaxVelocity whenever the straight-ahead sensor sees nothing.
		/// </summary>
		public float Velocity = 300;
		public float MaxVelocity = 300f;
		public float distFromPath = 20f;
		public float AttackDistance = 40f;
		private int obstacleHits;

		

		public Vector3 PosOffset;
		/// <summary>
		/// Cleared each Update and filled by AvoidSteer; avoidSens 1 with avoidSpeed 10 adds 10
		/// degrees to both the x and y angles that frame.
		/// </summary>
		public Vector3 AvoidanceOffset = Vector3.zero;
		private float AvoidanceVal;

		public UnityEngine.Transform CurrentTarget;
		public UnityEngine.Transform Player;

		public float AngleOfVision = 60f;

		private float Distance;
		public GameObject Weapon;

		private float rAngle;
		private float rVel;
		public float GoToPlayerTime = 10f;

		void Start() {
				currentPathObj = 0;
				GetPath ();
		}

		void GoToPlayer() {
				currentPathObj = 0;
		}

		void GetPath(){
				WayPoints = GameObject.FindGameObjectWithTag ("WayPoints");
				targets = new List<UnityEngine.Transform> ();

				if (Player == null){ 
						GameObject go = GameObject.FindGameObjectWithTag ("Player");
						if (go != null){ 
						Player = go.transform;
					  targets.Add(Player);	
						}
				}

				// GetComponentsInChildren includes the WayPoints object itself; the tag test
				// leaves it out.
				for (int i = 0; i < WayPoints.GetComponentsInChildren<UnityEngine.Transform>().Length; i++) {
						if(WayPoints.GetComponentsInChildren<UnityEngine.Transform>()[i].gameObject.tag != "WayPoints"){
								targets.Add(WayPoints.GetComponentsInChildren<UnityEngine.Transform>()[i]);
						}
				}	
		}

		/// <summary>
		/// Casts up to six rays from a point ahead of the nose; every hit on anything not tagged
		/// Terrain raises obstacleHits, and avoidSens sums a signed push where positive comes from
		/// hits on the left and negative from hits on the right.
		/// </summary>
		void Sensors() {
				obstacleHits = 0;
				float avoidSens = 0f;

				// Positive angles about up turn right in Unity, so lFDirection points
				// forward-right and rFDirection forward-left; the right origin casts along the
				// first, the left origin along the second.
				Vector3 lFDirection = Quaternion.AngleAxis (frontSensorsAngle, transform.up) * transform.forward;
				Vector3 rFDirection = Quaternion.AngleAxis (-frontSensorsAngle, transform.up) * transform.forward;
				RaycastHit hit;

				// Pos
				Vector3 Pos = transform.position + PosOffset;
				Pos += transform.forward * frontSensorStartPoint;

				//Base Sensor
				if (Physics.Raycast (Pos, transform.forward, out hit, sensorLength)) {
						if(hit.transform.tag != "Terrain")
						{	
								obstacleHits += 1;
								Debug.DrawLine (Pos, hit.point, Color.red);
						}
				} else {
						Velocity = MaxVelocity * 1f;
				}


				//Right Sensor
				Pos += transform.right * frontSensorSideDist;
				// The angled ray is cast only when the straight one misses, and it counts half as
				// much.
				if (Physics.Raycast (Pos, transform.forward, out hit, sensorLength)) {
						if(hit.transform.tag != "Terrain")
						{
								obstacleHits += 1;
								avoidSens -= 1f;
								Debug.DrawLine (Pos, hit.point, Color.white);
						}
				} else if (Physics.Raycast (Pos, lFDirection, out hit, sensorLength)) {
						if(hit.transform.tag != "Terrain")
						{
								avoidSens -= 0.5f;
								obstacleHits += 1;
								Debug.DrawLine (Pos, hit.point, Color.white);
						}
						}
				
				//Left Sensor
				Pos = transform.position  + PosOffset;
				Pos += transform.forward * frontSensorStartPoint;
				Pos -= transform.right * frontSensorSideDist;
				if (Physics.Raycast (Pos, transform.forward, out hit, sensorLength)) {
						if(hit.transform.tag != "Terrain")
						{
								obstacleHits += 1;
								avoidSens += 1f;
								Debug.DrawLine (Pos, hit.point, Color.white);
						} 
				} else if (Physics.Raycast (Pos, rFDirection, out hit, sensorLength)) {
						if(hit.transform.tag != "Terrain")
						{
								obstacleHits += 1;
								avoidSens += 0.5f;
								Debug.DrawLine (Pos, hit.point, Color.white);
						} 
				}

				//Right side sensor
				Pos += transform.right * frontSensorSideDist * 2;
				// Pos is still the left origin here, so moving 2 × frontSensorSideDist to the
				// right puts this ray at the right origin.
				if (Physics.Raycast (Pos, transform.right, out hit, sidewaySensorLength)) {
						if(hit.transform.tag != "Terrain")
						{
								obstacleHits += 1;
								avoidSens -= 0.5f;
								Debug.DrawLine (Pos, hit.point, Color.white);
						} 
				}

				//Left side sensor
				Pos -= transform.right * frontSensorSideDist * 2;
				// Back to the left origin.
				if (Physics.Raycast (Pos, -transform.right, out hit, sidewaySensorLength)) {
						if(hit.transform.tag != "Terrain")
						{
								obstacleHits += 1;
								avoidSens += 0.5f;
								Debug.DrawLine (Pos, hit.point, Color.white);
						} 
				}

				//Base + Avoid sensor

				Pos = transform.position + PosOffset;
				Pos += transform.forward * frontSensorStartPoint;

				// Also zero when pushes cancel, for example +1 from the left and -1 from the
				// right; then the hit normal's world x picks the side.
				if (avoidSens == 0) {
						if (Physics.Raycast (Pos, transform.forward, out hit, sensorLength)) {
								if(hit.transform.tag != "Terrain")
								{
										if (hit.normal.x < 0) {	
												avoidSens = 1;	
										} else {
												avoidSens = -1;
										}
										Debug.DrawLine (Pos, hit.point, Color.white);	
								} 
						}	
				}

				// With no hits the offset stays at the zero set in Update.
				if (obstacleHits != 0) {	
						AvoidSteer (avoidSens);
				}
			
		}

		private void AvoidSteer(float Sens) {
		
				AvoidanceVal = Sens;
				AvoidanceOffset = new Vector3(AvoidanceVal, AvoidanceVal, 0);
		
		}

		/// <summary>
		/// Wraps to the start: with 5 targets, index 4 goes to 0.
		/// </summary>
		void NextPath() {
		
				currentPathObj += 1;
		
				if (currentPathObj >= targets.Count) {	
						currentPathObj = 0;
				}
		
		}

		void RandomPath() {
		
				currentPathObj = Random.Range(0, targets.Count);
		
		}

		float CheckDistance() {
					Distance = Vector3.Distance (transform.position, targets [currentPathObj].position);
					return Distance;
		}

		float GetAngle() {
		
				Vector3 dirToTarget = targets[currentPathObj].position - transform.position;
				float angle = Vector3.Angle (transform.forward, dirToTarget);
		
				return angle;

		}

		void Update() {
			
				// The player may spawn after Start; it is appended at the end in that case, so its
				// index is targets.Count - 1 rather than 0. A destroyed player leaves the targets first.
				if (Player == null){ 
						targets.Remove(Player);
						// Removal can leave the index past the end, so it is reset before any
						// lookup.
						if (currentPathObj >= targets.Count) currentPathObj = 0;
						GameObject go = GameObject.FindGameObjectWithTag ("Player");
						if (go != null){ 
						Player = go.transform;
						targets.Add(Player);	
						}
				}
		
				AvoidanceOffset = Vector3.zero;


				CheckDistance ();




				// Close enough to the current target, so switch before aiming.
				if (Distance < distFromPath) {
						NextPath();
				}


				Sensors ();
				Vector3 targetDir = targets[currentPathObj].position - transform.position;
				SmoothRotationSlerp = Mathf.SmoothDamp (SmoothRotationSlerp, RotationSlerp, ref dVel, 1);
			 
				// Slerp by rate × deltaTime: rate 10 at 0.02 s covers a fifth of the remaining
				// turn.
				Quaternion toRotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir), SmoothRotationSlerp * Time.deltaTime);
				transform.rotation = toRotation;

				Vector3 vVel = transform.forward * Velocity;
				// Velocity is overwritten every frame, so no other force accumulates into it.
				GetComponent<Rigidbody>().velocity = vVel;
				// Added after the rotation is set, so the offset also shapes where the next
				// frame's slerp starts.
				transform.eulerAngles += AvoidanceOffset * avoidSpeed;
				CurrentTarget = targets [currentPathObj];
		}
}

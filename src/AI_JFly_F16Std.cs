/*
 * Simulates a three-wheeled jet as a Unity rigidbody moved by hand-built forces. Start tags the
 * object Enemy, sets its centre of mass and inertia, and builds a WheelCollider child for each
 * wheel transform. Each FixedUpdate runs only on the instance whose NetworkView isMine. It reads
 * keys, updates throttle and turns the velocity into local axes. It then passes steering and
 * braking to HandleWheels and applies gravity, lift at each wing and behind the centre, drag and
 * thrust.
 */
using System;
using UnityEngine;

//F16 Version b
public class AI_JFly_F16Std : MonoBehaviour
{
		/// <summary>
		/// Pairs a visible wheel transform with the collider made for it; startPos is the
		/// collider's local start position and rotation the accumulated spin in degrees.
		/// </summary>
		private class WheelData
		{
				public Transform transform;
				public GameObject go;
				public WheelCollider col;
				public Vector3 startPos;
				public float rotation;
				public float maxSteer;
				public bool floorcontact;
				public float suspensionDistance;
				public float brakeTorque;

		}

		public Transform leftWheel;

		public Transform rightWheel;

		public Transform frontWheel;

		public AudioSource Audio;

		private Vector3 centre = new Vector3(0f,-2.0f,-0);
	
		/// <summary>
		/// Multiplied by local vertical speed into a local force: climbing at 10 gives 1500 toward
		/// the local back.
		/// </summary>
		private Vector3 tUwd  = new Vector3 (0f, 0f,-150f);
		/// <summary>
		/// Per-axis drag factors multiplied component-wise with local velocity; 100 forward gives
		/// 7500 normally and 45000 with the braking set.
		/// </summary>
		private Vector3 tDrag  = new Vector3  (300f, 2000f, 75f);
		private Vector3 tDragBreak  = new Vector3 (1200f, 5000f, 450f);
	
		public float power;
		private float power_Off = 1000f;
		public float power_On = 50000f;
		private int speedChange;
		private float maxSpeed = 2944.4446f;

	
		private Vector3 gravity;
		private WheelData[] wheels;
		private bool accelerate;
		private bool mouseSteer;

		private float sensitiveX = 0.055f;
		private float sensitiveY = 0.055f;
		private float brakeTorque = 500f;
		/// <summary>
		/// Clamped to 0..1 on every physics step, so the default of 100 lasts only until the first
		/// one; the audio pitch is read from it before that clamp.
		/// </summary>
		public float trottle = 100f;

		private float liftConst = 1f;
		private float liftBrkConst = 4f;
		private float roll;
		private float pitch;
		private float positiony;

		public float vel ;

		/// <summary>
		/// Must run before UpdateWheelParams: creates a child object at the wheel's world position
		/// holding a WheelCollider with no motor torque, and throws if the wheel is unassigned.
		/// </summary>
		private WheelData SetWheelParams(Transform wheel, float maxSteer, float brakeTorque)
		{
				if (wheel == null)
				{
						throw new System.Exception("wheel not connected to script!");
				}
				WheelData wheelData = new WheelData();
				GameObject wheelObject = new GameObject("WheelCollider");
				wheelObject.transform.parent = base.transform;
				wheelObject.transform.position = wheel.position;
				WheelCollider wheelCollider = wheelObject.AddComponent<WheelCollider>();
				wheelCollider.motorTorque = 0f;
				wheelData.transform = wheel;
				wheelData.go = wheelObject;
				wheelData.col = wheelCollider;
				wheelData.startPos = wheelObject.transform.localPosition;
				wheelData.maxSteer = maxSteer;
				wheelData.brakeTorque = brakeTorque;
				return wheelData;
		}

		private void UpdateWheelParams(WheelData w, float radius, float suspensionDistance)
		{
				WheelCollider col = w.col;
				col.suspensionDistance = suspensionDistance;
				w.suspensionDistance = suspensionDistance;
				JointSpring suspensionSpring = col.suspensionSpring;
				suspensionSpring.spring = 1f;
				suspensionSpring.damper = 2000f;
				col.suspensionSpring = suspensionSpring;
				col.radius = radius;
				col.mass = 2f;
		}

		public void Think() {

		}

		/// <summary>
		/// Gravity needs the rigidbody mass, and the inertia tensor is overwritten after logging
		/// the one Unity computed. The front wheel steers up to 15 degrees without brakes; the main
		/// wheels brake and do not steer.
		/// </summary>
		private void Start()
		{
				base.gameObject.tag = "Enemy";

				gravity = GetComponent<Rigidbody>().mass * Physics.gravity;

				GetComponent<Rigidbody>().centerOfMass = centre;
				Debug.Log("inertia " + GetComponent<Rigidbody>().inertiaTensor);
				GetComponent<Rigidbody>().inertiaTensor = new Vector3(1000f, 4800f, 500f);
				wheels = new WheelData[3];
				wheels[0] = SetWheelParams(frontWheel, 15f, 0f);
				wheels[1] = SetWheelParams(leftWheel, 0f, brakeTorque);
				wheels[2] = SetWheelParams(rightWheel, 0f, brakeTorque);
				UpdateWheelParams(wheels[0], 0.25f, 0.4f);
				UpdateWheelParams(wheels[1], 0.3f, 0.5f);
				UpdateWheelParams(wheels[2], 0.3f, 0.5f);
		}

		/// <summary>
		/// Brake torque is all or nothing, and steer angle is steer times maxSteer, so 0.5 on the
		/// front wheel gives 7.5 degrees.
		/// </summary>
		public  void HandleWheels(float steer, bool brake)
		{
				float deltaTime = Time.fixedDeltaTime;
				foreach (WheelData wheelData in wheels)
				{
						WheelHit wheelHit;
						WheelCollider col = wheelData.col;
						col.brakeTorque = ((!brake) ? 0f : wheelData.brakeTorque);
						col.steerAngle = steer * wheelData.maxSteer;
						// rpm times 360/60 is degrees per second; 600 rpm over a 0.02 s step adds
						// 72 degrees, wrapped into 0..360.
						wheelData.rotation = Mathf.Repeat(wheelData.rotation + deltaTime * col.rpm * 360f / 60f, 360f);
						wheelData.transform.localRotation = Quaternion.Euler(wheelData.rotation, col.steerAngle, 0f);
						Vector3 localPosition = wheelData.transform.localPosition;
						if (col.GetGroundHit(out wheelHit))
						{
								localPosition.y -= Vector3.Dot(wheelData.transform.position - wheelHit.point, base.transform.up) - col.radius;
								wheelData.floorcontact = true;
								
						}
						else
						{
								// Without ground contact the wheel hangs at the collider's start
								// height minus the full suspension travel.
								localPosition.y = wheelData.startPos.y - wheelData.suspensionDistance;
								wheelData.floorcontact = false;
						}
						wheelData.transform.localPosition = localPosition;
				}
		}

		/// <summary>
		/// Wing coefficient 1 + roll/4; FixedUpdate passes roll for the left wing and -roll for the
		/// right, so roll 0.4 gives 1.1 and 0.9, times 4 when braking.
		/// </summary>
		private float Lift(float pitch, float roll, bool brk)
		{
				if (brk)
				{
						return liftBrkConst * (1f + roll * 0.25f);
				}
				return liftConst * (1f + roll * 0.25f);
		}

		/// <summary>
		/// Tail coefficient pitch - 0.35; with pitch 0 it is -0.35, a downward push behind the
		/// centre of mass.
		/// </summary>
		private float Lift2(float pitch, float roll, bool brk)
		{
				return ((!brk) ? liftConst : liftBrkConst) * (pitch - 0.35f);
		}

		private void FixedUpdate()
		{
				if (GetComponent<NetworkView>().isMine)
				{
					positiony = base.transform.position.y;
					GetComponent<AudioSource>().pitch = trottle;

					if(positiony >= 5200f){
						power = power_Off;
					}

					if(Input.GetKeyDown("m")){
							mouseSteer = !mouseSteer;
							Cursor.visible = !mouseSteer;

					}

					// E and T yaw the transform directly at 100 degrees per second, outside the
					// physics forces.
					if (Input.GetKey("e")){						
				    	transform.Rotate(Vector3.up * Time.fixedDeltaTime * -100f);
					}

					 if (Input.GetKey("t")){ 
						transform.Rotate(Vector3.up * Time.fixedDeltaTime * 100f);
					}	


					// Each press of pause flips kinematic once, however long it is held.
					if (Input.GetKeyDown("pause")){
							if (!GetComponent<Rigidbody>().isKinematic) {
								GetComponent<Rigidbody>().isKinematic = true;
							}
							else if (GetComponent<Rigidbody>().isKinematic) {
								GetComponent<Rigidbody>().isKinematic = false;
							}
					}
					// Throttle rises 0.01 per physics step while accelerate is set, so 0 to 1
					// takes 100 steps.
					speedChange = 0;
					if (accelerate)
					{
							speedChange = 1;
					}
					trottle = Mathf.Clamp(trottle + 0.01f * speedChange, 0f, 1f);
					// World velocity in the aircraft's own axes: x sideways, y up, z forward.
					Vector3 vector = Quaternion.Inverse(transform.rotation) * GetComponent<Rigidbody>().velocity;
					// Held by the B key or forced when moving backward; it selects brake torque,
					// braking drag and braking lift.
					bool brk = Input.GetKey("b") || vector.z < 0f;
					HandleWheels(roll, brk);
					Vector3 force = vector.y * tUwd;
					// Thrust falls linearly with forward speed: power 50000 at half of maxSpeed
					// gives 25000 times throttle, zero at or above maxSpeed, and backward speed is
					// capped at full power.
					force.z += trottle * Mathf.Clamp(power * ((maxSpeed - vector.z) / maxSpeed), 0f, power);
					Vector3 drag = Vector3.Scale(vector, (!brk) ? tDrag : tDragBreak);

					GetComponent<Rigidbody>().AddForceAtPosition(gravity, GetComponent<Rigidbody>().worldCenterOfMass + transform.up * -0.05f);
					
					// Left wing lift is forward speed squared times the coefficient, along the
					// aircraft's up and one unit left of centre; 100 forward with coefficient 1
					// gives 10000.
					GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0f, vector.z * vector.z * Lift(pitch, roll, brk), 0f), (((GetComponent<Rigidbody>().worldCenterOfMass + transform.up * 0f) + transform.forward * 0f) - transform.right * 1f));
					
					GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0f, vector.z * vector.z * Lift(pitch, -roll, brk), 0f), GetComponent<Rigidbody>().worldCenterOfMass + transform.up * 0f + transform.forward * 0f + transform.right * 1f);
					GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0f, vector.z * vector.z * Lift2(pitch, roll, brk), 0f), GetComponent<Rigidbody>().worldCenterOfMass + transform.up * 0f + transform.forward * -2.5f);
					// Drag acts twice: half of it at the centre of mass and the whole of it one unit
					// behind, which turns the nose into the airflow like a tail fin.
					GetComponent<Rigidbody>().AddRelativeForce(-drag / 2f);
					GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * -drag, GetComponent<Rigidbody>().worldCenterOfMass + transform.forward * -1f);
					GetComponent<Rigidbody>().AddRelativeForce(force);
					vel = vector.magnitude * 3.6f;
					pitch = 0f;
			
				}
		}

		private void OnGUI()
		{

				
		}
}

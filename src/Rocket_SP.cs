/*
 * Guides a launched rocket: after VelMultiplierTime seconds its speed is multiplied and it starts
 * homing on any target given to SetTarget. On collision it spawns an explosion, damages colliders
 * within Rage, and destroys itself. Kill also runs after timeOut seconds.
 */
using UnityEngine;

public class Rocket_SP : MonoBehaviour {
	public GameObject explosion;
	public float timeOut = 10f;
	public float Velocity = 350;
	
	public GameObject MissileObject;
	private Transform target;
	public float Rage = 50;
	public float RotationSlerp = 10;
	public float maxTargetDistance = 1000;
	public float maxCorneringForce = 100;
	
	public float VelMultiplier = 2;
	public float VelMultiplierTime = 0.5f;
	
	public float LostDistance = 30;
	
	private bool Started = false;
	
	private float dVel;
	private float SmoothRotationSlerp = 0;
	// Use this for initialization
	void Start () {
		Invoke("MultiplyVelocity", VelMultiplierTime);
		Invoke("Kill", timeOut);
	}
	void SetTarget (Transform _target) {
		target = _target;
	}
	void MultiplyVelocity () {
		// With the defaults Velocity becomes 350*2 = 700, set along the current nose direction.
		Velocity *= VelMultiplier;
		
		Vector3 forceToAdd = transform.forward * Velocity;
		GetComponent<Rigidbody>().velocity = forceToAdd;
		Started = true;
	}
	void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.name == "Rocket(Clone)")
			return;
		ContactPoint contact = collision.contacts[0];
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Object.Instantiate(explosion, contact.point, rot);
		
		AreaDamageEnemies(contact.point,Rage,200);
		
		Kill();
	}
	void Kill () {
		ParticleEmitter particleEmitter = GetComponentInChildren<ParticleEmitter>();
		if (particleEmitter)
			particleEmitter.emit = false;
		
		Destroy(MissileObject);
		// Children are detached first so they are not destroyed along with the rocket.
		transform.DetachChildren();
		Destroy(gameObject);
	}
	
	void AreaDamageEnemies (Vector3 location, float radius, float damage) {
		Collider[] _objects = Physics.OverlapSphere(location, radius);
		
		foreach (Collider h in _objects) {
			float distance = (location - h.transform.position).magnitude;
			// Damage falls off linearly: at half the radius it is half of 200, that is 100. A
			// collider whose centre lies past the radius gets none.
			float distancePercentage = Mathf.Max(0, 1 - (distance/radius));
			// Colliders with no ApplyDamage handler are passed over without error.
			h.SendMessage("ApplyDamage", damage*distancePercentage, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Update () {
		
		if(!Started)
			return;
		if(target) 
		{
			Vector3 targetDir = target.position - transform.position;
			// The turn rate eases from 0 toward RotationSlerp over about VelMultiplierTime
			// seconds, so the rocket turns gently at first.
			SmoothRotationSlerp = Mathf.SmoothDamp(SmoothRotationSlerp, RotationSlerp,ref dVel, VelMultiplierTime);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir), SmoothRotationSlerp  * Time.deltaTime);       
			
			Vector3 forceToAdd = transform.forward * Velocity;
			// Velocity is reset every frame along the nose, so the rocket flies where it points at
			// a constant speed.
			GetComponent<Rigidbody>().velocity = forceToAdd;
			
			
			// Once closer than LostDistance, the target is dropped and the rocket keeps flying
			// straight.
			if(Vector3.Distance(transform.position, target.position)<LostDistance)
				target = null;
		}
	}
}

/*
 * Fires rockets from two muzzles in turn when Fire is invoked, with each muzzle gated by its own
 * reload timer component on the parent. Each rocket ignores collisions with Acollider and is given
 * the reticle's locked target when there is one. Enabling or disabling this component shows or
 * hides the rocket aiming object.
 */
using UnityEngine;

public class RocketLauncher_SP : MonoBehaviour
{
	// public vars
	public Rigidbody projectile =null;
	public GUISkin skin;
	
	// muzzle positions
	public GameObject RocketLeft = null;
	public GameObject RocketRight = null;
	
	// velocity of rocket upon launch
	public float initialSpeed = 1050f;
	// max ammo
	public float ammoCount = 10f ;
	public float ammoCount2 = 10f ;
	public float reloadTime2 = 0.5f;
	
	public int LastRocket = 1;
	
	RocketLeftShootTime LeftRocketTime;
	RocketRightShootTime RightRocketTime;
	
	public Collider Acollider;
	
	public GameObject rSystem;
	
	void OnEnable() {
		if(rSystem){
			rSystem.SetActiveRecursively(true);
		}
    }
	
    void OnDisable() {
		if(rSystem){
			rSystem.SetActiveRecursively(false);
		}
    }
	ReticleSystem2 m_ReticleSystem2;
	
	void Start () {
		// rSystem is only looked up here, and Start runs after the first OnEnable, so that first
		// call sees just the inspector value.
		rSystem = GameObject.FindWithTag("RocketAimingSystem");
		m_ReticleSystem2 = FindObjectOfType(typeof(ReticleSystem2)) as ReticleSystem2;
	}
	
	void Awake(){
		LeftRocketTime = gameObject.transform.parent.GetComponent<RocketLeftShootTime>();
		
		RightRocketTime = gameObject.transform.parent.GetComponent<RocketRightShootTime>();
	}
	
	
	void Fire()
	{
		
		// LastRocket holds the side that fired last, so after 2 (left) the right side fires and
		// after 1 the left side fires. A side still reloading fires nothing and LastRocket stays
		// as it was.
		if(LastRocket == 2)
		{
			Fire1();
		}
		else if(LastRocket == 1)
		{
			Fire2();
		}
	}
	void Fire1()
	{
		if(RightRocketTime.canShoot()) {
			Rigidbody Rocket;
			Rocket = Instantiate (projectile, RocketRight.transform.position, RocketRight.transform.rotation) as Rigidbody;
			// The rocket leaves along its muzzle's forward axis at 1.1 times the root rigidbody's
			// speed, so 200 units per second gives 220.
			Rocket.velocity = RocketRight.transform.TransformDirection(new Vector3(0,0,(transform.root.GetComponent<Rigidbody>().velocity.magnitude*1.1f)));
			
			if(Rocket.GetComponent<Collider>()!= null)
			    Physics.IgnoreCollision(Rocket.GetComponent<Collider>(), Acollider);
				
			Rocket_SP m_Rocket = Rocket.GetComponent<Rocket_SP>();
			Transform rLockedTarget  = m_ReticleSystem2.GetTargetLocked();
			if(m_Rocket && rLockedTarget)
			{
				m_Rocket.SendMessage("SetTarget",m_ReticleSystem2.GetTargetLocked());
			}
			
			
			// Recording the time starts this side's reload. ammoCount counts right-side shots and
			// ammoCount2 counts left-side ones.
			RightRocketTime.setTime(Time.time);
			ammoCount--;
			LastRocket = 1;
		}
	}
	void Fire2()
	{
		if(LeftRocketTime.canShoot()){
			Rigidbody Rocket;
			Rocket = Instantiate (projectile, RocketLeft.transform.position, RocketLeft.transform.rotation) as Rigidbody;
			Rocket.velocity = RocketLeft.transform.TransformDirection(new Vector3(0,0,(transform.root.GetComponent<Rigidbody>().velocity.magnitude*1.1f)));
			
			if(Rocket.GetComponent<Collider>()!= null)
			    Physics.IgnoreCollision(Rocket.GetComponent<Collider>(), Acollider);
				
			Rocket_SP m_Rocket = Rocket.GetComponent<Rocket_SP>();
			Transform rLockedTarget  = m_ReticleSystem2.GetTargetLocked();
			if(m_Rocket && rLockedTarget)
			{
				m_Rocket.SendMessage("SetTarget",m_ReticleSystem2.GetTargetLocked());
			}
			
			LeftRocketTime.setTime(Time.time);
			ammoCount2--;
			LastRocket = 2;
		}
	}
	
	void OnGUI(){
	}	
}

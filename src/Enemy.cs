/*
 * Drives an enemy's aim checks against the Player singleton each frame. A wide cone
 * (targetPlayerAngle) turns the light green, and a narrow cone (firingAngle) within AttackDistance
 * starts the FireCannons coroutine and turns the light red. The canFireCannons flag is shared. The
 * coroutine sets it, and UpdateTargeting clears it when the player leaves the firing cone, which
 * ends the burst.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	public bool isLocked = false;
	
	public float actualSensitivity = 0.35f;
	
	protected float originalSensitivity;
	
	public ParticleEmitter leftGun;
	public ParticleEmitter rightGun;
	public Light targetLight;
	
	public Player player;
	public Transform playerTransform;
	
	public GameObject Weapon;
	
	/* For analysing enemy targeting */
	private Vector3 targetDirection = Vector3.zero;
	private float enemyAngle = 0;
	public float targetPlayerAngle = 30;
	public float firingAngle = 10;
	public float AttackDistance = 4000;
	
	protected bool canFireCannons = false;

	void Start()
	{
		Initialize();
	}
	
	public virtual void Initialize()
	{
		// Jitters sensitivity by up to 0.2 either way. For example, 0.35 becomes a value between
		// 0.15 and 0.55, kept in originalSensitivity.
		actualSensitivity = Random.Range(actualSensitivity - 0.2f, actualSensitivity + 0.2f);
		originalSensitivity = actualSensitivity;
		
		if(targetLight)
			targetLight.enabled = false;
		
		player = Player.Instance;

		if(player != null){
			playerTransform = player.transform;
		}
	
	}

	public void Update()
	{
		UpdateTargeting();
	}
	
	private void UpdateTargeting()
	{		
		// Without a Player found during Initialize there is no transform, so no aiming or firing
		// happens.
		if(!playerTransform) return;
		
		// Analyse for AI target distance and orientation
		targetDirection = playerTransform.position - transform.position;
		enemyAngle = Vector3.Angle(transform.forward, targetDirection);
		
		if(enemyAngle <= targetPlayerAngle)
		{
			if(enemyAngle <= firingAngle)
			{
				// The flag check stops a second coroutine and a repeated Fire message starting
				// while a burst runs. Beyond AttackDistance no burst starts, but a running one is
				// not stopped here.
				if(!canFireCannons && Vector3.Distance(transform.position, playerTransform.position) <= AttackDistance)
				{
					StartCoroutine(FireCannons());
					Weapon.SendMessage("Fire");
				}
				
				if(targetLight)
				{
					targetLight.color = Color.red;
				}
			}
			else
			{
				// Between firingAngle and targetPlayerAngle, for example 20° with the defaults,
				// the player is tracked but the guns stop.
				canFireCannons = false;
				
				if(targetLight)
				{
					targetLight.color = Color.green;
				}
			}
		}
		else
		{
			// Out of the targeting cone the guns stop as well.
			canFireCannons = false;
		}
	}

	
	protected IEnumerator FireCannons()
	{	
		canFireCannons = true;
		leftGun.emit = true;
		rightGun.emit = true;
		
		// The flag is polled every 0.25 s, so emission can run up to a quarter second after the
		// flag is cleared.
		while(canFireCannons)
		{		
			yield return new WaitForSeconds(0.25f);
		}
		
		leftGun.emit = false;
		rightGun.emit = false;
	}
}

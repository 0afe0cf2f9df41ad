/*
 * Waits m_Time seconds, then sends Die to every collider within m_Radius, plays its sound and
 * spawns its after-effect. It then destroys itself. The radius grows with the upgrade level stored
 * in PlayerPrefs under UpgradeString.
 */
using UnityEngine;

public class Bomb : MonoBehaviour 
{
	public AudioClip SoundEffect;
	public float m_Time = 1.6f;
	public float m_Radius = 1.0f;

	public GameObject AfterExplosion;
	public string UpgradeString;

	private float Base_Radius;
	
	void Start () 
	{
		Invoke("ExplosionDamage", m_Time);
		
		// The animation frequency
		if(GetComponent<Animator>())
		{
			// A speed of 1 / m_Time makes a one-second clip last the whole fuse; the default 1.6 s
			// gives a speed of 0.625.
			GetComponent<Animator>().speed = 1.0f / m_Time;
		}

		Base_Radius = m_Radius;
		Refresh();
	}
	
	void Refresh()
	{
		int Lvl = PlayerPrefs.GetInt(UpgradeString);
		// Each level adds one world unit: a base of 1 at level 2 gives a radius of 3. A key that
		// was never saved reads as 0.
		m_Radius = Base_Radius + Lvl;
	}
	
	void ExplosionDamage()
	{
		Collider[] objectsToCollect = Physics.OverlapSphere(transform.position, m_Radius);
		
		for (int i = 0; i < objectsToCollect.Length; i++)
		{
			objectsToCollect[i].SendMessage("Die", SendMessageOptions.DontRequireReceiver);
		}
		
		// The clip plays from its own object, so destroying the bomb below does not cut it off.
		if(SoundEffect)
		{
			AudioSource.PlayClipAtPoint(SoundEffect, transform.position);
		}
		
		if(AfterExplosion)
		{
			Instantiate(AfterExplosion, transform.position, transform.rotation);
		}
		
		Destroy(gameObject);
	}
}

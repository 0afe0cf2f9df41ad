/*
 * Moves forward every frame at a speed raised by a stored upgrade level, and sends OnCollision to
 * anything whose trigger it enters.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	
	public float Velocity = 1.0f;
	public float VelRate = 0.1f;
	
	float BaseVelocity;
	public string UpgradeString;
	
	void  Start()
	{
		BaseVelocity = Velocity;
		Refresh();
	}
	
	void  Refresh()
	{
		int Lvl = PlayerPrefs.GetInt(UpgradeString);
		// With the defaults and level 3: 1.0 + 3 × 0.1 = 1.3.
		Velocity = BaseVelocity + Lvl * VelRate;
	}
	
	void  Update()
	{
		GetComponent<Rigidbody>().velocity = transform.forward * Velocity;
	}
	
	void  OnTriggerEnter(Collider other)
	{
		other.SendMessage("OnCollision", SendMessageOptions.DontRequireReceiver);
	}
}

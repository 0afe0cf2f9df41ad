/*
 * Each Space press spawns a missile at this object's pose and sends it Target through SetTarget.
 */
using UnityEngine;

public class Missile_Launcher : MonoBehaviour {
	public Transform MissilePref;

	public Transform Target;

	void Start () {
	
	}
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Transform Missile =Instantiate(MissilePref, transform.position, transform.rotation) as Transform;
			Missile.SendMessage("SetTarget", Target);
		}
	}
}

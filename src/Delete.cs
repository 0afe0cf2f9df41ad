/*
 * Destroys its game object RemoveTime seconds after Start.
 */
using UnityEngine;

public class Delete : MonoBehaviour {

	public float RemoveTime = 3.0f;
	
	void Start () 
	{
		Invoke("Kill", RemoveTime);
	}
	
	void Kill()
	{
		Destroy(gameObject);
	}
}

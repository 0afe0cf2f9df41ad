/*
 * Detaches its object from its parent at Start, making it a root object in the scene.
 */
using UnityEngine;

public class UnParentAtStart : MonoBehaviour 
{
	void Start () 
	{
		transform.parent = null;
	}
}

/*
 * Exposes the last-awakened Player through a static Instance that Enemy reads during Initialize.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	static Player instance;
	GameObject dummyTarget;
	
	public static Player Instance{
		get{ return instance; }
	}
	
	public void Awake(){
		instance = this;
	}
	
}

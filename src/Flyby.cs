/*
 * Flies this object past the Player-tagged object: it starts offset from the player, moves forward
 * while turning to face it, and jumps back once too far.
 */
using UnityEngine;

[System.Serializable]
public class FlyBy : MonoBehaviour {

public int distanciaZ = 200;
public int distanciaX = 60;
public int distancia = 0;
public int distanciaMax = 200;
public Transform target;
public int velocidad = 190;

// Use this for initialization
public virtual void  Start (){


		target = GameObject.FindWithTag ("Player").transform;
		transform.position = target.transform.position;	
		Vector3 posZ = transform.position;
		posZ.z = transform.position.z+distanciaZ;
		transform.position = posZ;
		Vector3 posX = transform.position;
		posX.x = transform.position.x+distanciaX;
		transform.position = posX;
}

// Update is called once per frame
public virtual void  Update (){

		// Forward is set by the previous frame's LookAt, so it heads at the target; at 190 and a
		// 0.02 s frame that is 3.8 units.
		transform.Translate (Vector3.forward * Time.deltaTime*velocidad);
		
		distancia = (int)Vector3.Distance (target.position,transform.position);
		if (distancia > distanciaMax) Reposicionar ();
	
		transform.LookAt (target);
}

/// <summary>
/// Same placement as Start: target position plus distanciaZ on world z and distanciaX on world x.
/// </summary>
public virtual void  Reposicionar (){
		transform.position = target.transform.position;	
		Vector3 posZ = transform.position;
		posZ.z = transform.position.z+distanciaZ;
		transform.position = posZ;
		Vector3 posX = transform.position;
		posX.x = transform.position.x+distanciaX;
		transform.position = posX;
}
}

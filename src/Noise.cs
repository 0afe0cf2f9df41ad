using UnityEngine;

using System;

// Smoothly varying random values in the range -1 to 1.
class Noise
{
	Vector2 seed;
	float speed;
	
	public Noise(float speed)
	{
		// The random start point gives each instance its own curve.
		seed = new Vector2( UnityEngine.Random.value, UnityEngine.Random.value );
		this.speed = speed;
	}	
	
	public float Update()
	{
		// The seed drifts diagonally at speed units per second.
		seed += Vector2.one * speed * Time.deltaTime;
		
		return Mathf.PerlinNoise( seed.x, seed.y ) * 2.0f - 1.0f;
	}
}

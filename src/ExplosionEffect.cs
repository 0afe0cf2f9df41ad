/*
 * Plays its sound once through its own AudioSource as soon as it starts.
 */
using UnityEngine;

public class ExplosionEffect : MonoBehaviour
{
	public AudioClip SoundEffect;

	void Start ()
	{
		Explode();
	}
	
	void Explode()
	{
		if(SoundEffect)
		{
			GetComponent<AudioSource>().PlayOneShot(SoundEffect);
		}
	}
}

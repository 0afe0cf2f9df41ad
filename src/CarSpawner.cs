/*
 * While the game is playing, spawns a randomly chosen car prefab at this transform and plays a
 * sound.
 */
using UnityEngine;

public class CarSpawner : MonoBehaviour 
{
	public Transform[] CarPrefs;
	public AudioClip SoundEffect;

	public GameManager m_GameManager;
	
	void Start () 
	{
		m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	public void SpawnCar()
	{
		if(!m_GameManager.isPlaying)
		{
			return ;
		}
		
		int CarTypes = CarPrefs.Length;
		
		if(CarTypes > 0)
		{
			// The integer Range excludes its upper bound, so the index runs from 0 to CarTypes −
			// 1.
			int RandIndex = Random.Range(0, CarTypes);
			Instantiate(CarPrefs[RandIndex], transform.position, transform.rotation);
			PlaySoundEffect();
		}
	}
	
	public void PlaySoundEffect()
	{
		if(SoundEffect)
		{
			GetComponent<AudioSource>().PlayOneShot(SoundEffect);
		}
	}
}

/*
 * After StartTime seconds, lowers the material's alpha by fadeSpeed per second while keeping the
 * RGB of InitialColour.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour 
{
	bool Started = false;
	
	public Color InitialColour;
	
	public float StartTime = 4.0f;
	float fadeSpeed = 1.0f;    
	float alpha = 1;
	
	void Start () 
	{
		Started = false;
		Invoke("Init", StartTime);			
	}

	void Update () 
	{
		if(Started)
		{
			// With fadeSpeed 1, alpha reaches 0 one second after Init.
			alpha -= Time.deltaTime * fadeSpeed;
			Renderer rend = GetComponent<Renderer>();
			rend.material.color = new Color(InitialColour.r, InitialColour.g, InitialColour.b, alpha);
		}
	}
	
	void Init()
	{
		Started = true;
	}
}

using UnityEngine;

public class TouchToMouse : MonoBehaviour 
{
	
	// Update is called once per frame
	void Update () 
	{
		// Each touch only fires on its Began phase, so a held finger sends OnMouseDown once rather
		// than every frame.
		foreach (Touch touch in Input.touches)
		{
			//gets the ray from the main camera at the touch position
			Ray ray = Camera.main.ScreenPointToRay(touch.position);

			//Uses physics.raycast to target what exactly is hit
			RaycastHit hit;

			//Checks if the raycast hits anything
			if (Physics.Raycast(ray, out hit))
			{
				//Checks if the touch phase began
				if (touch.phase == TouchPhase.Began)
				{
					//tells the script of the gameObject to do whatever you need to do
					hit.transform.gameObject.SendMessage("OnMouseDown");
				}	
			}
		}
	}	
}

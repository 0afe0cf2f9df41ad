/*
 * Shows or hides one menu object by switching it active or inactive.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public GameObject MenuObj;

	public void ShowMenu(){

		MenuObj.SetActive(true);

	}

	public void HideMenu(){
		
		MenuObj.SetActive(false);
		
	}


}

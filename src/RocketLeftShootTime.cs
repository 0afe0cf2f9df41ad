/*
 * Reload timer for the left muzzle: canShoot holds once more than reloadTime seconds have passed
 * since setTime, and each frame the muzzle object is shown only then.
 */
using UnityEngine;

public class RocketLeftShootTime : MonoBehaviour {
	public GameObject RocketLeft;
	
	public float reloadTime = 1.0f;
	private float lastShot = -1.0f;
	
	// Update is called once per frame
	void Update () {
		reloadRocket();
	}
	
	public bool canShoot(){
		if (Time.time > reloadTime + lastShot){
			return true;
		}
		
		return false;
	}
	
	public void setTime(float time){
		lastShot = time;
	}
	
	void reloadRocket() {
		
		if(canShoot()){
			RocketLeft.SetActiveRecursively(true);
		}else{
			RocketLeft.SetActiveRecursively(false);
		}
	}
}

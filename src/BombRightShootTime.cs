/*
 * Shows BombRight only while canShoot holds, that is after reloadTime has passed since the time
 * given to setTime.
 */
using UnityEngine;

public class BombRightShootTime : MonoBehaviour {

		public GameObject BombRight;
		
		public float reloadTime = 1.0f;
		private float lastShot = -1.0f;


		// Update is called once per frame
		void Update () {
				reloadBomb();
		}

		public bool canShoot()
		{
				// A shot at 10 s with reloadTime 1 allows the next one only after 11 s.
				if(Time.time > reloadTime + lastShot)
						return true;
				return false;
		}
		public void setTime(float time)
		{
				lastShot=time;
		}
		public void reloadBomb()
		{
				if(canShoot())
				{

						BombRight.SetActiveRecursively(true);
				
				}else{
						BombRight.SetActiveRecursively(false);
				}
			
		} 
}

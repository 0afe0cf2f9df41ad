/*
 * Eases the camera toward a target object each frame, reachable through a static Instance set in
 * Awake. SetTarget does nothing while the current Enemy has isLocked set, and ResetTarget clears
 * both fields so the next SetTarget succeeds.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	static CameraFollow instance;
	private Enemy currentEnemy;
	public GameObject target;
	
	public float sensitivity = 0.6f;
	
	public static CameraFollow Instance{
		get{ return instance; }
	}
	
	public void Awake(){
		instance = this;
	}
	
	public void SetTarget(Transform value){
		if(currentEnemy==null || !currentEnemy.isLocked){
			currentEnemy = value.GetComponent<Enemy>();
			target = value.gameObject;
		}
	}
	
	public void ResetTarget(){
		currentEnemy = null;
		target = null;
	}
	
	public void Update(){
		if(target){
			// Each frame covers deltaTime*sensitivity of the remaining gap. For example, 0.6 at 60
			// fps moves about 1% closer, so the camera eases in rather than snapping.
			transform.position = Vector3.Slerp(transform.position, target.transform.position, Time.deltaTime*sensitivity);
			transform.rotation = Quaternion.Lerp(transform.rotation,target.transform.rotation, Time.deltaTime*sensitivity);
		}
	}
}

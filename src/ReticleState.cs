using UnityEngine;

/// <summary>
/// Per-enemy lock state read by ReticleSystem2: 0 none, 1 locking, 2 locked.
/// </summary>
public class ReticleState : MonoBehaviour {

		public int State ;
		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		public void SetState(int state){
		State = state;	
		}
	
		public int GetState(){
				return State;
		}
}

/*
 * Chooses and locks a target among objects tagged Enemy. Every 0.2 s CustomUpdate picks the
 * nearest enemy inside the viewport window when none is held. ReticleState then sets that target
 * to state 1 within EngageDistance, or drops it when it leaves the window. OnGUI draws a reticle
 * for each visible enemy according to its state. In state 1 a Locker reticle slides from screen
 * centre to the target, and reaching it calls Locked, which sets state 2 and activates
 * EnemyCamera.
 */
using UnityEngine;

public class ReticleSystem2 : MonoBehaviour {
		public Texture NormalLocker;
		public Texture PreLocker;
		public Texture Locker;
		public Vector2 ReticleSize;	
		private Vector3 tempScreenPosition = new Vector3();	
		/// <summary>
		/// Window limits in viewport units (0..1) within which a target can be chosen and kept.
		/// </summary>
		public Vector2 LockedWindowMinLimit;
		public Vector2 LockedWindowMaxLimit;
		public float LockingTime = 0.2f;
		private Vector3 LockOffset = Vector3.zero;
		public Vector3 offset = Vector3.up;

		private Vector3 LockedPos = Vector3.zero;
		private Vector3 WindowsCenter  = Vector3.zero ;
		/// <summary>
		/// SmoothDamp's running speed for the sliding reticle, kept between calls.
		/// </summary>
		private Vector3 velocity = Vector3.zero;

		private bool isLocking;
		private bool isLocked;
		private bool isOutOfWindowbool;
		/// <summary>
		/// Raised by ReticleState and consumed in DrawReticles, so the slide starts on the draw
		/// after the one that set its start offset.
		/// </summary>
		private bool SetLockingTrue;

		public int ObjectsInRage;

		 Camera MainCamera;
		 public Transform Target;
		public float EngageDistance;
		 GameObject[] Enemies;
		private ReticleState TargetReticleState;
		
		public GameObject EnemyCamera;

		void Start () {


				MainCamera = Camera.main;
				WindowsCenter = new Vector3(Screen.width * 0.5f,Screen.height * 0.5f,0f);

				// Target logic runs five times a second rather than every frame.
				InvokeRepeating("CustomUpdate",0f,0.2f);
				

				EnemyCamera = GameObject.FindGameObjectWithTag("EnemyCamera");
				if(EnemyCamera){ 
						// Found before being deactivated, because tag lookups only return active
						// objects; it stays hidden until a lock.
						EnemyCamera.SetActive(false);
				}	
		}




		void CustomUpdate () {
			
				if(!MainCamera.isActiveAndEnabled){
						MainCamera = Camera.main;
				}

				FindClosestEnemy();
			

				if(Target){

						ReticleState();
						
				}		

		}

		void DrawReticles() {
				ObjectsInRage = 0;
	
					// A destroyed enemy or one without ReticleState is skipped; the others still get
					// their reticles.
					foreach(GameObject enemy in Enemies) {
						if(enemy == null){
								continue;	
						}
						
						Vector3 pos = enemy.transform.position;
										tempScreenPosition =  MainCamera.WorldToScreenPoint(pos);
										// Screen points have their origin at the bottom left and
										// GUI rects at the top left, hence the flip.
										tempScreenPosition.y = Screen.height - tempScreenPosition.y;

	
								// Positive z means in front of the camera; a point behind it would
								// still project onto the screen.
								if(tempScreenPosition.z > 0f){
									ObjectsInRage += 1;		
										tempScreenPosition.z = 0f;

										Vector2 TempSize = ReticleSize ; 
										ReticleState RecState = enemy.GetComponent<ReticleState>();
	
										if(!RecState){
												continue;
										}

										Texture temporalTexture = NormalLocker;
										if(RecState.GetState() == 1){

												temporalTexture = PreLocker;
												
												// The locking reticle starts at screen centre;
												// LockOffset is the offset from the enemy that then
												// shrinks to zero.
												if(!isLocking){
															LockedPos = WindowsCenter;
															LockOffset = LockedPos - tempScreenPosition;

												}	
												
												if(isLocking){					

														// An enemy 200 px right of centre starts with offset
														// (-200, 0), which shrinks toward zero over about
														// LockingTime; under 5 px the lock completes.
														LockOffset = Vector3.SmoothDamp(LockOffset, Vector3.zero, ref velocity, LockingTime);
														LockedPos = tempScreenPosition + LockOffset;
													
														if(LockOffset.magnitude < 5f){
																Locked();
														}

																	GUI.DrawTexture(new Rect(LockedPos.x - TempSize.x * 0.5f,
																		 LockedPos.y - TempSize.y * 0.5f,
																																												 TempSize.x, TempSize.y), Locker, ScaleMode.StretchToFill,true);
												
												}
										
												if(SetLockingTrue){
														isLocking = true;
														SetLockingTrue = false;
												}
														
										}
				
				
										if(RecState.GetState() == 2){
												temporalTexture = Locker;


										}


										GUI.DrawTexture(new Rect(tempScreenPosition.x - TempSize.x * 0.5f,
																												 tempScreenPosition.y - TempSize.y * 0.5f,
																												TempSize.x, TempSize.y), temporalTexture, ScaleMode.StretchToFill,true);	
																			 
								}					
								

					}
		}

		/// <summary>
		/// Requests locking on every tick while the target is within EngageDistance, has a
		/// ReticleState and is not yet locked; leaving the window resets it to state 0, clears
		/// Target and tells EnemyCamera to reset.
		/// </summary>
		void ReticleState () {
		
					Vector3 distance = (Target.position) - (transform.position);
					float distanceFloat = distance.magnitude;

					if(distanceFloat < EngageDistance && TargetReticleState){ 
				
							if(!isLocked){
									SetLockingTrue = true;
									TargetReticleState.SetState(1);
							}

					}
			
					if(isOutOfWindow(Target.position)){
							
						if(TargetReticleState){
							TargetReticleState.SetState(0);
						}
								
							Target = null;
							
							if(EnemyCamera){ 
									EnemyCamera.SendMessage("ResetTarget");	
							}
							
							isLocked = false;
							
					}
	}
	void Locked(){
			TargetReticleState.SetState(2);
			isLocking = false;
			isLocked = true;
			if(Target && EnemyCamera){ 
					
					
					EnemyCamera.SetActive(true);
					EnemyCamera.SendMessage("SetTarget",Target);			
					
					
			}	
			
	}
		
		/// <summary>
		/// With no Target, clears the lock flags and keeps the in-window enemy with the smallest
		/// squared distance, which orders the same as true distance without a square root. A closer
		/// candidate lacking ReticleState ends the scan but stays as Target. With a Target held,
		/// only drops it when it leaves the window.
		/// </summary>
		Transform FindClosestEnemy() {
				float distance = Mathf.Infinity;
				Enemies = GameObject.FindGameObjectsWithTag("Enemy");
				Vector3 position = transform.position;
	
				if (Target == null){
						isLocked = false;
						isLocking = false;
						LockedPos = WindowsCenter;
						TargetReticleState = null;
			
						foreach(GameObject go in Enemies ){


							Vector3 targetpos = go.transform.position;
								if(!isOutOfWindow(targetpos)){
			
									Vector3 diff = targetpos - position;			
									float curDistance = diff.sqrMagnitude; 			
									if(curDistance < distance) {
											Target = go.transform;
											TargetReticleState = Target.GetComponent<ReticleState>();

										if(!TargetReticleState){
												return null;
										}
											
											distance = curDistance;			
									} 
								
				
								} 
						}
	
						
					}else if(Target != null){
		
						if(isOutOfWindow(Target.position)){ 
		
						
								if(TargetReticleState){
										TargetReticleState.SetState(0);
								}
							
							Target = null;
								
							if(EnemyCamera && EnemyCamera.activeSelf){ 
								EnemyCamera.SendMessage("ResetTarget");	
							}	
																
								}	
				
						}	
			
			return Target;
		}

		public Transform GetTargetLocked(){
				if(!Target){
						return null;
				}
	
				if(TargetReticleState && TargetReticleState.GetState() == 2 && isLocked){
						return Target;
				}
				return null;
	}

		/// <summary>
		/// Out when the viewport point lies outside the limits on x or y, or behind the camera;
		/// with limits 0.2..0.8 a point at x 0.9 is out.
		/// </summary>
		bool isOutOfWindow(Vector3 target) {
				bool result = false;
				Vector3 v = MainCamera.WorldToViewportPoint(target);

	
				if(v.x < LockedWindowMinLimit.x) {
						result = true;
				}

				if(v.x > LockedWindowMaxLimit.x){
						result = true;
				}

				if(v.y > LockedWindowMaxLimit.y){
						result = true;
				}

				if(v.y < LockedWindowMinLimit.y){
						result = true;
				}

				if(v.z < 0f){
						result = true;					
				}
				isOutOfWindowbool = result;
				return result;
		} 
	
		void OnGUI() {
				DrawReticles();
		}

}

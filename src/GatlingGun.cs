using UnityEngine;

public class GatlingGun : MonoBehaviour
{
	public AudioSource GatlingA;
	public AudioSource GatlingB;
	public AudioSource GatlingC;
	
	public virtual void FixedUpdate() {
		// Sends FireMachinegun to this object and its children on every physics step while the key
		// is held.
		if (Input.GetKey ("left shift")) {
			this.BroadcastMessage ("FireMachinegun");
		}
	}
	
	// The press and the release are read once per frame, as FixedUpdate may run zero or several
	// times in a frame.
	public virtual void Update() {
		if (Input.GetKeyUp ("left shift")) {
			this.GatlingA.Stop ();
			this.GatlingB.Play ();
		}
		
		// GatlingC is the start sound, GatlingA the loop, GatlingB the stop sound.
		if (Input.GetKeyDown ("left shift")) {
			this.GatlingA.Stop ();
			this.GatlingC.Play ();
			this.GatlingA.Play ();
		}
	}
	
	public virtual void Main() {}
}

using UnityEngine;

/// <summary>
/// A barrel of the gatling gun: each FireMachinegun that GatlingGun broadcasts fires one round from
/// where it sits, along its forward.
/// </summary>
public class MachineGun : MonoBehaviour
{
	public Rigidbody projectile;
	public float initialSpeed = 800.0f;
	
	public virtual void FireMachinegun() {
		Rigidbody round = Instantiate(projectile, transform.position, transform.rotation) as Rigidbody;
		round.velocity = transform.TransformDirection(new Vector3(0, 0, initialSpeed));
	}
}

using UnityEngine;

/// <summary>
/// Bomb that flies straight at a set point when it has one, explodes on its first hit and removes
/// itself after timeOut seconds either way.
/// </summary>
public class Bombs_SP : MonoBehaviour
{


    public Vector3 target;

    public GameObject explosion;

    public float timeOut = 1f;
    public float Rage = 50f;//damage area

    public float maxTargetDistance = 1000f;
    public float maxCorneringForce = 100;



    void Start()
    {

        //autodestruction timer if did not fall
        Invoke("Kill", timeOut);
    }

    public void SetTarget(Vector3 _target)
    {
        target = _target;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Hits between bombs are ignored by object name, so this only matches clones of a prefab
        // named "Bombs".
        if (collision.gameObject.name == "Bombs(Clone)")  //do not cllapse with other bombs (nyore other bombs) 
            return;

        // Rotate the object so that the y-axis faces along the normal of the surface
        ContactPoint contact = collision.contacts[0];
        // Turns the explosion so its up axis follows the surface normal at the point of impact.
        Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal); //get a rotation
        Vector3 pos = contact.point;

        //instantiate explosion block/model
        Instantiate(explosion, pos, rot);


        AreaDamageEnemies(contact.point, Rage, 100f);// create a damage zone



        Kill(); //destroy Bomb


    }

    void Kill()
    {
        ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
        if (emitter)
            emitter.emit = false;

        //detach childrens
        transform.DetachChildren();


        //Destroy
        Destroy(gameObject);
    }


    void AreaDamageEnemies(Vector3 location, float radius, float damage)
    {
        //overlap sphere at collision area
        Collider[] hitColliders = Physics.OverlapSphere(location, radius);
        foreach (var hitCollider in hitColliders)
        {
            // Damage falls off linearly with the distance from the blast, as a rocket's does.
            float distance = (location - hitCollider.transform.position).magnitude;
            float distancePercentage = Mathf.Max(0, 1 - (distance / radius));
            hitCollider.SendMessage("ApplyDamage", damage * distancePercentage, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FixedUpdate()
    {
        // Vector3.zero stands for no target, so a point exactly at the world origin can never be
        // aimed at.
        if (!GetComponent<Rigidbody>() || target == Vector3.zero)
            return;



		// Compute the distance and offset to the target
		Vector3 offsetToTarget = target - transform.position;


        // Speed toward the target is fixed at 500 whatever the distance, and the velocity is set
        // directly every physics step.
        Vector3 forceDir = offsetToTarget.normalized * 500;

		// figure out which way it should be facing
		Quaternion lookRotation = Quaternion.LookRotation(offsetToTarget);


        // With a factor of 50 * deltaTime the Slerp reaches the look rotation in any frame of 0.02
        // s or longer, so the bomb snaps to face the target.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 50 * Time.deltaTime);




        GetComponent<Rigidbody>().velocity = forceDir;






    }
}

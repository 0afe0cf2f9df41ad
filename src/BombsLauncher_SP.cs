using UnityEngine;

/// <summary>
/// Drops bombs from two mounts in turn; Fire picks the mount opposite the last one used, so left
/// and right alternate.
/// </summary>
public class BombsLauncher_SP : MonoBehaviour
{


    public Rigidbody projectile;
    public GUISkin skin;


    public GameObject BombtLeft; //bomb transforms (left and right)
    public GameObject BombtRight;


	private BombLeftShootTime LeftBombTime;   // reload time objects
	private BombRightShootTime RightBombTime;
	 
     


    

    public float initialSpeed = 500.0f;



    public Collider Acollider;  //aircraft collider


    public int ammoCount = 10;//bombs count (left and right)
    public int ammoCount2 = 10;

    //which bomb is the last lauchned: left =1   or rigth    is =2
    public int LastBomb = 1;

    public GameObject bSystem; // bomb adiming system


    /// <summary>
    /// The aiming system is shown only while this launcher is enabled and hidden again when it is
    /// disabled.
    /// </summary>
    void OnEnable()
    {
        if (bSystem)
        {
            bSystem.SetActiveRecursively(true);
        }
    }

    void OnDisable()
    {

        if (bSystem)
        {
            bSystem.SetActiveRecursively(false);
        }

    }
     

    void Awake()
    {
        // Both reload timers are read from the parent, so this object must sit under a parent that
        // carries them or Fire1 and Fire2 will throw.
        LeftBombTime = gameObject.transform.parent.GetComponent<BombLeftShootTime>();
        RightBombTime = gameObject.transform.parent.GetComponent<BombRightShootTime>();
        // Overrides any inspector value; a scene with no object tagged "BombAmingSystem" leaves
        // this null and firing then throws.
        bSystem = GameObject.FindWithTag("BombAmingSystem");
    }
     


    void Fire()
    {
        // LastBomb 2 means the left mount fired last, so the right one fires now; any value other
        // than 1 or 2 fires nothing.
        if (LastBomb == 2) { Fire1(); }
        else if (LastBomb == 1) { Fire2(); }
    }
     

    void Fire1()
    {
        // When the right mount is still reloading nothing happens and LastBomb keeps its value, so
        // the next Fire tries the right side again.
        if (RightBombTime.canShoot())//reload check
        {



            Rigidbody instantiatedProjectile = Instantiate(projectile, BombtRight.transform.position,
                                                  BombtRight.transform.rotation)
                													as Rigidbody;

            // Give the bomb an initial velocity along the local
            // z-axis of the bomb mount. Transform the direction from
            // local to world space using TransformDirection()
            instantiatedProjectile.velocity = BombtRight.transform.TransformDirection(new Vector3(0, 0, initialSpeed));

            Bombs_SP BombObj = instantiatedProjectile.GetComponent<Bombs_SP>();

			  //get Aiming System created bomb target 
			 // create self-guided bombs if target is not NULL
           Vector3 targetObj = bSystem.GetComponent<BombAimingSystem>().getBombTarget();

            // A zero target means no aim point; the bomb then just falls with its launch velocity.
            if ((BombObj != null) && (targetObj!= Vector3.zero))
                BombObj.SetTarget(targetObj);

             

            // Ignore collisions between the missile and the shooter
            if (instantiatedProjectile.GetComponent<Collider>() != null)
                Physics.IgnoreCollision(instantiatedProjectile.GetComponent<Collider>(), Acollider);


			//time for reloading the bombs
			RightBombTime.setTime(Time.time);

            // The counter is only decreased here and is not checked before firing, so it can go
            // below zero.
            ammoCount -= 1;  //decrease bombs capacity

            // Marks the right side as used so the next Fire call goes to the left mount.
            LastBomb = 1;
        }

    }

    void Fire2()
    {

        // Mirror of Fire1 for the left mount and its own reload timer.
        if (LeftBombTime.canShoot())//check reload timer
        {

            Rigidbody instantiatedProjectile = Instantiate(projectile, BombtLeft.transform.position,
                                                  BombtLeft.transform.rotation)
                													as Rigidbody;

            // Give the bomb an initial velocity along the local
            // z-axis of the bomb mount. Transform the direction from
            // local to world space using TransformDirection()
            instantiatedProjectile.velocity = BombtLeft.transform.TransformDirection(new Vector3(0, 0, initialSpeed));

            Bombs_SP BombObj = instantiatedProjectile.GetComponent<Bombs_SP>();


			//get Aiming System created bomb target 
			// create self-guided bombs if target is not NULL
            Vector3 targetObj = bSystem.GetComponent<BombAimingSystem>().getBombTarget();


            if ((BombObj != null) && (targetObj != Vector3.zero))
                BombObj.SetTarget(targetObj);

            // Ignore collisions between the missile and the shooter
            if (instantiatedProjectile.GetComponent<Collider>() != null)
                Physics.IgnoreCollision(instantiatedProjectile.GetComponent<Collider>(), Acollider);



			//time for reloading the bombs
			LeftBombTime.setTime(Time.time);

            ammoCount2 -= 1;




            // Marks the left side as used so the next Fire call goes to the right mount.
            LastBomb = 2;
        }

    }



    void OnGUI()
    {
    }
}

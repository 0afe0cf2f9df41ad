/*
 * Force-based flight model: each physics step converts the Rigidbody velocity into the aircraft's
 * local frame. It then applies gravity by hand, lift on each wing and at the nose, drag split
 * between the centre and a point behind it, and forward thrust. Update handles key presses for the
 * afterburner and the mouse-steering toggle, while FixedUpdate reads the axes, so throttle and
 * Afterburner are shared between the two. vel holds the computed speed, and SpeedOnGUI holds half
 * of the previous step's value.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class FlyScript : MonoBehaviour
{





    public GUISkin skin;



    private Vector3 gravity;
    public AudioSource Audio;
    public float SpeedOnGUI;

    public bool mouseSteer;

    private float roll;
    private float pitch;

    public float positiony;



    private Vector3 centre = new Vector3(0, -0.0f, 0);
    private Vector3 tUwd = new Vector3(0, 0, -5);
    /// <summary>
    /// Per-axis drag coefficients in local space (x sideways, y vertical, z forward); the braking
    /// set is larger on every axis.
    /// </summary>
    private Vector3 tDrag = new Vector3(300, 2000, 75);
    private Vector3 tDragBreak = new Vector3(1200, 5000, 450);


    public float power = 100000f;
    public float power_Off = 1000f;
    public float power_On = 50000f;

    public float vel = 0.0f;

    public float maxSpeed = 533.3333f;
    public float Afterburner = 1f;

    public float Afterburner_val = 1f;
    public float Afterburner_nor = 1f;

    public float sensitiveX = 10.001f;
    public float sensitiveY = 0.055f;
    public float throttle = 100.0f;
    private float liftConst = 1f;
    private float liftBrkConst = 4f;
    public int sensTimonE = 5;
    public int sensTimonW = -5;
    public float sensElev = -0.3f;
    public float sensAler = 0.3f;
    public float valorLift = 2.5f;

    private Vector3 f;
    private Vector3 v;
    public float prueba;



    void Start()
    {
        gravity = GetComponent<Rigidbody>().mass * Physics.gravity;
        GetComponent<Rigidbody>().centerOfMass = centre;
        GetComponent<Rigidbody>().inertiaTensor = new Vector3(1000, 4800, 500);


        // Gives a one-off thrust push at spawn; throttle is still its inspector value here, so
        // with defaults the factor is 100 / 4 = 25 times a cap of power × 5 = 500000.
        v = Quaternion.Inverse(transform.rotation) * GetComponent<Rigidbody>().velocity;
        f = v.y * tUwd;
        f.z += throttle / 4 * Mathf.Clamp(power * ((maxSpeed - v.z) * maxSpeed), 0, power * 5);
        GetComponent<Rigidbody>().AddRelativeForce(f);

    }


    float Lift(float pitch, float roll, bool brk)
    {
        // Wing lift factor: with roll 0.15, one wing gets 1 × (1 + 0.045) = 1.045 and the other,
        // called with -roll, gets 0.955, so unequal lift rolls the aircraft; braking multiplies
        // both by four.
        if (brk) return (liftBrkConst * (1F + roll * 0.3F));
        else return (liftConst * (1F + roll * 0.3F));
    }

    float Lift2(float pitch, float roll, bool brk)
    {
        // Nose lift factor: with no pitch input it is -0.36, a steady downward pull at the nose,
        // and pitch -0.15 makes it -0.51.
        if (brk) return (liftBrkConst * (pitch - 0.36F));
        else return (liftConst * (pitch - 0.36F));
    }

    // Key presses and releases are read once per frame here, as FixedUpdate may run zero or
    // several times in a frame.
    void Update()
    {
        if (Input.GetKeyDown(","))
        {
            mouseSteer = !mouseSteer;
            Cursor.visible = !mouseSteer;
        }

        if (Input.GetKeyDown("w"))
        {
            throttle = 1f; //Increase throttle to 100%
            // Each press multiplies Afterburner by Afterburner_val, which leaves it at 1 when both
            // are at their default of 1.
            Afterburner = Afterburner * Afterburner_val;

        }

        if (Input.GetKeyUp("w"))
        {

            Afterburner = Afterburner_nor;

        }
    }

    void FixedUpdate()
    {
        positiony = transform.position.y;
        // Above height 5200 the thrust cap drops from power_On to power_Off, which is 50000 to
        // 1000 with defaults.
        if (positiony >= 5200)
        {
            power = power_Off;


        }
        else
        {
            power = power_On;

        }



        if (mouseSteer)
        {
            roll = 0.4F * (sensAler * CrossPlatformInputManager.GetAxis("Mouse X"));

            pitch = 0.4F * (sensElev * CrossPlatformInputManager.GetAxis("Mouse Y"));

            transform.Rotate(Vector3.up * CrossPlatformInputManager.GetAxis("Horizontal") * sensTimonE * Time.deltaTime);

            float throt = CrossPlatformInputManager.GetAxis("Vertical");

            if (throt > 0)
            {
                throttle = 1f; //Increase throttle to 100%
                // Pushing the Vertical axis raises the thrust cap: throt 0.5 gives Afterburner
                // 1.5, so the cap becomes power × 1.5.
                Afterburner = Afterburner_val + throt;
            }
            else
            {

                Afterburner = Afterburner_nor;

            }






        }
        else
        {
            roll = (sensAler * Input.GetAxis("Horizontal")) / 2;
            pitch = (sensElev * Input.GetAxis("Vertical")) / 2;
        }


        if (Input.GetKey("q"))
        {
            transform.Rotate(Vector3.up * Time.fixedDeltaTime * sensTimonW);
        }

        if (Input.GetKey("e"))
        {
            transform.Rotate(Vector3.up * Time.fixedDeltaTime * sensTimonE);
        }


        // Clamping turns the starting throttle of 100 into full throttle, 1.
        throttle = Mathf.Clamp(throttle, 0, 1);
        v = Quaternion.Inverse(transform.rotation) * GetComponent<Rigidbody>().velocity * 1.1F;
        // Holding s brakes; flying backward also counts as braking.
        bool breaking = (Input.GetKey("s") || v.z < 0);
        SpeedOnGUI = vel * 0.5f;


        // Vertical local speed feeds back into forward force: a v.y of 10 gives an f.z of -50.
        f = v.y * tUwd;
        // Thrust is throttle × power × (maxSpeed - v.z) × maxSpeed, capped at power × Afterburner;
        // nearly any speed below maxSpeed hits the cap, and at or above maxSpeed the term is zero
        // or negative, so it clamps to no thrust.
        f.z += throttle * Mathf.Clamp(power * ((maxSpeed - v.z) * maxSpeed), 0, power * Afterburner); // tunning forward speed
        Vector3 drag = Vector3.Scale(v, breaking ? tDragBreak : tDrag);



        GetComponent<Rigidbody>().AddForceAtPosition(gravity, GetComponent<Rigidbody>().worldCenterOfMass + transform.up * -0.1f);




        GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0, v.z * v.z * Lift(pitch, roll, breaking), 0),
            GetComponent<Rigidbody>().worldCenterOfMass + transform.up * 0f + transform.forward * 0f - transform.right * 1F);

        GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0, v.z * v.z * Lift(pitch, -roll, breaking), 0),
            GetComponent<Rigidbody>().worldCenterOfMass + transform.up * 0f + transform.forward * 0f + transform.right * 1F);


        GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0, v.z * v.z * Lift2(pitch, roll, breaking), 0),
            GetComponent<Rigidbody>().worldCenterOfMass + transform.up * 0f + transform.forward * valorLift);

        GetComponent<Rigidbody>().AddRelativeForce(-drag / 2F);
        // The same drag also acts one unit behind the centre of mass, where its torque tends to
        // turn the nose toward the direction of travel.
        GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * -drag, GetComponent<Rigidbody>().worldCenterOfMass + transform.forward * -1F);
        GetComponent<Rigidbody>().AddRelativeForce(f);
        // v already carries a factor of 1.1, so vel is 1.1 × 3.6 = 3.96 times the Rigidbody speed.
        vel = v.magnitude * 3.6f;

    }



}

/*
 * Arcade flight that turns the transform directly instead of applying forces. Each physics step
 * reads keyboard axes or touch, and sets the elevator, aileron and rudder models around their
 * starting angles to mirror the input. It then pitches and rolls the aircraft within LimitPitch
 * and LimitRoll, yaws it in proportion to its bank, and sets the Rigidbody velocity to throttle
 * along its nose. GetBlobShadowY returns the heading recorded at the start of each step.
 */
using UnityEngine;

public class FlightArcadeControl : MonoBehaviour
{
    public Transform ElevTransform;
    public Transform AilTransformLeft;
    public Transform AilTransformRight;
    public Transform TimTransform;

    public bool Stoplane; //Contrl de si el avión destila en vuels
    public bool KeyboarControl; //Control para android

    //Valor constiture del Filtro pasa baja
    public float LowPassFilterFactor = 0.04f;






    private float yaw;
    private float roll;
    private float pitch;
    private float Altitude;
    private float vel;
    private Vector3 AilLeftInitialPos = Vector3.zero;
    private Vector3 AilRightInitialPos = Vector3.zero;
    private Vector3 ElevInitialPos = Vector3.zero;
    private Vector3 TimInitialPos = Vector3.zero;
    public float throttle = 100.0f;



    //-- FAKE PHYSICS
    public bool isControllerEnabled = true;
    private float RotationZValue;
    private float RotationXValue;



    public float LimitRoll = 70.0f;
    public float LimitPitch = 60.0f;
    public int sensTimonE = 5;
    public int sensTimonW = -5;
    public float sensElev = -5.3f;
    public float sensAler = 0.3f;
    private float blobShadow;


    // Use this for initialization
    void Start()
    {
        // The surface models keep these x and y angles; only their local z angle is overwritten
        // each step.
        AilLeftInitialPos = AilTransformLeft.localEulerAngles;
        AilRightInitialPos = AilTransformRight.localEulerAngles;
        ElevInitialPos = ElevTransform.localEulerAngles;
        TimInitialPos = TimTransform.localEulerAngles;


        if (Application.platform == RuntimePlatform.Android)
        {
            KeyboarControl = false;
        }

    }


    void FixedUpdate()
    {
        blobShadow = transform.eulerAngles.y;


        Altitude = transform.position.y;


        Vector3 HTouch = Vector3.zero;


        //IF NOT Touchpad/WII movements, than use keyboard movements 



        if (isControllerEnabled)
        {

            //Give Roll to the mounth when is Touch, not mouse posititon 
            if (KeyboarControl)
            {
                // At full stick this gives roll 0.3 × 1 × 0.5 = 0.15 and pitch -5.3 × 1 × 0.5 =
                // -2.65.
                roll = sensAler * Input.GetAxis("Horizontal") * 0.5f;
                pitch = sensElev * Input.GetAxis("Vertical") * 0.5f;
            }
            else
            {
                pitch = sensElev * HTouch.y;
                roll = sensAler * +HTouch.x;

            }







            //	YAW LEFT	
            if (Input.GetKey("q"))
            {
                transform.Rotate(Vector3.up * Time.fixedDeltaTime * sensTimonW, Space.World);

                yaw = sensTimonW;
            }




            //	YAW RIGHT
            if (Input.GetKey("e"))
            {
                transform.Rotate(Vector3.up * Time.fixedDeltaTime * sensTimonE, Space.World);

                yaw = sensTimonE;
            }

        }


        // Surface angles scale with input: pitch -2.65 gives an elevator angle of -2.65 × -15 ×
        // 0.04 = 1.59 degrees, and roll 0.15 gives ailerons of ±0.06 degrees, mirrored between the
        // wings.
        float elevTemp = (pitch * ((-15.0f) * LowPassFilterFactor));
        ElevTransform.localEulerAngles = new Vector3(ElevInitialPos.x, ElevInitialPos.y, elevTemp);

        float AilTemp = (roll * (10.0f * LowPassFilterFactor));
        AilTransformRight.localEulerAngles = new Vector3(AilRightInitialPos.x, AilRightInitialPos.y, AilTemp);
        AilTransformLeft.localEulerAngles = new Vector3(AilLeftInitialPos.x, AilLeftInitialPos.y, -AilTemp);

        float TimTemp = (yaw * (2.0f * LowPassFilterFactor));
        TimTransform.localEulerAngles = new Vector3(TimInitialPos.x, TimInitialPos.y, TimTemp);





        // Clearing yaw centres the rudder on the next step unless q or e is still held.
        yaw = 0;


        RotationZValue = transform.localEulerAngles.z;

        RotationXValue = transform.localEulerAngles.x;
        // localEulerAngles run from 0 to 360, so a bank of 350 becomes -10, and a pitch of 350
        // becomes -10, before they are compared with the limits.
        if (RotationZValue > 180)
            RotationZValue -= 360;
        if (RotationZValue < -180)
            RotationZValue += 180;

        if (RotationXValue > 90)
            RotationXValue -= 360;

        if (Stoplane)
            return;





        // Each direction of pitch is blocked only once its own limit is reached, so the aircraft
        // can still pitch back toward level; at full stick, pitch × sensElev is -2.65 × -5.3 ≈ 14
        // degrees per second.
        if (RotationXValue > -LimitPitch)
        {
            if (pitch > 0)
                transform.Rotate(Vector3.right * Time.fixedDeltaTime * (pitch * sensElev));
        }


        if (RotationXValue < LimitPitch)
        {
            if (pitch < 0)
                transform.Rotate(Vector3.right * Time.fixedDeltaTime * (pitch * sensElev));
        }




        if (RotationZValue < LimitRoll)
        {
            if (roll < 0)
                transform.Rotate(Vector3.forward * Time.fixedDeltaTime * -(sensAler * roll));
        }

        if (RotationZValue > -LimitRoll)
        {
            if (roll > 0)
                transform.Rotate(Vector3.forward * Time.fixedDeltaTime * -(sensAler * roll));

        }



        // Banking turns the aircraft: a 30 degree bank yaws it about world up at -30 degrees per
        // second.
        transform.Rotate(Vector3.up * Time.fixedDeltaTime * -RotationZValue, Space.World);






        if (isControllerEnabled)
            GetComponent<Rigidbody>().velocity = transform.forward * throttle;





    }


    public float GetBlobShadowY()
    {

        return blobShadow;
    }
}

/*
 * Turns an aircraft's control surfaces every frame from player input: the Ail surfaces from the
 * Horizontal axis, the elevators from Vertical, and the Tim surfaces from the q and e keys. Start
 * records each bound transform's rest rotation. Update then sets each surface to its rest rotation
 * times an offset about a local axis, so angles never build up from frame to frame. Any transform
 * left unassigned is skipped.
 */
using UnityEngine;


public class Surfaces : MonoBehaviour
{
	float yaw = 0.0f;
	float roll = 0.0f;
	float pitch = 0.0f;
	float timAngleLeft = 0.0f;
	float timAngleRight = 0.0f;
	float AngleVelLeft = 0.0f;
	float AngleVelRight = 0.0f;

	Quaternion AilLeftInitialRot = Quaternion.identity;
	Quaternion AilRightInitialRot = Quaternion.identity;
	Quaternion ElevLeftInitialRot = Quaternion.identity;
	Quaternion ElevRightInitialRot = Quaternion.identity;
	Quaternion TimLeftInitialRot = Quaternion.identity;
	Quaternion TimRightInitialRot = Quaternion.identity;

	public float sensElev = -5.3f;
	public float sensAler = 0.3f;
	public float sensTim = 2.0f;
	public int sensTimonE = 5;
	public int sensTimonW = -5;

	//  The amount of smoothing to apply to the Rudder control.  0 = no smoothing.  1 = full smoothing
	public float SmoothAngle = 0.3f;

    //  external bindings to other game objects.
    public Transform ElevTransformLeft, ElevTransformRight;
    public Transform AilTransformLeft, AilTransformRight;
    public Transform TimTransformLeft, TimTransformRight;

	// Use this for initialization
	void Start () 
	{
        // Rest rotations let Update apply absolute offsets; an unassigned surface keeps identity
        // here and is skipped later.
        if (AilTransformLeft)
        {
		    AilLeftInitialRot = AilTransformLeft.localRotation;
        }

        if (AilTransformRight)
        {
		    AilRightInitialRot = AilTransformRight.localRotation;
        }

        if (ElevTransformLeft)
        {
		    ElevLeftInitialRot = ElevTransformLeft.localRotation;
        }

        if (ElevTransformRight)
        {
		    ElevRightInitialRot = ElevTransformRight.localRotation;
        }

        if (TimTransformLeft)
        {
		    TimLeftInitialRot = TimTransformLeft.localRotation;
        }

        if (TimTransformRight)
        {
		    TimRightInitialRot = TimTransformRight.localRotation;
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
        // With sensAler at its default 0.3, full Horizontal input gives a roll of 0.15, which
        // becomes a 1.5 degree Ail turn below.
        roll = sensAler * Input.GetAxis("Horizontal") * 0.5f;
        // sensElev is negative: full Vertical input with the default −5.3 gives a pitch of −2.65.
        pitch = sensElev * Input.GetAxis("Vertical") * 0.5f;
		
		// e is checked second, so it wins when both keys are held; yaw is cleared at the end of
		// each frame, so the keys count only while held.
		if(Input.GetKey("q")) 	yaw = sensTimonW;
		if(Input.GetKey("e")) 	yaw = sensTimonE;

        if(ElevTransformLeft)
        {
            
            // rotate the elevator
		    var elevAngle = pitch * 10 * -1;
		    Quaternion e_rot = Quaternion.AngleAxis(-elevAngle, Vector3.right);
		    ElevTransformLeft.localRotation = ElevLeftInitialRot * e_rot;
        }

         if(ElevTransformRight)
        {
            
            // rotate the elevator
		    var elevAngle = pitch * 10 * -1;
		    Quaternion e_rot = Quaternion.AngleAxis(-elevAngle, Vector3.right);
		    ElevTransformRight.localRotation = ElevRightInitialRot * e_rot;
        }

		var angle = roll * 10;
		if(AilTransformRight)
		{
			Quaternion rrot = Quaternion.AngleAxis(angle, Vector3.right);
			AilTransformRight.localRotation = AilRightInitialRot * rrot;
		}
		
		if(AilTransformLeft)
		{
			// The left Ail turns by the same angle as the right one but in the opposite direction.
			Quaternion lrot = Quaternion.AngleAxis(-angle, Vector3.right); 
			AilTransformLeft.localRotation = AilLeftInitialRot * lrot;
		}

        if(TimTransformLeft)
        {
		    // Eases toward yaw × sensTim (±10 degrees with the defaults) over roughly SmoothAngle
		    // seconds. Each side keeps its own angle and velocity state.
		    timAngleLeft = Mathf.SmoothDampAngle(timAngleLeft, yaw * sensTim, ref AngleVelLeft, SmoothAngle);
		    Quaternion trot = Quaternion.AngleAxis(-timAngleLeft, Vector3.up);
		    TimTransformLeft.localRotation = TimLeftInitialRot * trot;
        }

        if(TimTransformRight)
        {
		    timAngleRight = Mathf.SmoothDampAngle(timAngleRight, yaw * sensTim, ref AngleVelRight, SmoothAngle);
		    Quaternion trot = Quaternion.AngleAxis(-timAngleRight, Vector3.up);
		    TimTransformRight.localRotation = TimRightInitialRot * trot;
        }

		// Clearing yaw lets the Tim surfaces ease back to rest once both keys are released.
		yaw = 0.0f;
	}
}

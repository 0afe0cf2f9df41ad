/*
 * Flies a rigidbody aircraft with hand-built forces worked out from its velocity in its own frame.
 * Update reads key toggles for mouse steering, throttle and afterburner. Each FixedUpdate turns
 * mouse or axis input into roll and pitch, then applies weight, two wing lifts, a forward lift,
 * drag and thrust. OnGUI prints speed and altitude.
 */
using UnityEngine;

public class JFly_MIRAGE2000RdkV3 : MonoBehaviour
{
	public GUISkin skin;
	public AudioSource Audio;
	private float SpeedOnGUI;
	private Vector3 centre = new Vector3(0, -0f, 0); // Алтернативный центр масс
	
	private Vector3 tUwd = new Vector3(0,0,-5); // Скорость вых. из штопора
	private Vector3 tDrag = new Vector3(300,2000,75); // Сопротивление
	private Vector3 tDragBreak = new Vector3(1200,5000,450); // Сопротивление при торможении
	
	private Vector3 gravity;
	
	public float power = 100000; // Макс тяга
	
	public float power_Off = 1000; // Малая тяга
	public float power_On  = 50000; // Полная тяга
	
	public float maxSpeed = 533.3333f; // Макс скорость = 1920 км/ч и делим на 3.6
	public float Afterburner = 1; // Форсаж
	public float Afterburner_val = 1; // Валор Форсажа
	public float Afterburner_nor = 1; // Норм 
	
	public float sensitiveX = 10.001f; // Мышь наклон по X
	public float sensitiveY = 0.055f; // Мышь наклон по Y
	
	private float liftConst = 1; // Подъемная сила
	private float liftBrkConst = 4; // Лифт при торможении
	
	private float roll;	// Крен
	private float pitch; // Тангаж
	private float positiony; // Позиция y
	
	public float vel;
	
	public int sensTimonE = 5;
	public int sensTimonW = -5;
	public float sensElev = -0.3f;
	public float sensAler = 0.3f;
	public float valorLift = 2.5f;
	
	public float throttle = 100;
	
	private Vector3 f;
	private Vector3 v;
	public float prueba;
	private bool mouseSteer;
	
	void Start ()
	{
		// Weight is cached once here and applied in FixedUpdate slightly below the centre of mass.
		gravity = GetComponent<Rigidbody>().mass * Physics.gravity;
		GetComponent<Rigidbody>().centerOfMass = centre;
		GetComponent<Rigidbody>().inertiaTensor = new Vector3(1000, 4800, 500);
		
		v = Quaternion.Inverse( transform.rotation ) * GetComponent<Rigidbody>().velocity;
		f = v.y * tUwd;
		// Throttle still holds its default 100 here, so the factor is 25. At rest the clamp gives
		// power*5 = 500000, so the push is 12500000 along z.
		f.z += throttle/4 * Mathf.Clamp( power * ( ( maxSpeed - v.z ) * maxSpeed ), 0, power*5 );
		GetComponent<Rigidbody>().AddRelativeForce( f );
	}
	
	/// <summary>
	/// Each wing's coefficient is the constant (4 when braking, else 1) times 1+0.3*roll. Called
	/// with roll and -roll, roll 1 gives 1.3 on one side and 0.7 on the other.
	/// </summary>
	float Lift(float pitch, float roll, bool brk)
	{
		if(brk)
			return liftBrkConst*(1+roll*0.3f);
		else
		return liftConst * (1+roll*0.3f);
	}
	
	/// <summary>
	/// Forward lift is the constant times pitch-0.36. Neutral pitch gives -0.36, or -1.44 when
	/// braking, and pitch 1 gives 0.64.
	/// </summary>
	float Lift2(float pitch, float roll, bool brk)
	{
		return ((brk)?(liftBrkConst):(liftConst)) * (pitch - 0.36f) ;
	}
	
	// Key presses and releases are read once per frame here, as FixedUpdate may run zero or
	// several times in a frame.
	void Update()
	{
		if( Input.GetKeyDown( "," ) )
		{
			mouseSteer = !mouseSteer;
			Cursor.visible = !mouseSteer;
		}
		
		if(Input.GetKeyDown("w")) {throttle = 1; Afterburner *= Afterburner_val; }
		if(Input.GetKeyUp("w")) {Afterburner = Afterburner_nor; }
		
		if(Input.GetKeyDown("s")) {Afterburner = Afterburner_nor; }
		if(Input.GetKeyUp("s")) {throttle = 1; Afterburner = Afterburner_nor; }
	}
	
	void FixedUpdate()
	{
		positiony = transform.position.y;
		if (positiony >= 5200)
		{
			power = power_Off;
		}
		else
		{
			power = power_On;
		}
		
		if( mouseSteer )
		{
			// Mouse roll and pitch build up across steps within -1..1, while axis steering sets
			// them fresh each step. A full Horizontal axis gives roll 0.15 with the default
			// sensAler.
			roll 	= Mathf.Clamp( roll + Input.GetAxis( "Mouse X" ) * sensitiveX, -1.0f, +1.0f);
			pitch	= Mathf.Clamp( pitch - Input.GetAxis( "Mouse Y" ) * sensitiveY, -1.0f, +1.0f);
		}
		else
		{
			roll = sensAler * Input.GetAxis( "Horizontal" )/2;
			pitch = sensElev * Input.GetAxis( "Vertical" )/2;
		}
		
		
		
		if(Input.GetKey("q")) transform.Rotate( Vector3.up * Time.fixedDeltaTime * sensTimonW);
		if(Input.GetKey("e")) transform.Rotate( Vector3.up * Time.fixedDeltaTime * sensTimonE);
		
		// Every throttle change is either 1 or clamped here, so throttle always stays
		// between 0 and 1.
		throttle = Mathf.Clamp( throttle, 0f, 1f );
		v = ( Quaternion.Inverse( transform.rotation ) * GetComponent<Rigidbody>().velocity )*1.1f;
		
		// Braking drag and lift apply while s is held, and also while flying backwards.
		bool brk = Input.GetKey("s") || v.z < 0;
		
		// vel is assigned at the end of this method, so the readout shows half of the previous
		// step's value.
		SpeedOnGUI = (vel*0.5f);
		
		f = v.y * tUwd;
		
		// Thrust is capped at power*Afterburner. With power_On and Afterburner 1 the cap is 50000,
		// reached once v.z is more than about 0.002 below maxSpeed. At or above maxSpeed the
		// thrust is 0.
		f.z += throttle * Mathf.Clamp(power * ((maxSpeed - v.z) * maxSpeed), 0, power*Afterburner);
		
		Vector3 dragVector = Vector3.Scale(v,brk?tDragBreak:tDrag);
		
		GetComponent<Rigidbody>().AddForceAtPosition(gravity,GetComponent<Rigidbody>().worldCenterOfMass+transform.up * -0.1f);
		// Each wing's lift grows with forward speed squared and acts one unit to its side, so
		// unequal lift from roll banks the aircraft.
		GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0,v.z*v.z* Lift(pitch,roll, brk), 0), GetComponent<Rigidbody>().worldCenterOfMass+transform.up * 0+transform.forward * 0-transform.right * 1);
		GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0,v.z*v.z* Lift(pitch,-roll, brk), 0),  GetComponent<Rigidbody>().worldCenterOfMass+transform.up * 0+transform.forward * 0+ transform.right * 1);
		GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation * new Vector3(0,v.z*v.z* Lift2(pitch,roll, brk), 0),  GetComponent<Rigidbody>().worldCenterOfMass+transform.up * 0+transform.forward * valorLift);
		
		GetComponent<Rigidbody>().AddRelativeForce(-dragVector/2);
		// Applying the full drag again one unit behind the centre of mass adds a turning force on
		// top of the half drag applied above.
		GetComponent<Rigidbody>().AddForceAtPosition(transform.rotation*-dragVector,  GetComponent<Rigidbody>().worldCenterOfMass + transform.forward * -1);
		GetComponent<Rigidbody>().AddRelativeForce(f);
		vel = v.magnitude * 3.6f; // Скорость в км/ч
	}
	
	
	void OnGUI(){
		GUI.skin = skin;
		GUI.contentColor = Color.white;
		
		GUI.Box(new Rect(Screen.width/2-198, Screen.height/2-35,80,20), "Km/h "+SpeedOnGUI.ToString("#."));
		
		GUI.Box(new Rect(Screen.width/2+135, Screen.height/2-35,80,20), "Alt. "+positiony.ToString("#."));
	}
}

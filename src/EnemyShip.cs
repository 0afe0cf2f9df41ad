using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Ship that moves toward waypoints and steers away from obstacles and from the other ships; it
/// stays idle until Initialize is called.
/// </summary>
public class EnemyShip : MonoBehaviour
{


    private MotherShip m_MotherShip;    
    public List<Transform> Ships;        //Donde guardaremos la lista de ships en la escena
	public List<Transform> Targets;        //Donde guardaremos la lista de ships en la escena
    private int CurrentTarget;//Ship objetivo al que se debe volver
	private bool Initialized;
	private Vector3 Distance;


    public float speed = 400f;   //velocidad de la embarcación

    public float MinDistanceToTarget = 20;   //Distancia mínima a la que se debe llegar de un objetivo

    public float LookAtRotSlerp = 3.0f; // velocidad de rotación

    public float sensorLength = 5;//Tamaño de los raycast
    public float frontSensorStartPoint = 2;//Punto de partida de los raycasts de desviación frontal (hacia la punta))
    public float frontSensorsAngle = 30; //Ángulo de inclinación
    public float frontSensorSideDist = 100; //Distancia de aviso de colisión

    public float AvoidVal = 0.5f;

    public float sidewaySensorLength = 50f;    //Distancia de aviso
//Evitar Ships
    public float MinDistanceToShips = 100f;  //Distancia mínima entre los Ships
    public float DistanceToShipsForce = 20f;    //Fuerza de alejamiento
    public float GoToPlayerTime = 60f; //Tiempo en el que Ships deja de hacer la ronda y vuelve a base

    private Vector3 TargetPosition = Vector3.zero;
    private Vector3 velocity = Vector3.zero; //auxiliary vector filter
    public float smoothTime = 0.3f;

    void Start()
	{
	}

	//Initialization
    public void Initialize(MotherShip mothership, List<Transform> _ships, List<Transform> _targets)
    {

        m_MotherShip = mothership;
        Ships = _ships;
        Targets = _targets;

		Initialized = true;

		// Every GoToPlayerTime seconds the ship is sent back to the first target, no matter where
		// it is on its path.
		InvokeRepeating ("GoToPlayer", GoToPlayerTime, GoToPlayerTime);
    }


    //El barco vuelve a la base (posición del primer target)
	private void GoToPlayer()
	{
		CurrentTarget = 0;
	}

	//Go towards the aim
	private Vector3 GoToTarget()
	{
		// Targets must hold at least one entry, otherwise indexing throws.
		Distance = Targets [CurrentTarget].position - transform.position;

		//If you pass the point, load the next objective
		if (Distance.magnitude > MinDistanceToTarget) {
			return Distance.normalized;
		} else {
			// On arrival the next waypoint is picked at random and may be the same one; the
			// direction returned is still the old distance, so the new target shows only from the
			// next frame.
			RandomPath();
		}

		return Distance.normalized;
	}

	//BODY ORIENTATION

	//Se encarga de detectar si hay algo por delante de la embarcación y desviarla (si lo hay y ninguna otra detección menos importante lo solicita, obviamente)
	private Vector3 FrontSensor()
	{
		//punto de inicio del Raycast, desde la punta hacia delante
		Vector3 posAux = transform.position;
		posAux += transform.forward * frontSensorStartPoint;


		RaycastHit _hit;

		// Probes sensorLength straight ahead from a point ahead of the nose.
		if (Physics.Raycast(posAux, transform.forward, out _hit, sensorLength))
		{
			Debug.DrawLine(posAux, _hit.point, Color.red);

			// Returns a backward weight of one half; Update multiplies the whole sum by speed, so
			// the ship slows to half its speed.
			return -transform.forward * 0.5f;
		}

		return Vector3.zero;
	}




	//Prevenir colisiones a ambos lados
	private Vector3 SideSensors()
	{
		// avoidKind is counted but never read.
		int avoidKind = 0; //0: nothing to the right, 1: something to the right (always turn left)
		float avoidSensitivity = 0.0f; //Sensibility to side deviation points
		Vector3 posAux = Vector3.zero;

		RaycastHit hit;

		Vector3 sensorStartDir1 = Quaternion.AngleAxis (frontSensorsAngle, transform.up) * transform.forward;
		Vector3 sensorStartDir2 = Quaternion.AngleAxis (-frontSensorsAngle, transform.up) * transform.forward;
		Vector3 avoidPathVector = Vector3.zero;

		posAux = transform.position;
		posAux += transform.right * frontSensorSideDist;
		//RIGHT SENSOR AVOIDANCE
		if (Physics.Raycast(posAux, sensorStartDir1, out hit, sensorLength))
		{
			// Terrain hits are ignored so that the ground itself never turns the ship aside.
			if(hit.transform.tag != "Terrain")	//No crear líneas de desorientación si se trata del propio terreno
			{
				// avoidSensitivity adds up over all four sensors, so the size and sign of each
				// push depend on which sensors fired before it.
				avoidSensitivity -= AvoidVal;
				avoidKind ++;

				Debug.DrawLine(posAux, hit.point, Color.white);
				avoidPathVector += transform.right*avoidSensitivity;
			}
		}

		//LEFT SENSOR AVOIDANCE
		posAux = transform.position;
		posAux += transform.forward * frontSensorStartPoint;
		posAux -= transform.right * frontSensorSideDist;
		if (Physics.Raycast (posAux, sensorStartDir2, out hit, sensorLength))
		{
			if(hit.transform.tag != "Terrain")
			{
				avoidKind ++;


				avoidSensitivity += AvoidVal;
				Debug.DrawLine(posAux, hit.point, Color.white);

				avoidPathVector += transform.right*avoidSensitivity;
			}
		}

		//SIDEWAYS SENSORS
		posAux = transform.position;
		posAux += transform.forward * frontSensorStartPoint;
		if (Physics.Raycast (posAux, transform.right, out hit, sidewaySensorLength))
		{
			if(hit.transform.tag != "Terrain")
			{
				avoidKind ++;

				avoidSensitivity -= AvoidVal;
				Debug.DrawLine(posAux, hit.point, Color.white);

				avoidPathVector += transform.right*avoidSensitivity;
			}

		}
		if (Physics.Raycast(posAux, -transform.right, out hit, sidewaySensorLength))
		{
			if(hit.transform.tag != "Terrain")
			{
				avoidKind ++;

				avoidSensitivity += AvoidVal;
				Debug.DrawLine(posAux, hit.point, Color.white);

				avoidPathVector += transform.right*avoidSensitivity;
			}
		}
		return avoidPathVector;
	}

	//Evita caer al agua
	private Vector3 DownSensor()
	{
		//punto de inicio del Raycast, desde la punta hacia abajo
		Vector3 posAux = transform.position;
		posAux += transform.forward * frontSensorStartPoint;


		RaycastHit _hit;

		if (Physics.Raycast(posAux, -transform.up, out _hit, sensorLength*0.1f))
		{
			Debug.DrawLine(posAux, _hit.point, Color.red);

			return transform.up;
		}

		return Vector3.zero;
	}



	//Evita que los Ships colisionen entre sí
	private Vector3 AvoidShips()
	{
		Vector3 _avoid = Vector3.zero;

		// The ship finds itself in the list by position; another ship at the exact same position
		// is skipped as well.
		foreach (Transform ship in Ships)
		{
			if (ship.transform.position != transform.position)
			{
				if ((ship.transform.position - transform.position).magnitude < MinDistanceToShips)
				{
					// The push falls with distance: a ship 10 units away pushes nine times harder
					// than one 90 units away.
					Vector3 offset = ship.transform.position - transform.position;
					_avoid -= offset / offset.sqrMagnitude;
				}
			}
		}

		return _avoid * DistanceToShipsForce;
	}

	//Próximo target
	private void NextTarget()
	{
		CurrentTarget ++;

		if (CurrentTarget >= Targets.Count)
		{
			CurrentTarget = 0;
		}
	}

	//El siguiente target es aleatorio
	private void RandomPath()
	{
		// Random.Range with integer bounds excludes the maximum, so the index stays in 0 to Count
		// - 1.
		CurrentTarget = Random.Range (0, Targets.Count);
	}

	void OnDisable()
	{
	}


    private void RemoveMe()
    {

        m_MotherShip.RemoveShip(transform);
    }



	void Update()
	{
		if (!Initialized) 
			return;

		//-- Calcular direcciones deseadas

		//GoToTarget
		var tarDir = GoToTarget();



		//Seguir el terreno
		var downDir = DownSensor();


		//Rectificar desviación lateral
		var avoidDir = SideSensors();


		//Evitar otros ships
		var avoidShipsDir = AvoidShips();


		//evitar colisiones frontales
			var frontDir = FrontSensor();



		// Smooths the wanted direction over smoothTime seconds so that waypoint changes do not
		// turn the ship at once.
		TargetPosition = Vector3.SmoothDamp(TargetPosition, tarDir, ref velocity, smoothTime);

		var dir = TargetPosition + downDir + avoidDir + avoidShipsDir + frontDir;


		// All the steering terms are added and then multiplied by speed, so the avoidance values
		// work as direction weights.
		transform.GetComponent<Rigidbody>().velocity = dir * speed;




      
		// If dir is zero LookRotation has no direction and the rotation stays as it is.
		var rotGoal = Quaternion.LookRotation(dir);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotGoal, Time.deltaTime * LookAtRotSlerp);

       


	}



   


}

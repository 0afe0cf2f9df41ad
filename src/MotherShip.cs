/*
 * Spawns enemy ships in waves and tracks them. Start gathers targets: the Player-tagged object,
 * plus each transform under the WayPoints-tagged object that is not itself so tagged. It then
 * calls AddShip every SpawnTime seconds, and each ship gets this spawner plus the Ships and
 * Targets lists. RemoveShip counts a kill and schedules the next wave.
 */
using UnityEngine;
using System.Collections.Generic;

public class MotherShip : MonoBehaviour {
	public GameObject ShipPrefab;
	
	public List<Transform> Ships;
	public List<Transform> Targets;
	
	private Transform Player;
	
	public float SpawnTime = 3;
	public int ShipsToSpawn = 3;
	public float NextSpawnTine = 120;
	public Transform SpawnPosition;
	
	private int CurrentShipNum;
	
	private GameManager m_GameManager;
	
	private GameObject WayPoints;
	public bool RandomPosition;
	
	void Start () {
		Ships = new List<Transform>();
		
		if(ShipsToSpawn > 0)
			InvokeRepeating("AddShip", SpawnTime, SpawnTime);
		
		GetPath();
		// Integer Random.Range excludes its maximum, so each coordinate falls between -100 and 99.
		// The result is used only when RandomPosition is set.
		float x_pos = Random.Range(-100, 100);
		float z_pos = Random.Range(-100, 100);
		
		if(RandomPosition) 
			transform.position = new Vector3(x_pos,transform.position.y,z_pos);
		m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	void GetPath()
	{
		if(Player == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if(player != null)
			{
				Player = player.transform;
				Targets.Add(Player);
			}
		}
		
		WayPoints = GameObject.FindGameObjectWithTag("WayPoints");
		
		Transform[] EnemyShips = WayPoints.GetComponentsInChildren<Transform>();
		
		for(int i= 0; i < EnemyShips.Length; i++)
		{
			if(EnemyShips[i].gameObject.tag != "WayPoints")
			{
				Targets.Add(EnemyShips[i].transform);
			}
		}
	}
	
	void AddShip()
	{
		// The SphereCollider stays a trigger while a wave spawns and turns solid 2 seconds after
		// the wave fills.
		GetComponent<SphereCollider>().isTrigger = true;
		GameObject Ship = Instantiate(ShipPrefab,SpawnPosition.position, Quaternion.identity) as GameObject;
		Ship.name = "Enemy_Ship"+CurrentShipNum;
		Ships.Add(Ship.transform);
		
		EnemyShip m_EnemyShip = Ship.GetComponent<EnemyShip>();
		{
			m_EnemyShip.Initialize(this,Ships, Targets);
		}
		
		CurrentShipNum++;
		
		// Once a wave is full, spawning stops until RemoveShip loses a ship: the next wave starts
		// NextSpawnTine seconds later and repeats at SpawnTime until the wave is full again.
		if(CurrentShipNum >= ShipsToSpawn)
		{
			Invoke("DisableTrigger", 2);
			CancelInvoke("AddShip");
		}
	}
	
	void DisableTrigger()
	{
		GetComponent<SphereCollider>().isTrigger = false;
	}
	
	public void RemoveShip(Transform _ship)
	{
		for(int i =0; i < Ships.Count; i++)
		{
			// Unity objects that were destroyed report Equals(null) as true, so such entries are
			// skipped.
			if( !Ships[i].Equals(null) && Ships[i].transform == _ship)
			{
				if(m_GameManager.isGameOver) return;
				m_GameManager.AddShipsDestroyed();
				Ships.Remove(_ship);
				CurrentShipNum--;
				// Checking IsInvoking means several losses in a row schedule only one wave.
				if(!IsInvoking("AddShip"))
					InvokeRepeating("AddShip", NextSpawnTine, SpawnTime);
			}
		}
	}
}

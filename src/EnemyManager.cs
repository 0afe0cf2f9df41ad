/*
 * Spawns enemies from a prefab and keeps a pool of target objects that callers draw from at
 * random. Awake starts a repeating timer that spawns one enemy per tick until EnemyNum have been
 * made. Each spawn raises EnemiesCreatedEvent with the newly spawned objects. The target pool
 * comes either from the children of Field (AddField) or from 20 generated points around this
 * object (CreateField). InitializeAndCreateFirstWave picks between them using _CreateField.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void EnemiesCreated(List<GameObject> enemyList);

public class EnemyManager : MonoBehaviour {
	static EnemyManager instance;
	
    public event EnemiesCreated EnemiesCreatedEvent;
	
	public List<GameObject> targets;

    public List<GameObject> enemies;
    public GameObject playerCraft;
    public GameObject enemyPrefab;
    public Transform SpawnPosition;
    public Transform Field;
    private int CurrentEnemyNum = 0;
	
	//debug field
	public bool _CreateField = false;
	public bool debug = true;
	
	public float fieldWidth = 150;
    public int EnemyNum = 1;
    public float SpawnTime = 3.0f;
	
	public static EnemyManager Instance{
		get{ return instance; }
	}
	
	public void Awake(){
		instance = this;
        // The first spawn happens after SpawnTime seconds, then one more every SpawnTime. For
        // example, EnemyNum 3 with 3.0 spawns at 3, 6 and 9 s.
        InvokeRepeating("CreateEnemy", SpawnTime, SpawnTime);
	}

    public void InitializeAndCreateFirstWave()
    {
        if (_CreateField)
        {
            CreateField();
        }
        else
        {
            AddField();
        }
    }
    void CreateEnemies(int count)
    {
        enemies = new List<GameObject>();

        for (int i = 0; i < count; i++)
        {

            GameObject enemyObj = Instantiate(enemyPrefab, SpawnPosition.position, Quaternion.identity) as GameObject;
            enemyObj.name = "Enemy_" + i;
            enemies.Add(enemyObj);
            Enemy enemy = enemyObj.GetComponent<Enemy>();
            enemy.Initialize();
        }
        if (EnemiesCreatedEvent != null)
        {
            EnemiesCreatedEvent(enemies);
        }
    }
    void CreateEnemy()
    {
        // The list is replaced on every spawn, so subscribers receive only the enemy made in this
        // call.
        enemies = new List<GameObject>();
        GameObject enemyObj = Instantiate(enemyPrefab, SpawnPosition.position, Quaternion.identity) as GameObject;
        enemyObj.name = "Enemy_" + CurrentEnemyNum;
        enemies.Add(enemyObj);
        Enemy enemy = enemyObj.GetComponent<Enemy>();
        enemy.Initialize();
        
        CurrentEnemyNum++;
        // The count is checked after incrementing. With EnemyNum 1, the first spawn cancels the
        // timer.
        if (CurrentEnemyNum >= EnemyNum)
        {
            CancelInvoke("CreateEnemy");
        }
        
        if (EnemiesCreatedEvent != null)
        {
            EnemiesCreatedEvent(enemies);
        }
    }

    public List<GameObject> GetTargets(int count)
    {
        int randInt;
        int prevRandInt = 0;
        List<GameObject> _targets = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            randInt = Random.Range(0, targets.Count);
            // Rerolls so the same index never appears twice in a row when more than one target
            // exists. Since prevRandInt starts at 0, the first pick also avoids index 0. Indexes
            // may still repeat non-adjacently, for example 2, 0, 2. An empty targets list makes
            // the indexing throw.
            while (randInt == prevRandInt && targets.Count > 1)
            {
                randInt = Random.Range(0, targets.Count);
            }
            prevRandInt = randInt;
            _targets.Add(targets[randInt]);
        }

        return _targets;
    }
    public void AddField()
    {
        targets = new List<GameObject>();
        var arr = Field.GetComponentsInChildren<Transform>();
        for (int i = 0; i < arr.Length; i++)
        {
            // GetComponentsInChildren includes Field's own transform, so it is skipped. Deeper
            // descendants are still added.
            if (arr[i] != Field)
            {
                targets.Add(arr[i].gameObject);
            }
        }

    }
    public void CreateField()
    {
        targets = new List<GameObject>();
        GameObject target;
        for (int i = 0; i < 20; i++)
        {
			if(debug){
				target = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				// Debug mode makes visible spheres, four times the primitive's size, so the points
				// can be seen.
				target.transform.localScale *= 4f;
			}else{
				target = new GameObject();
			}	
			
            target.name = "EnemyTarget_" + i;
            // Points lie anywhere inside a sphere of radius fieldWidth around the manager.
            // Parenting keeps them moving with it.
            target.transform.position = transform.position + Random.insideUnitSphere * fieldWidth;
			
            targets.Add(target);
            target.transform.parent = transform;
        }
    }
}

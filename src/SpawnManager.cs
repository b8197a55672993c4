using UnityEngine;

public class SpawnManager : MonoBehaviour {


    public int spawnTimer = 0;


    // Object to spawn
    public GameObject enemy;
    public Transform[] spawnPoints;
    public float spawnTime = 3f;
    public static int killCount = 0;


    // Use this for initialization
    void Start()
    {

        // First spawn after spawnTime seconds; the repeat interval is fixed here and is not
        // changed later.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    // Spawns an enemy at a random spawn point
    void Spawn()
    {
        // Lowers the field by 0.05 per spawn, but the repeat interval already in use stays the
        // same.
        spawnTime -= 0.05f;
        if (spawnTime == 0)
        {
            spawnTime = 0.05f;
        }
        // Chooses an index from 0 to Length - 1.
        int spawnpointIndex = Random.Range(0, spawnPoints.Length);
        Instantiate(enemy, spawnPoints[spawnpointIndex].position, spawnPoints[spawnpointIndex].rotation);
    }
}

/*
 * Spawns a random prefab from Enemy on a repeating timer, shifted along x from this object's
 * position, and shortens the interval by 0.25 seconds every 100 seconds of play.
 */
using UnityEngine;

public class SpawnObjects : MonoBehaviour
{
    public GameObject[] Enemy;
    Vector3 SpawnPos;
    public int MinSpacing = 5;
    public int MaxSpacing = 10;
    public int NumObjects;

    public float SpawnTime;
    public float Timer;

    void Start ()
    {
        SpawnTime = 4;
        // Calls SpawnEnemy at once, then every SpawnTime seconds.
        InvokeRepeating("SpawnEnemy", 0, SpawnTime);
    }

    void Update()
    {
        Timer = Timer + Time.deltaTime;

        // From 4 the interval becomes 3.75, then 3.5, and so on. Once it drops to 0 or below, the
        // running invoke is left alone, so the last positive interval of 0.25 seconds keeps
        // firing.
        if (Timer >= 100)
        {
            SpawnTime = SpawnTime - 0.25f;
            Timer = 0;
            if (SpawnTime > 0)
            {
                CancelInvoke("SpawnEnemy");
                InvokeRepeating("SpawnEnemy", 0, SpawnTime);
            }
        }
    }

    public void SpawnEnemy()
    {           
        SpawnPos = transform.position;

        // Integer Random.Range excludes the max, so the defaults give an x offset of 5 to 9.
        int SpawnSpacing = Random.Range(MinSpacing, MaxSpacing);
        int Number = Random.Range(0, Enemy.Length);
        
        SpawnPos.x = SpawnPos.x + SpawnSpacing;
        Instantiate(Enemy[Number], new Vector3(SpawnPos.x, SpawnPos.y, -592), transform.rotation);
    }
}

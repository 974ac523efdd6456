using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns numberOfSpawns random enemies from the given prefabs, one at a time, then stops.
/// </summary>
public class EnemySpawnerScript : MonoBehaviour
{
    public GameObject[] enemies;  // what enemies are spawned
    /// <summary>
    /// LevelManagerScript adds this up across all spawners to get the number of kills that ends the
    /// level.
    /// </summary>
    public int numberOfSpawns = 30;  // how many
    public float secondsBetweenSpawn = 1f;  // how often
    private int spawns;  // spawns left
    private int arraySize;  //length of enemies

    void Start()
    {
        spawns = numberOfSpawns;  // how many enemies this spawner can spawn
        arraySize = enemies.Length;
        StartCoroutine(Spawn());  
    }

    IEnumerator Spawn()
    {
        // One second delay before the first spawn.
        yield return new WaitForSeconds(1);
        while(true)
        {
            if (spawns > 0)
            {
                --spawns;
                // Int Random.Range excludes the max, so every prefab index can be picked; the
                // spawn point is within 2 units of the spawner on each axis.
                Instantiate(enemies[Random.Range(0, arraySize)], new Vector3(Random.Range(transform.position.x - 2, transform.position.x + 2), Random.Range(transform.position.y - 2, transform.position.y + 2), 0), Quaternion.identity);  //enemy is spawned in a random nearby posisiton
                yield return new WaitForSeconds(secondsBetweenSpawn);
            }
            else
            {
                break;  // break out of loop when done spawning
            }
        }
    }
}

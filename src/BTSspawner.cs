/*
 * Spawns copies of a box prefab at random spawn points after random pauses, endlessly, and removes
 * each copy three seconds after it appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BTSspawner : MonoBehaviour
{
    public GameObject boxPrefab;

    public Transform[] spawnPoints;
   

    public float minDelay = 0.1f;
    public float maxDelay = 0.7f;

    void Start()
    {
        StartCoroutine(SpawnBoxes());
    }


    IEnumerator SpawnBoxes()
    {
        while (true)
        {
            float delay = Random.Range(minDelay, maxDelay);
            yield return new WaitForSeconds(delay);

            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to spawnPoints.Length - 1.
            int spawnIndex = Random.Range(0, spawnPoints.Length);

            Transform spawnPoint = spawnPoints[spawnIndex];

            GameObject spawnedBox = 
                Instantiate(boxPrefab, spawnPoint.position, spawnPoint.rotation);
            Destroy(spawnedBox, 3f);
        }
    }


}

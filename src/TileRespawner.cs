/*
 * Keeps a row of three ground tiles, parented to this object and tracked oldest-first in
 * activeTiles. Start lays three copies of the first prefab at z 0, 10 and 20. Whenever the oldest
 * tile's z falls below -15, that tile is destroyed and a randomly chosen prefab is spawned at z
 * 15.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileRespawner : MonoBehaviour
{
    public GameObject[] TilePrefabs;

    private float tileLength = 10;
    private int tilesOnScreen = 3;
    private float spawnZ;
    private int lastPrefabIndex;

    private List<GameObject> activeTiles;

    void Start()
    {
        activeTiles = new List<GameObject>();

        for (int i = 0; i < tilesOnScreen; i++)
        {
            FirstSpawnTile();
        }
    }

    void FixedUpdate()
    {
        // Each delete is paired with a spawn, so the list stays at three and index 0 is always
        // valid.
        if (activeTiles[0].transform.position.z < -15)
        {
            DeleteTile();
            SpawnTile();
        }
    }

    private void FirstSpawnTile(int prefabIndex = -1)
    {
        GameObject go = Instantiate(TilePrefabs[0]);
        go.transform.SetParent(transform);
        go.transform.position = Vector3.forward * spawnZ;
        spawnZ += tileLength;
        activeTiles.Add(go);
    }

    private void SpawnTile(int prefabIndex = -1)
    {
        GameObject go = Instantiate(TilePrefabs[RandomPrefabIndex()]);
        go.transform.SetParent(transform);
        go.transform.position = Vector3.forward * 15;
        activeTiles.Add(go);
    }

    private void DeleteTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }

    private int RandomPrefabIndex()
    {
        if (TilePrefabs.Length <= 1)
        {
            return 0;
        }

        int randomIndex = lastPrefabIndex;
        // Rerolls until the pick differs from the last one. With three prefabs and a last pick of
        // 1, only 0 or 2 is returned, and since lastPrefabIndex starts at 0, the first pick is
        // never 0.
        while (randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, TilePrefabs.Length);
        }

        lastPrefabIndex = randomIndex;
        return randomIndex;
    }
}

/*
 * Keeps a rolling strip of road tiles ahead of the player. Start lays tiles end to end along world
 * z, and Update adds one at the far end and removes the oldest whenever the player nears the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class FunRoadManager : MonoBehaviour
{
    public GameObject[] roadPrefab;

    private Transform playerTransform;
    private float spawnZ;
    private float tileLength = 150f;
    private int amountOfTileOnScreen = 2;
    private float safeZone = 160f;
    private int lastPrefabIndex = 0;

    private List<GameObject> activeRoads;

    // Use this for initialization
    void Start()
    {

        activeRoads = new List<GameObject>();
        playerTransform = GameObject.FindGameObjectWithTag("Player Parent").transform;
        for (int i = 0; i < amountOfTileOnScreen; i++)
        {
            // amountOfTileOnScreen is 2, so i < 2 always holds and both opening tiles use prefab
            // 0.
            if (i < 2)
            {
                SpawnTile(0);
            }
            else
            {
                SpawnTile();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After the two opening tiles spawnZ is 300, so this fires once the player's z passes 160
        // (since 160 - 160 > 300 - 300 fails only until then). The new tile goes at 300, spawnZ
        // becomes 450, and the next trigger is at z 310. Deleting on each spawn keeps two tiles
        // alive.
        if(playerTransform.position.z - safeZone > (spawnZ - amountOfTileOnScreen * tileLength))
        {
            SpawnTile();
            DeleteTile();
        }
    }

    private void SpawnTile(int prefabIndex = -1)
    {
        GameObject go;
        if(prefabIndex == -1)
        {
            go = Instantiate(roadPrefab[RandomPrefabIndex()]);
        }
        else
        {
            go = Instantiate(roadPrefab[prefabIndex]);
        }
        go.transform.SetParent(transform);
        go.transform.position = Vector3.forward * spawnZ;
        spawnZ += tileLength;
        activeRoads.Add(go);
    }

    private void DeleteTile()
    {
        Destroy(activeRoads[0]);
        activeRoads.RemoveAt(0);
    }

    private int RandomPrefabIndex()
    {
        if (roadPrefab.Length <= 1)
        {
            return 0;
        }

        // This redraws until the index differs from the last one, so no prefab repeats twice
        // running. As lastPrefabIndex starts at 0, the first random tile is never prefab 0.
        int randomIndex = lastPrefabIndex;
        while(randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, roadPrefab.Length);
        }

        lastPrefabIndex = randomIndex;
        return randomIndex;
    }
}

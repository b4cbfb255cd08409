/*
 * On Start, instantiates one coins prefab at spawnpoint and parents it under this object.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
    public GameObject[] coins;
    public Transform spawnpoint;
    GameObject go;
    int randomNo;

    private void Start()
    {
        Spawn();
    }

    private void Spawn()
    {
        // The integer Range excludes its upper bound, so the last four prefabs are never picked.
        randomNo = Random.Range(0, coins.Length - 4);
        go = Instantiate(coins[randomNo],spawnpoint.position, Quaternion.identity);
        go.transform.parent = gameObject.transform;
    }
}

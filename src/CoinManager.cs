/*
 * Spawns a copy of the coinManager prefab at this object's position, parented under this object.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public GameObject coinManager;
    private GameObject go;

    public void SpawnCoins()
    {
        go = Instantiate(coinManager, transform.position, Quaternion.identity);
        go.transform.parent = gameObject.transform;
    }

}

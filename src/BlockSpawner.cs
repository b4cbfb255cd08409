/*
 * On Start, instantiates one randomly chosen obstacles prefab at this object's position and
 * parents it here.
 */
using UnityEngine;

public class BlockSpawner : MonoBehaviour
{
    public GameObject[] obstacles;
    GameObject go;
    int randomNo;

    private void Start()
    {
        SpawnObject();
    }

    private void SpawnObject()
    {
        // The integer Range excludes its upper bound, so every index is valid.
        randomNo = Random.Range(0, obstacles.Length);
        go = Instantiate(obstacles[randomNo], transform.position, Quaternion.identity);
        go.transform.parent = gameObject.transform;
    }
}

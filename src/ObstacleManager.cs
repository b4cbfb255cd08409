/*
 * When called, instantiates the obstacleManager prefab as a child of this object, but only for
 * levels up to 15.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    public GameObject obstacleManager;
    private GameObject go;

    public void SpawnObstacle()
    {
        if (GameManager.Instance.levelNo <= 15)
        {
            go = Instantiate(obstacleManager, transform.position, Quaternion.identity);
            go.transform.parent = transform;
        } 
    }
}

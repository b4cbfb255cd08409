/*
 * Places one obstacle block as a child of this object as soon as it wakes, choosing the block from
 * the current level.
 */
using UnityEngine;

public class FRObstaclesSpawner : MonoBehaviour
{
    public GameObject[] obstacleManager;
    private int selectedBlock;
    private GameObject go;

    public void Awake()
    {
        SpawnObstacle();
    }

    public void SpawnObstacle()
    {
            BlockLevel();
    }

    public void BlockLevel()
    {
        // Levels up to 10 map to element level - 1 (level 3 gives element 2), so the array needs
        // ten entries. Above that, any entry is picked at random, since the int Random.Range
        // excludes its maximum.
        if (LevelManager.Instance.level <= 10)
        {
            selectedBlock = LevelManager.Instance.level - 1;
            go = Instantiate(obstacleManager[selectedBlock], transform.position, Quaternion.identity);
            go.transform.parent = transform;
        }
        else
        {
            selectedBlock = Random.Range(0, obstacleManager.Length);
            go = Instantiate(obstacleManager[selectedBlock], transform.position, Quaternion.identity);
            go.transform.parent = transform;
        }
    }
}

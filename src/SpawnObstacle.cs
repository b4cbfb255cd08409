/*
 * On Start, picks an obstacle prefab index from a range set by GameManager.levelNo and
 * instantiates that prefab at spawnpoint as a child. Levels repeat a pattern every five: 1, 6 and
 * 11 use indices 0 to 1; 2, 7 and 12 use 2 to 3; 3, 8 and 13 use 0 to 3; 4, 9 and 14 use 4 to the
 * end; and 5, 10 and 15 use the whole array.
 */
using UnityEngine;

public class SpawnObstacle : MonoBehaviour
{

    public GameObject[] obstacles;
    public Transform spawnpoint;
    GameObject go;
    int randomNo;

    private void Start()
    {
        // LevelStatus must run first, because SpawnObject uses the index it picks.
        LevelStatus();
        SpawnObject();
    }

    private void SpawnObject()
    {
        go = Instantiate(obstacles[randomNo], spawnpoint.position, Quaternion.identity);
        go.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// The integer Range excludes its maximum, so Range(2, 4) yields 2 or 3. A level outside 1 to
    /// 15 leaves randomNo at its default of 0, so the first prefab spawns.
    /// </summary>
    private void LevelStatus()
    {
        switch (GameManager.Instance.levelNo)
        {
            case 1:
                randomNo = Random.Range(0, 2);
                break;
            case 2:
                randomNo = Random.Range(2, 4);
                break;
            case 3:
                randomNo = Random.Range(0, 4);
                break;
            case 4:
                // Needs obstacles to have more than four entries for this range to contain an
                // index.
                randomNo = Random.Range(4, obstacles.Length);
                break;
            case 5:
                randomNo = Random.Range(0, obstacles.Length);
                break;
            case 6:
                randomNo = Random.Range(0, 2);
                break;
            case 7:
                randomNo = Random.Range(2, 4);
                break;
            case 8:
                randomNo = Random.Range(0, 4);
                break;
            case 9:
                randomNo = Random.Range(4, obstacles.Length);
                break;
            case 10:
                randomNo = Random.Range(0, obstacles.Length);
                break;
            case 11:
                randomNo = Random.Range(0, 2);
                break;
            case 12:
                randomNo = Random.Range(2, 4);
                break;
            case 13:
                randomNo = Random.Range(0, 4);
                break;
            case 14:
                randomNo = Random.Range(4, obstacles.Length);
                break;
            case 15:
                randomNo = Random.Range(0, obstacles.Length);
                break;
        }    
    }
}

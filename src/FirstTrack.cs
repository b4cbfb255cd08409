/*
 * Spawns one track at this position whenever LevelManager raises spawnFirstBlock, then clears the
 * flag so only one is made per request.
 */
using UnityEngine;

public class FirstTrack : MonoBehaviour
{
    public GameObject track;

    void Update()
    {
        if (LevelManager.Instance.spawnFirstBlock)
        {
            Instantiate(track, transform.position, Quaternion.identity);
            LevelManager.Instance.spawnFirstBlock = false;
        }
    }
}

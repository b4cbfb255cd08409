/*
 * Advances the shared level each time the player enters the trigger, spawning the next track while
 * the level is 10 or less.
 */
using UnityEngine;

public class NextTrack : MonoBehaviour
{
    public GameObject track;
    public Transform spawnPoint;

    private bool spawnTrack = false;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (LevelManager.Instance.level < 11)
            {
                LevelManager.Instance.level++;
                // From 10 the level reaches 11, which SaveMaxLevel reads as the win, so no track
                // spawns.
                if (LevelManager.Instance.level <= 10)
                {
                    Instantiate(track, spawnPoint.position, Quaternion.identity);
                }

            }
            else if (LevelManager.Instance.level == 10 || LevelManager.Instance.level > 10)
            {
                return;
            }
        }
    }
}

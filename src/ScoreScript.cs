/*
 * Adds one point to the shared score each time the player enters.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            LevelManager.Instance.score++;
        }
    }
}

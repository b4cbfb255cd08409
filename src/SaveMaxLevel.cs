/*
 * When the player enters up to level 10, sets speed to 8 and saves the level as the cleared
 * maximum; at level 11 it shows the win panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveMaxLevel : MonoBehaviour
{
    public float waitTime;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (LevelManager.Instance.level <= 10)
            {
                LevelManager.Instance.currentSpeed = 8;

                // Written to PlayerPrefs only; LevelManager reloads maxLevelCleared from it at
                // startup.
                if (LevelManager.Instance.maxLevelCleared <= LevelManager.Instance.level)
                {
                    PlayerPrefs.SetInt("Max Level", LevelManager.Instance.level);
                }
            }
            if (LevelManager.Instance.level == 11)
            {
                StartCoroutine(WinPanel());
            }
        }
    }
    /// <summary>
    /// Play stops 0.2 seconds after the trigger, then the win panel appears waitTime later.
    /// </summary>
    private IEnumerator WinPanel()
    {
        yield return new WaitForSeconds(0.2f);
        LevelManager.Instance.isPlaying = false;
        yield return new WaitForSeconds(waitTime);
        LevelManager.Instance.winPanel.SetActive(true);
    }
}

/*
 * Handles the runner's trigger hits: an obstacle ends the run after a delay, and a coin is
 * counted, saved and removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FunrunPlayer : MonoBehaviour
{
    public float waitTime;
    public AudioSource[] audioSource;
    public AudioClip obstacleSound;
    public AudioClip coinCollect;

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "Obstacle")
        {
            if(!FunRunAudioManager.Instance.isSFXMute)
            {
                audioSource[0].clip = obstacleSound;
                audioSource[0].Play();
            }
            
            EZCameraShake.CameraShaker.Instance.ShakeOnce(7f, 10f, .1f, .5f);
            // Clearing isPlaying stops FunrunPlayerManager's movement and switches the music to
            // idle at once, while the panels swap only after waitTime.
            LevelManager.Instance.isPlaying = false;
            StartCoroutine(CollidePanel());
        }
        else if (collision.tag == "Coin")
        {
            if(!FunRunAudioManager.Instance.isSFXMute)
            {
                audioSource[0].clip = coinCollect;
                audioSource[0].Play();
            }
            
            LevelManager.Instance.coin++;
            // The total is saved on every pickup, so it persists under "Coins" even if the run
            // ends right after.
            PlayerPrefs.SetInt("Coins", LevelManager.Instance.coin);
            Destroy(collision.gameObject);
        }
    }

    IEnumerator CollidePanel()
    {
        // The wait gives the crash sound and camera shake time to play before the end panel
        // replaces the game panel.
        yield return new WaitForSeconds(waitTime);
        LevelManager.Instance.endPanel.SetActive(true);
        LevelManager.Instance.gamePanel.SetActive(false);
    }
}

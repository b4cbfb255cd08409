/*
 * Handles the runner's trigger hits. An Obstacle plays a sound, shakes the camera and later shows
 * the fail panel. A Finish plays two sounds and later shows the end panel. A Diamond only plays a
 * sound. Both round endings set GameManager's time to 0 and isPlaying to false. After waitTime
 * they show the matching GameManager panel and destroy the tagged level objects found in the last
 * Update.
 */
using EZCameraShake;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public float waitTime;
    public GameObject[] obstacles;
    public GameObject[] diamonds;
    public GameObject[] parents;

    /// <summary>
    /// Index 0 plays the obstacle and finish sounds, and index 1 plays the burst and diamond
    /// sounds, so at least two sources are needed.
    /// </summary>
    public AudioSource[] audioSource;
    public AudioClip obstacleSound;
    public AudioClip finishLine;
    public AudioClip burst;
    public AudioClip diamondCollect;

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the Destroy methods remove the current objects.
        obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
        diamonds = GameObject.FindGameObjectsWithTag("Diamond");
        parents = GameObject.FindGameObjectsWithTag("Parent");
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "Obstacle")
        {
            if (!AudioManager.Instance.isSFXMute)
            {
                audioSource[0].clip = obstacleSound;
                audioSource[0].Play();
            }

            CameraShaker.Instance.ShakeOnce(7f, 10f, .1f, .5f);

            // Setting time to 0 keeps GameManager's Countdown from running or setting isPlaying
            // again, because it needs time above 0 or equal to 4.
            GameManager.Instance.time = 0;
            GameManager.Instance.isPlaying = false;

            StartCoroutine(CollidePanel());
        }
        else if (collision.tag == "Finish")
        {
            // Both finish sounds are skipped together when sound effects are muted.
            if (!AudioManager.Instance.isSFXMute)
            {
                audioSource[0].clip = finishLine;
                audioSource[0].Play();

                audioSource[1].clip = burst;
                audioSource[1].Play();
            }

            GameManager.Instance.time = 0;
            GameManager.Instance.isPlaying = false;

            StartCoroutine(FinishPanel());
        }
        else if (collision.tag == "Diamond")
        {
            if (!AudioManager.Instance.isSFXMute)
            {
                audioSource[1].clip = diamondCollect;
                audioSource[1].Play();
            }
        }
    }


    IEnumerator FinishPanel()
    {
        // Waits in scaled time before switching GameManager's panels.
        yield return new WaitForSeconds(waitTime);
        GameManager.Instance.endPanel.SetActive(true);
        GameManager.Instance.gamePanel.SetActive(false);
        DestroyObstacles();
        DestroyDiamonds();
        DestroyParents();
    }

    IEnumerator CollidePanel()
    {
        yield return new WaitForSeconds(waitTime);
        GameManager.Instance.failPanel.SetActive(true);
        GameManager.Instance.gamePanel.SetActive(false);
        DestroyObstacles();
        DestroyDiamonds();
        DestroyParents();
    }


    /// <summary>
    /// Destruction is deferred to the end of the frame and uses the arrays from the last Update.
    /// </summary>
    private void DestroyObstacles()
    {
        for (int i = 0; i < obstacles.Length; i++)
        {
            Destroy(obstacles[i]);
        }
    }
    private void DestroyDiamonds()
    {
        for (int i = 0; i < diamonds.Length; i++)
        {
            Destroy(diamonds[i]);
        }
    }
    private void DestroyParents()
    {
        for (int i = 0; i < parents.Length; i++)
        {
            Destroy(parents[i]);
        }
    }
}

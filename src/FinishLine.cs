/*
 * When the player enters this trigger, it stores the level's best percentage, raises GameManager's
 * checkPercent flag, spawns blastEffect at every spawn point and destroys every Obstacle-tagged
 * object.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour
{
    public GameObject blastEffect;
    
    public GameObject[] spawnPoint;

    public GameObject[] obstacles;
    
    

    private void Update()
    {
        // Refreshed every frame, so the trigger destroys the obstacles found on the latest frame.
        obstacles = GameObject.FindGameObjectsWithTag("Obstacle");  
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {   //Save the percentage
            SaveLevelPercentage();
            GameManager.Instance.checkPercent = true;


            for (int i = 0; i < spawnPoint.Length; i++)
            {
                Instantiate(blastEffect, spawnPoint[i].transform.position, spawnPoint[i].transform.rotation);
            }

            DestroyObstacles();
            
            
        }
    }
    void DestroyObstacles()
    {
        for (int i = 0; i < obstacles.Length; i++)
        {
            Destroy(obstacles[i]);            
        }
    }
    void SaveLevelPercentage()
    {
        // Writes the key read by the unlock sums only when the new value beats the saved one,
        // truncated to an int.
        if (GameManager.Instance.savedPercentage < GameManager.Instance.percentage)
        {
            PlayerPrefs.SetInt("Percentage" + GameManager.Instance.levelNo, (int)GameManager.Instance.percentage);
        }
    }

}

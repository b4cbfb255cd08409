/*
 * Adds one to GameManager's diamondCount when a Player-tagged collider touches it, then removes
 * itself.
 */
using UnityEngine;

public class DiamondScript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameManager.Instance.diamondCount = GameManager.Instance.diamondCount + 1;
            Destroy(gameObject);

        }
    }
}

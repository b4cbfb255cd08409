using UnityEngine;

public class CoinsScript : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        //If the player hits the coin, the object will be destroyed
        if (other.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}

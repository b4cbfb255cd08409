/*
 * Stops the linked MoveScript's block once a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour
{
    public MoveScript moveScript;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            moveScript.moved = true;
        }
    }
}

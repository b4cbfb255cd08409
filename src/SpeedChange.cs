/*
 * On player entry, flags the player manager to accelerate or decelerate; speedUp wins when both
 * are set, and neither set does nothing.
 */
using UnityEngine;

public class SpeedChange : MonoBehaviour
{
    public bool speedUp;
    public bool slowDown;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (speedUp)
            {
                FunrunPlayerManager.Instance.accelerating = true;
            }
            else if (slowDown)
            {
                FunrunPlayerManager.Instance.deaccelerating = true;
            }
        }
    }
}

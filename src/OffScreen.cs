/*
 * Destroys its object once no camera renders it any longer.
 */
using UnityEngine;

public class OffScreen : MonoBehaviour
{
   public bool visible;
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}

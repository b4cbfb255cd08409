/*
 * Eases the camera toward target plus offset while the game is playing.
 */
using UnityEngine;

public class RunCameraFollow : MonoBehaviour
{
    public Transform target;
    public float smoothSpeed;
    public Vector3 offset;
    private void Update()
    {
        if (LevelManager.Instance.isPlaying)
        {
            Vector3 desiredPosition = target.position + offset;
            // Each frame covers smoothSpeed*deltaTime of the gap: 5*0.02 moves it 10% of the way.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
            transform.position = smoothedPosition;
        }
    }
}

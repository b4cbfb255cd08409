/*
 * Eases the camera toward the target each frame. It uses offset while playing or before the level
 * is complete, and offset_2 only once play has stopped with the level complete.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform target;
    public float smoothSpeed;
    public Vector3 offset;
    public Vector3 offset_2;

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.isPlaying || !GameManager.Instance.levelComplete)
        {
            Vector3 desiredPosition = target.position + offset;
            // Covers a fraction smoothSpeed × deltaTime of the remaining gap each frame, so a
            // speed of 5 at 60 fps moves about 8% per frame.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
            transform.position = smoothedPosition;
            
        }
        else if(!GameManager.Instance.isPlaying || GameManager.Instance.levelComplete)
        {
            Vector3 desiredPosition = target.position + offset_2;
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
            transform.position = smoothedPosition;
        }
    }
}

/*
 * Each frame the camera moves a smoothSpeed*deltaTime fraction of the gap toward target plus
 * offset, so it eases in rather than snapping.
 */
using UnityEngine;

public class TutCameraFollow : MonoBehaviour
{
    public Transform target;
    public float smoothSpeed;
    public Vector3 offset;
    // Update is called once per frame
    void Update()
    {
        Vector3 desiredPosition = target.position + offset;
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
        transform.position = smoothedPosition;

    }
}

using UnityEngine;

public class NonStopRepeated : MonoBehaviour
{
    public Transform[] wayPoint;
    public int num; //no of points to move
    public float minDist; //distance from one point to next left or right point
    public float moveSpeed;

    private void Update()
    {
        if (LevelManager.Instance.isPlaying)
        {
            MoveUpDown();
        }
    }
    //Move the object left or right
    private void MoveUpDown()
    {
        // num must be a valid index into wayPoint.
        float dist = Vector3.Distance(gameObject.transform.position, wayPoint[num].transform.position);
        if (dist > minDist)
        {
            MoveBlock();
        }
        else if (num + 1 == wayPoint.Length)
        {
            num = 0;
        }
        else
        {
            num++;
        }
    }
    //MOve the block transform
    private void MoveBlock()
    {
        transform.position = Vector3.MoveTowards(transform.position, wayPoint[num].position, moveSpeed * Time.deltaTime);
    }
}

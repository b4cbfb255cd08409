using UnityEngine;

public class RepeatedMove : MonoBehaviour
{
    public Transform[] wayPoint;
    public int num;
    public float minDist;
    public float waitTime;
    private float dist;
    public float maxDelayTime;
    public float moveSpeed;
    private float delayTime;
    private float speed;

    private void Start()
    {
        // The inspector speed, restored after each pause.
        speed = moveSpeed;
    }

    /// <summary>
    /// MoveUpDown runs first so Delay checks the dist measured this frame.
    /// </summary>
    private void Update()
    {
        if (LevelManager.Instance.isPlaying)
        {
            MoveUpDown();
            Delay();
        }
    }
    //Vertical or Horizontal move between two points
    private void MoveUpDown()
    {
        dist = Vector3.Distance(gameObject.transform.position, wayPoint[num].transform.position);
        if (dist > minDist)
        {
            MoveBlock();
        }
        else
        {
            // The pause counts seconds at the waypoint: with maxDelayTime 1 the block halts for
            // about a second.
            delayTime += Time.deltaTime;
        }
    }
    // Move the Block
    private void MoveBlock()
    {
        transform.position = Vector3.MoveTowards(transform.position, wayPoint[num].position, moveSpeed * Time.deltaTime);
    }

    //Delay between two points
    private void Delay()
    {
        if (delayTime > 0 && delayTime <= maxDelayTime)
        {
            moveSpeed = 0;
        }
        else
        {
            // This branch also runs whenever delayTime is 0, including the first frame.
            delayTime = 0;
            moveSpeed = speed;
            if (dist <= minDist)
            {
                if (num + 1 == wayPoint.Length)
                {
                    num = 0;
                }
                else
                {
                    num++;
                }
            }
        }
    }
}

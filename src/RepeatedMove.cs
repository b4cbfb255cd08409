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
            // The pause counts frames, not seconds: 0.1 is added per frame at the waypoint. With
            // maxDelayTime 1 the block halts for about ten frames.
            delayTime += 0.1f;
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
        if (delayTime >= 0.05f && delayTime <= maxDelayTime)
        {
            moveSpeed = 0;
        }
        else
        {
            // This branch also runs whenever delayTime is 0, including the first frame, so
            // moveSpeed becomes 5 whatever the inspector value.
            delayTime = 0;
            moveSpeed = 5;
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

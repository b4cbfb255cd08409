/*
 * Slides block toward wayPoint[num] at speed 30 once a Player-tagged collider enters this trigger.
 * It stops for good when the block comes within minDist or when BlockScript sets moved.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    public Transform[] wayPoint;

    public int num;

    public float minDist;

    /// <summary>
    /// Starts at 0, so Move runs every frame but the block stays still until the trigger fires.
    /// </summary>
    private float moveSpeed;

    private float speed = 30;

    public GameObject block;

    public bool moved;
    // Update is called once per frame
    void Update()
    {
        if (!moved)
        {
            Move();
        }    
    }

    private void Move()
    {
        // The distance is checked from the first frame, so a block that is already within minDist
        // stops at once.
        float dist = Vector3.Distance(block.transform.position, wayPoint[num].transform.position);    
        if (dist > minDist)
        {
            MoveBlock();
        }
        else
        {
            moveSpeed = 0;
            moved = true;
        }
    }

    private void MoveBlock()
    {
        block.transform.position = Vector3.MoveTowards(block.transform.position, wayPoint[num].position, moveSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            moveSpeed = speed;
        }
    }
}

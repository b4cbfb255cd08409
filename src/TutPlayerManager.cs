/*
 * Moves a pair of tutorial players forward and sideways. Each frame Update sets runSpeed from
 * TutManager.run and whether tap_two is held, then moves this object forward. It next turns arrow
 * keys or swipes into one of four exclusive movement flags and steps the two spawned players
 * toward the matching anchor transforms. The players are children of this object, so the forward
 * motion carries them along, while each one gets its sideways motion separately in world space.
 */
using UnityEngine;

public class TutPlayerManager : MonoBehaviour
{
    public Transform extremeLeft;
    public Transform extremeRight;
    public Transform left;
    public Transform right;
    public GameObject player;
   
    /// <summary>
    /// Created in PlayerSpawn during Start, so they are unset before Start runs.
    /// </summary>
    GameObject leftPlayer;
    GameObject rightPlayer;
    public Transform leftSpawnPoint;
    public Transform rightSpawnPoint;

    public bool moveRight;
    public bool moveLeft;
    public bool spread;
    public bool closer;
    public int moveSpeed;
    float runSpeed;
    public Vector3 leftPlayerStartPosition;
    public Vector3 rightPlayerStartPosition;

    // Start is called before the first frame update
    void Start()
    {
        PlayerSpawn();
    }

    // Update is called once per frame
    void Update()
    {
        // While running, speed is 8, or 2 while tap_two is held. When TutManager has stopped the
        // run, speed is 0, which halts forward motion while sideways control still works.
        if (TutManager.Instance.run)
        {
            if(!TouchScript.Instance.tap_two)
            {
                runSpeed = 8f;
            }
            else
            {
                runSpeed = 2f;
            }
        }
        else
        {
            runSpeed = 0;
        }
        PlayerMovement();
        Control();
        PlayerPosition();
    }

    public void PlayerSpawn()
    {
        leftPlayer = Instantiate(player, leftSpawnPoint.position, Quaternion.identity);
        // Parenting makes the players follow this object's forward Translate.
        leftPlayer.transform.parent = transform;
        rightPlayer = Instantiate(player, rightSpawnPoint.position, Quaternion.identity);
        rightPlayer.transform.parent = transform;
    }


    /// <summary>
    /// The first input that matches wins, checked in the order right, left, down, up. With no input
    /// the flags keep their last values, so the players keep heading for their last targets.
    /// </summary>
    void Control()
    {
        if (Input.GetKey(KeyCode.RightArrow) || TouchScript.Instance.SwipeRight)
        {
            moveRight = true;
            moveLeft = false;
            spread = false;
            closer = false;
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || TouchScript.Instance.SwipeLeft)
        {
            moveRight = false;
            moveLeft = true;
            spread = false;
            closer = false;
        }
        else if (Input.GetKey(KeyCode.DownArrow) || TouchScript.Instance.SwipeDown)
        {
            moveRight = false;
            moveLeft = false;
            spread = false;
            closer = true;
        }
        else if (Input.GetKey(KeyCode.UpArrow) || TouchScript.Instance.SwipeUp)
        {
            moveRight = false;
            moveLeft = false;
            spread = true;
            closer = false;
        }
    }

    /// <summary>
    /// moveRight sends the right player to the outer right anchor and the left player to the inner
    /// left one, so the pair shifts right. closer pulls both players to the inner anchors, and
    /// spread pushes both to the outer ones. MoveTowards never overshoots. With moveSpeed 5 at 60
    /// fps, each step is about 0.083 units.
    /// </summary>
    void PlayerPosition()
    {
        if (moveRight)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, extremeRight.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, left.position, moveSpeed * Time.deltaTime);
        }
        else if (moveLeft)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, right.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, extremeLeft.position, moveSpeed * Time.deltaTime);
        }
        else if (closer)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, right.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, left.position, moveSpeed * Time.deltaTime);
        }
        else if (spread)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, extremeRight.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, extremeLeft.position, moveSpeed * Time.deltaTime);
        }
    }

    void PlayerMovement()
    {
        // Translate works in local space by default, so this is forward along the object's own z
        // axis. For example, 8 units per second over a 0.02 s frame gives 0.16 units.
        transform.Translate(0f, 0f, runSpeed * Time.deltaTime);
    }
}

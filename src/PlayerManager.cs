/*
 * Spawns two copies of the player prefab as children. While a round runs, it moves this root
 * forward at a level-dependent speed and shifts the two runners sideways. Control turns each arrow
 * key or TouchScript swipe into one of four exclusive modes. PlayerPosition then moves each runner
 * toward that mode's target every frame until another mode is chosen. GameManager calls
 * ResetPlayerPosition between rounds to restore the runners and clear the mode.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Outer and inner side targets. In each mode, every runner heads for either its outer or its
    /// inner target.
    /// </summary>
    public Transform extremeLeft;
    public Transform extremeRight;
    public Transform left;
    public Transform right;

    public GameObject player;
    /// <summary>
    /// Created in Start by PlayerSpawn and null before it runs.
    /// </summary>
    private GameObject leftPlayer;
    private GameObject rightPlayer;

    public Transform leftSpawnPoint;
    public Transform rightSpawnPoint;

    public bool moveRight;
    public bool moveLeft;
    public bool spread;
    public bool closer;

    /// <summary>
    /// Sideways speed in units per second, shared by both runners.
    /// </summary>
    public int moveSpeed;

    /// <summary>
    /// Forward speed applied this frame. It is copied from currentSpeed before SpeedManage runs, so
    /// a speed change takes effect one frame later, and the first frame uses 0.
    /// </summary>
    private float runSpeed;
    private float currentSpeed;

    public Vector3 leftPlayerStartPosition;
    public Vector3 rightPlayerStartPosition;

    public AudioSource audioSource;
    public AudioClip swipeSound;
    // Start is called before the first frame update
    void Start()
    {
        PlayerSpawn();

        // Recorded right after spawning. ResetPlayerPosition reuses only the x values.
        leftPlayerStartPosition = leftPlayer.transform.position;
        rightPlayerStartPosition = rightPlayer.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Movement and input only work while a round runs and has not ended as dead or complete.
        if (GameManager.Instance.isPlaying == true && GameManager.Instance.isDead == false && GameManager.Instance.levelComplete == false)
        {
            runSpeed = currentSpeed;

                SpeedManage();

            Control();

            PlayerPosition();

            PlayerMovement();
        }
    }

    private void SpeedManage()
    {
        if (TouchScript.Instance.tap_two == false)
        {


            // Levels 1 to 5 run at 6, 6 to 10 at 9, and 11 and above at 12. A levelNo of 0 or
            // below also gets 6.
            if (GameManager.Instance.levelNo <= 5)
            {
                currentSpeed = 6f;
            }
            else if (GameManager.Instance.levelNo > 5 && GameManager.Instance.levelNo <= 10)
            {
                currentSpeed = 9;
            }
            else if (GameManager.Instance.levelNo > 10)
            {
                currentSpeed = 12;
            }
        }

        else if (TouchScript.Instance.tap_two == true)
        {
            currentSpeed = 2;
        }

    }

    public void ResetPlayerPosition()
    {
        // Only x comes from the saved start. The y and z are taken from this root's current
        // position.
        leftPlayer.transform.position = new Vector3(leftPlayerStartPosition.x, transform.position.y, transform.position.z);
        rightPlayer.transform.position = new Vector3(rightPlayerStartPosition.x, transform.position.y, transform.position.z);

        // With every mode cleared, the runners stay where they are until the next input.
        moveRight = false;
        moveLeft = false;
        spread = false;
        closer = false;
    }

    public void PlayerSpawn()
    {
        leftPlayer = Instantiate(player, leftSpawnPoint.position, Quaternion.identity);
        leftPlayer.transform.parent = transform;

        rightPlayer = Instantiate(player, rightSpawnPoint.position, Quaternion.identity);
        rightPlayer.transform.parent = transform;
    }

    /// <summary>
    /// GetKeyDown holds only in the frame an arrow key goes down, and swipes last a single frame,
    /// so the swipe sound plays once a move.
    /// </summary>
    private void Control()
    {
        // If several inputs arrive in one frame, right wins, then left, down and up.
        if (Input.GetKeyDown(KeyCode.RightArrow) || TouchScript.Instance.SwipeRight)
        {
            moveRight = true;
            moveLeft = false;
            spread = false;
            closer = false;

            if (!AudioManager.Instance.isSFXMute)
            {
                audioSource.clip = swipeSound;
                audioSource.Play();
            }
            
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow) || TouchScript.Instance.SwipeLeft)
        {
            moveRight = false;
            moveLeft = true;
            spread = false;
            closer = false;

            if (!AudioManager.Instance.isSFXMute)
            {
                audioSource.clip = swipeSound;
                audioSource.Play();
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) || TouchScript.Instance.SwipeDown)
        {
            moveRight = false;
            moveLeft = false;
            spread = false;
            closer = true;

            if (!AudioManager.Instance.isSFXMute)
            {
                audioSource.clip = swipeSound;
                audioSource.Play();
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow) || TouchScript.Instance.SwipeUp)
        {
            moveRight = false;
            moveLeft = false;
            spread = true;
            closer = false;

            if (!AudioManager.Instance.isSFXMute)
            {
                audioSource.clip = swipeSound;
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// MoveTowards never overshoots its target. For example, moveSpeed 10 at 60 fps moves each
    /// runner about 0.17 units per frame. Right sends the right runner outward and the left runner
    /// inward, left is the mirror of that, closer pulls both inward and spread pushes both outward.
    /// </summary>
    void PlayerPosition()
    {
        if (moveRight == true)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, extremeRight.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, left.position, moveSpeed * Time.deltaTime);
        }
        else if (moveLeft == true)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, right.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, extremeLeft.position, moveSpeed * Time.deltaTime);
        }
        else if (closer == true)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, right.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, left.position, moveSpeed * Time.deltaTime);
        }
        else if (spread == true)
        {
            rightPlayer.transform.position = Vector3.MoveTowards(rightPlayer.transform.position, extremeRight.position, moveSpeed * Time.deltaTime);
            leftPlayer.transform.position = Vector3.MoveTowards(leftPlayer.transform.position, extremeLeft.position, moveSpeed * Time.deltaTime);
        }
    }

    private void PlayerMovement()
    {
        // Translates along this root's local z axis, and the child runners move with it.
        transform.Translate(0, 0, runSpeed * Time.deltaTime);
    }
}

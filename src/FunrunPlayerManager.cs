/*
 * Drives a pair of runners: two copies of one player prefab are spawned as children of this
 * object, which moves forward along its own z while each copy slides sideways toward target
 * transforms. Each frame that LevelManager.isPlaying holds, input picks one of four modes, the
 * mode moves both copies, the parent advances, and the run speed is updated. Forward speed comes
 * from LevelManager.currentSpeed, which Start seeds from runSpeed and SpeedChange then eases
 * toward maxSpeed. Instance is set in Awake so other scripts can reach this object.
 */
using UnityEngine;

public class FunrunPlayerManager : MonoBehaviour
{
    public Transform extremeLeft;
    public Transform extremeRight;
    public Transform left;
    public Transform right;
    public GameObject player;
    private GameObject leftPlayer;
    private GameObject rightPlayer;
    public Transform leftSpawnPoint;
    public Transform rightSpawnPoint;

    public bool moveRight;
    public bool moveLeft;
    public bool spread;
    public bool closer;

    public int moveSpeed;

    public float runSpeed;

    public Vector3 leftPlayerStartPosition;
    public Vector3 rightPlayerStartPosition;
    public float minSpeed;
    public float maxSpeed;

    public float duration;

    public bool accelerating;
    public bool deaccelerating;

    public AudioSource audioSource;
    public AudioClip swipeSound;

    public static FunrunPlayerManager Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // This seeds the shared speed from the inspector runSpeed before SpeedStatus starts
        // copying currentSpeed back into runSpeed.
        LevelManager.Instance.currentSpeed = runSpeed;

        PlayerSpawn();

        // This must follow PlayerSpawn, since the copies do not exist before it.
        leftPlayerStartPosition = leftPlayer.transform.position;
        rightPlayerStartPosition = rightPlayer.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (LevelManager.Instance.isPlaying)
        {
            // The order matters: the mode Control picks is applied by PlayerPosition in the same
            // frame, and the parent then carries both copies forward.
            Control();
            PlayerPosition();
            PlayerMovement();
            SpeedStatus();
        }
    }

    public void ResetPlayerPosition()
    {
        // Each copy keeps its starting x but takes y and z from this object's current position, so
        // both snap back level with the parent wherever it has run to. Clearing every mode holds
        // them there until the next input.
        leftPlayer.transform.position = new Vector3(leftPlayerStartPosition.x, transform.position.y, transform.position.z);
        rightPlayer.transform.position = new Vector3(rightPlayerStartPosition.x, transform.position.y, transform.position.z);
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

    void Control()
    {
        // GetKeyDown holds only in the frame the key goes down, so the sound plays once a press,
        // as for a swipe.
        if (Input.GetKeyDown(KeyCode.RightArrow) || TouchScript.Instance.SwipeRight)
        {
            // The four modes are exclusive: each branch sets one flag and clears the rest, and the
            // mode stays after the press until another input. If several inputs arrive in one
            // frame, the first branch in the order right, left, down, up wins.
            moveRight = true;
            moveLeft = false;
            spread = false;
            closer = false;

            if (!FunRunAudioManager.Instance.isSFXMute)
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

            if (!FunRunAudioManager.Instance.isSFXMute)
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

            if (!FunRunAudioManager.Instance.isSFXMute)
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

            if (!FunRunAudioManager.Instance.isSFXMute)
            {
                audioSource.clip = swipeSound;
                audioSource.Play();
            }
        }
    }

    void PlayerPosition()
    {
        // Right sends the right copy to the outer point and the left copy to the inner one, left
        // does the reverse, closer brings both in, and spread sends both out. MoveTowards advances
        // at most moveSpeed * deltaTime and stops on the target; for example, moveSpeed 10 at 0.02
        // s steps 0.2 units.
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
        // Translate moves along this object's own z axis by default, carrying both child copies
        // with it.
        transform.Translate(0, 0, runSpeed * Time.deltaTime);
    }

    void SpeedStatus()
    {
        // While tap_two holds, the run slows to a fixed 2; otherwise it follows currentSpeed.
        if (!TouchScript.Instance.tap_two)
        {
            runSpeed = LevelManager.Instance.currentSpeed;
        }
        else if (TouchScript.Instance.tap_two)
        {
            runSpeed = 2f;
        }

        SpeedChange();
    }

    void SpeedChange()
    {
        if (LevelManager.Instance.isPlaying)
        {
            // SmoothStep clamps t to 0-1 and eases by 3t^2 - 2t^3. With duration 0.5 at 0.02 s, t
            // is 0.01, so currentSpeed closes about 0.03% of its gap per frame: 10 heading to 20
            // gains about 0.003. This runs during tap_two as well, so after release the run
            // resumes at the ramped speed.
            LevelManager.Instance.currentSpeed = Mathf.SmoothStep(LevelManager.Instance.currentSpeed, maxSpeed, duration * Time.deltaTime);
        }
    }
}

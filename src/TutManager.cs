/*
 * Runs the tutorial steps. collideNo counts how many times the Player has entered a trigger on
 * this object. Each entry stops the run, disables that step's collider and shows the tutorial
 * panel. Every frame, Update sets the instruction text and activates only the instruction object
 * whose index equals collideNo. While showPanel is set, TouchCheck waits for the gesture that
 * belongs to the current step and then resumes the run. TutPlayerManager reads run to decide
 * whether the players move forward. Start also picks a random fog and background colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutManager : MonoBehaviour
{
    /// <summary>
    /// Singleton: Awake keeps the first instance and destroys any later one.
    /// </summary>
    private static TutManager instance = null;
    public static TutManager Instance
    {
        get
        {
            return instance;
        }
    }
    public Color[] color;
    /// <summary>
    /// Step counter and index: instructions[collideNo] is the visible hint, and
    /// boxCollider[collideNo-1] is the trigger that was just passed.
    /// </summary>
    public int collideNo;
    public GameObject tutPanel;
    public GameObject[] instructions;
    public BoxCollider[] boxCollider;
    public bool run;
    public bool showPanel;
    public Text instruction;
    private void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
        }

        //If instance already exists and it's not this:
        else if (instance != this)
        {
            //Then destroy this. This enforces the singleton pattern, meaning there can only ever be one instance of a GameManager.
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        for (int i=0;i<instructions.Length;i++)
        {
            if (i!=collideNo)
            {
                instructions[i].SetActive(false);
            }
        }
        // Called once per scene load, so the colour stays the same for the whole tutorial.
        Color();
    }
    void Update()
    {
        TutPanelStatus();
        if (showPanel)
        {
            TouchCheck();
        }
    }
    void Color()
    {
        // The int overload of Random.Range excludes the upper bound, so the index is 0 to 4 and
        // color needs at least five entries. Fog and camera background use the same index, so the
        // distance fades into the sky colour.
        int randomNo = Random.Range(0, 5);
        RenderSettings.fogColor = color[randomNo];
        RenderSettings.fog = true;
        Camera.main.backgroundColor = color[randomNo];
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            collideNo++;
            run = false;
            // collideNo has already been incremented, so the first hit turns 0 into 1 and disables
            // boxCollider[0]. That collider then cannot raise this event again.
            boxCollider[collideNo-1].enabled = false;
            tutPanel.SetActive(true);
            showPanel = true;
        }
    }

    /// <summary>
    /// Resumes the run and hides the panel but leaves showPanel unchanged.
    /// </summary>
    public void OkayPressed()
    {
        run = true;
        tutPanel.SetActive(false);
    }
    void TutPanelStatus()
    {
        // This is re-run every frame. Cases 1 to 6 activate only instructions[collideNo], so
        // instructions must be longer than collideNo. Case 0 shows blank text, and a value above 6
        // leaves the text and objects as they were.
        switch(collideNo)
        {
            case 0:
                instruction.text = "    ";
                break;
            case 1:
                for (int i=0;i<instructions.Length;i++)
                {
                    if (i!=collideNo)
                    {
                        instructions[i].SetActive(false);
                    }
                    else
                    {
                        instructions[i].SetActive(true);
                    }
                 }
                instruction.text = "SWIPE RIGHT TO MOVE RIGHT";
                break;
            case 2:
                for (int i = 0; i < instructions.Length; i++)
                {
                    if (i != collideNo)
                    {
                        instructions[i].SetActive(false);
                    }
                    else
                    {
                        instructions[i].SetActive(true);
                    }
                }
                    instruction.text = "SWIPE LEFT TO MOVE LEFT";
                break;
            case 3:
                for (int i = 0; i < instructions.Length; i++)
                {
                    if (i != collideNo)
                    {
                        instructions[i].SetActive(false);
                    }
                    else
                    {
                        instructions[i].SetActive(true);
                    }
                }
                instruction.text = "SWIPE DOWN TO MOVE CLOSER";
                break;
            case 4:
                for (int i = 0; i < instructions.Length; i++)
                {
                    if (i != collideNo)
                    {
                        instructions[i].SetActive(false);
                    }
                    else
                    {
                        instructions[i].SetActive(true);
                    }
                }
                instruction.text = "SWIPE UP TO MOVE AWAY";
                break;
            case 5:
                for (int i = 0; i < instructions.Length; i++)
                {
                    if (i != collideNo)
                    {
                        instructions[i].SetActive(false);
                    }
                    else
                    {
                        instructions[i].SetActive(true);
                    }
                }
                instruction.text = "TAP AND HOLD TO REDUCE SPEED";
                break;
            case 6:
                for (int i = 0; i < instructions.Length; i++)
                {
                    if (i != collideNo)
                    {
                        instructions[i].SetActive(false);
                    }
                    else
                    {
                        instructions[i].SetActive(true);
                    }
                }
                instruction.text = "  ";
                break;
        }
    }
    /// <summary>
    /// Steps 1 to 5 each accept only their own gesture: right, left, down, up, then holding
    /// tap_two. Step 6 has no gesture here, so only OkayPressed resumes the run after it.
    /// </summary>
    void TouchCheck()
    {
        if (collideNo == 1 && TouchScript.Instance.swipeRight)
        {
            run = true;
            showPanel = false;
            tutPanel.SetActive(false);
        }
        else if (collideNo == 2 && TouchScript.Instance.swipeLeft)
        {
            run = true;
            showPanel = false;
            tutPanel.SetActive(false);
        }
        else if (collideNo == 3 && TouchScript.Instance.swipeDown)
        {
            run = true;
            showPanel = false;
            tutPanel.SetActive(false);
        }
        else if (collideNo == 4 && TouchScript.Instance.swipeUp)
        {
            run = true;
            showPanel = false;
            tutPanel.SetActive(false);
        }
        else if (collideNo== 5 && TouchScript.Instance.tap_two)
        {
            run = true;
            showPanel = false;
            tutPanel.SetActive(false);
        }
    }

    public void Back(string sceneName)
    {
        // Stores 2 under FIRSTTIMEOPENNING before loading the requested scene.
        PlayerPrefs.SetInt("FIRSTTIMEOPENNING", 2);
        SceneManager.LoadScene(sceneName);
    }
}

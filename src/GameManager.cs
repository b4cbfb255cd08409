/*
 * Runs a play session as a singleton: it shows and hides the UI panels, runs a three-second
 * countdown, tracks the playing, dead and complete flags, and computes the share of diamonds
 * collected. The button handlers for challenge, replay, next and menu reset those flags. They
 * spawn obstacles and coins through ObstacleManager and CoinManager, restart the countdown by
 * setting time to 0.01 and ask for a diamond recount. Each frame, Update advances the countdown,
 * checks whether the round has ended, finds the tagged level objects again so they can be
 * destroyed, and refreshes the percentage. PlayerScript ends a round by writing time and
 * isPlaying, and PlayerManager reads the flags to decide whether to move.
 */
using EZCameraShake;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// True while a round runs. GameStatus starts a panel coroutine on each frame that the round is
    /// over and this is false, and those coroutines set it back to true.
    /// </summary>
    public bool isPlaying;
    public bool levelComplete;
    public bool isDead;

    public int selectedPlayer;

    public int levelNo;

    public bool spawnObstacles;

    public bool countDiamonds;

    /// <summary>
    /// Countdown clock in seconds. Values above 0 and up to 3.5 advance it, 4 means the countdown
    /// is finished, and 0 (set by PlayerScript on a hit) stops it.
    /// </summary>
    public float time;

    /// <summary>
    /// Mirrors the digit shown in countTxt: 3, 2, 1, then 0 for START.
    /// </summary>
    public int countTime;
    public Text countTxt;

    public float startWait;

    /// <summary>
    /// Gates the countdown's advance. CountdownStatus clears it once time reaches 3.5.
    /// </summary>
    private bool startCount;

    /// <summary>
    /// Drawn in Awake as 0 to 4.
    /// </summary>
    public int randomNo;

    /// <summary>
    /// Filled from tags on every Update. The Destroy methods work on whatever these held at the
    /// last Update.
    /// </summary>
    public GameObject[] obstacles;
    public GameObject[] diamonds;
    public GameObject[] parents;

    /// <summary>
    /// Delay in seconds before the end or fail panel appears.
    /// </summary>
    public float waitTime;

    /// <summary>
    /// Loaded from the "Coins" key when present; otherwise it keeps its inspector value.
    /// </summary>
    public int funRunCoin;

    public PlayerManager pm;

    public GameObject playerManager;

    /// <summary>
    /// Captured in Start. Replay, next and menu put the player root back here.
    /// </summary>
    public Vector3 playerStartPosition;

    public ObstacleManager om;
    public CoinManager cm;

    /// <summary>
    /// Returns null until a GameManager's Awake has run.
    /// </summary>
    public static GameManager Instance
    {       
        get
        {
            return instance;
        }   
    }

    private static GameManager instance = null;

    private void Awake()
    {
        //Singleton pattern
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A second GameManager destroys its own object, leaving the first one as Instance.
            Destroy(gameObject);
        }

        // Drawn before any Start, since ChallangeAppereance reads it in its own.
        randomNo = Random.Range(0, 5);

        // GetInt returns the default 1 when the key is unset, so the welcome panel shows until
        // some other value is stored.
        if (PlayerPrefs.GetInt("FIRSTTIMEOPENNING", 1) == 1)
        {
            welcomePanel.SetActive(true);
        }
        else
        {
            welcomePanel.SetActive(false);
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        // Only the start panel begins visible; the UI fields are declared further down in the
        // class.
        startPanel.SetActive(true);
        endPanel.SetActive(false);
        timerPanel.SetActive(false);
        challangePanel.SetActive(false);
        failPanel.SetActive(false);
        gamePanel.SetActive(false);
        shopPanel.SetActive(false);
        pausePanel.SetActive(false);
        exitPanel.SetActive(false);
        ratePanel.SetActive(false);   

        // Recorded before any movement so that later resets return to the scene's starting place.
        playerStartPosition = playerManager.transform.position;

        GetSaved();

        startCount = true;

        // GetInt returns 0 when "Best Score" is absent. The score is submitted to the leaderboard
        // on every launch.
        funRunScore = PlayerPrefs.GetInt("Best Score");
        PlayGameServices.Instance.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", funRunScore);
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown is updated before GameStatus checks for the end of a round.
        Countdown();

        GameStatus();

        // Looked up again every frame so that the Destroy methods remove the objects that exist
        // now.
        obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
        diamonds = GameObject.FindGameObjectsWithTag("Diamond");
        parents = GameObject.FindGameObjectsWithTag("Parent");

        // One-shot flag set by the round-start handlers. Clearing it here starts CheckDiamonds
        // only once per round.
        if (countDiamonds)
        {
            CountDiamonds();
            countDiamonds = false;
        }

        // Runs every frame even before the first diamond count; while totalDiamond is still 0 the
        // share counts as 0.
        CalculatePrecentage();

        PressBack();
    }

    /// <summary>
    /// Without a saved "Coins" value, funRunCoin is left unchanged.
    /// </summary>
    private void GetSaved()
    {
        if (PlayerPrefs.HasKey("Coins"))
        {
            funRunCoin = PlayerPrefs.GetInt("Coins");
        }
    }

    /// <summary>
    /// Loads scene by name
    /// </summary>
    /// <param name="sceneName"></param>
    public void ChangeScene(string sceneName)
    {
        // Loads the named scene, which has to be in the build's scene list.
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// If challenge button is pressed - Opens the challenge panel
    /// </summary>
    public void OnPressChallange()
    {
        endPanel.SetActive(false);
        startPanel.SetActive(false);
        challangePanel.SetActive(true);
    }

    /// <summary>
    /// Selects the challenge.
    /// Also loads percentage of previouly played level
    /// </summary>
    /// <param name="challangeNo"></param>
    public void SelectedChallange(int challangeNo)
    {
        // Makes the next CalculatePrecentage call zero diamondCount for the new round.
        resetPercentage = true;
        levelNo = challangeNo;

        // Spawns the level content for the newly chosen levelNo; ObstacleManager reads levelNo
        // while spawning.
        om.SpawnObstacle();
        cm.SpawnCoins();

        // Countdown only runs while time is above 0. Starting at 0.01 enters the "3" phase at
        // once.
        time = 0.01f;
        countTime = 3;
        startCount = true;

        challangePanel.SetActive(false);
        timerPanel.SetActive(true);

        // Asks Update to recount the diamonds after this round's content has been spawned.
        countDiamonds = true;

        // Reads a key such as "Percentage3" for level 3, which is 0 if it was never saved.
        savedPercentage = PlayerPrefs.GetInt("Percentage" + levelNo);
    }

    /// <summary>
    /// Replay level.
    /// </summary>
    public void OnPressReplay()
    {
        // Asks for an interstitial before resetting, unless "Ads_1" has been changed from 1.
        ShowAd();

        resetPercentage = true;
        isDead = false;
        levelComplete = false;
        isPlaying = false;

        // Moves the root back and then lets PlayerManager restore the two runners and clear their
        // movement modes.
        playerManager.transform.position = playerStartPosition;
        pm.ResetPlayerPosition();

        om.SpawnObstacle();
        cm.SpawnCoins();

        time = 0.01f;
        countTime = 3;
        startCount = true;

        endPanel.SetActive(false);
        timerPanel.SetActive(true);
        failPanel.SetActive(false);

        countDiamonds = true;

        savedPercentage = PlayerPrefs.GetInt("Percentage" + levelNo);
    }

    public void OnPressNext()
    {
        // Levels not divisible by 5 advance to the next one. For example, 4 goes to 5, while 5,
        // 10, 15 or 0 go back to the start panel.
        if (levelNo%5 != 0)
        {
            resetPercentage = true;
            isDead = false;
            levelComplete = false;
            isPlaying = false;

            levelNo++;

            // Spawned after levelNo++ so that ObstacleManager and the spawners see the new level.
            om.SpawnObstacle();
            cm.SpawnCoins();

            time = 0.01f;
            countTime = 3;
            startCount = true;

            timerPanel.SetActive(true);

            playerManager.transform.position = playerStartPosition;
            pm.ResetPlayerPosition();

            endPanel.SetActive(false);
            failPanel.SetActive(false);

            countDiamonds = true;

            savedPercentage = PlayerPrefs.GetInt("Percentage" + levelNo);
        }
        else
        {
            resetPercentage = true;
            isDead = false;
            levelComplete = false;
            isPlaying = false;

            // startCount is not set here, so time waits at 0.01 until SelectedChallange starts the
            // countdown.
            time = 0.01f;
            countTime = 3;

            playerManager.transform.position = playerStartPosition;
            pm.ResetPlayerPosition();

            endPanel.SetActive(false);
            timerPanel.SetActive(false);
            failPanel.SetActive(false);
            challangePanel.SetActive(false);

            // Runs the AdManager's ConfirmInterstetial step unless ads have been turned off in
            // "Ads_1".
            ConfirmAd();

            startPanel.SetActive(true);
        }
    }

    public void OnPressMenu()
    {

        // PressBack paused all audio. It is only resumed when sound effects are not muted.
        if (!AudioManager.Instance.isSFXMute)
        {
            AudioListener.pause = false;
        }
        // Undoes the timeScale of 0 set by PressBack.
        Time.timeScale = 1f;


        resetPercentage = true;
        isDead = false;
        levelComplete = false;
        isPlaying = false;

        time = 0.01f;
        countTime = 3;

        playerManager.transform.position = playerStartPosition;
        pm.ResetPlayerPosition();

        // Uses the arrays filled in the last Update.
        DestroyObstacles();
        DestroyDiamonds();
        DestroyParents();

        // May show the rating prompt on the way back to the menu.
        RatePanel();

        endPanel.SetActive(false);
        timerPanel.SetActive(false);
        failPanel.SetActive(false);
        challangePanel.SetActive(false);
        pausePanel.SetActive(false);
        exitPanel.SetActive(false);

        startPanel.SetActive(true);
    }

    /// <summary>
    /// Countdown before the game starts
    /// </summary>
    private void Countdown()
    {
        // Example: starting from 0.01, time grows by deltaTime and passes the 3, 2, 1 and START
        // phases. The frame that takes it past 3.5 calls CountdownStatus, which sets it to 4 in
        // the same frame. Time therefore never rests between 3.5 and 4.
        if (time > 0 && time <= 3.5f && startCount)
        {
            timerPanel.SetActive(true);
            time = time + 1 * Time.deltaTime;

            CountdownStatus();
        }
        else if(time == 4)
        {
            timerPanel.SetActive(false);
            gamePanel.SetActive(true);
            isPlaying = true;
        }
    }

    /// <summary>
    /// Maps time to the shown text: [0,1) shows 3, [1,2) shows 2, [2,3) shows 1, [3,3.5) shows
    /// START, and 3.5 or more ends the countdown.
    /// </summary>
    public void CountdownStatus()
    {
        if (time > 0 && time < 1)
        {
            countTime = 3;
            countTxt.text = "3";
        }
        else if (time >= 1 && time < 2)
        {
            countTime = 2;
            countTxt.text = "2";
        }
        else if (time >= 2 && time < 3)
        {
            countTime = 1;
            countTxt.text = "1";
        }
        else if (time >= 3 && time < 3.5f)
        {
            countTime = 0;
            countTxt.text = "START";
        }
        else if (time >= 3.5f)
        {
            time = 4;
            startCount = false;
        }
    }

    /// <summary>
    /// Completion takes priority over death when both flags are set.
    /// </summary>
    public void GameStatus()
    {
        if (levelComplete && !isPlaying)
        {
            StartCoroutine(FinishPanel());
        }
        else if (isDead && !isPlaying)
        {
            StartCoroutine(FailPanel());
        }
    }

    /// <summary>
    /// Waits waitTime in scaled time, then shows the end panel and clears the level objects.
    /// </summary>
    IEnumerator FinishPanel()
    {
        yield return new WaitForSeconds(waitTime);
        endPanel.SetActive(true);
        gamePanel.SetActive(false);
        DestroyObstacles();
        DestroyDiamonds();
        DestroyParents();

        // Setting isPlaying 0.2 seconds later ends the GameStatus condition that keeps starting
        // this coroutine.
        yield return new WaitForSeconds(0.2f);
        isPlaying = true;
    }

    IEnumerator FailPanel()
    {
        yield return new WaitForSeconds(waitTime);
        failPanel.SetActive(true);
        gamePanel.SetActive(false);
        DestroyObstacles();
        DestroyDiamonds();
        DestroyParents();

        yield return new WaitForSeconds(0.2f);
        isPlaying = true;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame. Entries already destroyed or empty arrays are
    /// simply passed over by Unity.
    /// </summary>
    private void DestroyObstacles()
    {
        for (int i = 0; i < obstacles.Length; i++)
        {
            Destroy(obstacles[i]);
        }
    }
    private void DestroyDiamonds()
    {
        for (int i = 0; i < diamonds.Length; i++)
        {
            Destroy(diamonds[i]);
        }
    }
    private void DestroyParents()
    {
        for (int i = 0; i < parents.Length; i++)
        {
            Destroy(parents[i]);
        }
    }

    public void CountDiamonds()
    {
        StartCoroutine(CheckDiamonds());
    }

    /// <summary>
    /// Counts Diamond-tagged objects half a second after a round starts. That count becomes the
    /// denominator of the percentage.
    /// </summary>
    IEnumerator CheckDiamonds()
    {
        yield return new WaitForSeconds(0.5f);
        diamonds = GameObject.FindGameObjectsWithTag("Diamond");
        totalDiamond = diamonds.Length;
    }

    #region PERCENTAGE
    public GameObject endPanel;
    public GameObject startPanel;
    public GameObject challangePanel;
    public GameObject timerPanel;
    public GameObject failPanel;
    public GameObject gamePanel;
    public GameObject welcomePanel;
    public GameObject shopPanel;
    public GameObject pausePanel;
    public GameObject exitPanel;
    public GameObject ratePanel;

    public GameObject adObj;

    /// <summary>
    /// Number of diamonds collected in the current round. It is zeroed through resetPercentage.
    /// </summary>
    public int diamondCount;
    private GameObject[] diamondsObj;
    /// <summary>
    /// A float, so diamondCount / totalDiamond divides in floating point. It stays 0 until the
    /// first count.
    /// </summary>
    float totalDiamond;
    public float percentage;
    public Text percentageTxt;
    /// <summary>
    /// Set by the round-start handlers and consumed by CalculatePrecentage.
    /// </summary>
    public bool resetPercentage;

    public Image percentageImg;

    /// <summary>
    /// Saved best share for the current level, loaded when a round starts.
    /// </summary>
    public int savedPercentage;
    public bool checkPercent;

    private void CalculatePrecentage()
    {
        // Example: 3 of 8 diamonds gives 37.5, which the int cast truncates to 37 and shows as
        // "37%".
        percentage = totalDiamond > 0 ? (diamondCount / totalDiamond) * 100 : 0;
        percentage = (int)percentage;
        percentageTxt.text = percentage.ToString() + "%";

        // The reset runs after the text is built, so the zeroed count appears from the next call.
        if (resetPercentage)
        {
            diamondCount = 0;
            resetPercentage = false;
        }

        ShowPercentage();
    }

    private void ShowPercentage()
    {
        // Fill fraction between 0 and 1 without truncation. For example, 3 of 8 gives 0.375.
        float percent = totalDiamond > 0 ? diamondCount / totalDiamond : 0;

        percentageImg.fillAmount = percent;
    }
    #endregion

    public void ShopPressed()
    {
        shopPanel.SetActive(true);
    }

    public AudioSource audioSource;
    /// <summary>
    /// Escape is also what Unity reports for the Android back button. During play it pauses with
    /// the pause panel; otherwise it opens the exit panel. Both cases pause audio and time.
    /// </summary>
    private void PressBack()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioListener.pause = true;

            if (isPlaying)
            {
                isPlaying = false;
                Time.timeScale = 0f;
                pausePanel.SetActive(true);
            }
            else if (!isPlaying)
            {
                Time.timeScale = 0f;
                exitPanel.SetActive(true);
            }
        } 
    }

    /// <summary>
    /// Restores time and audio after the exit prompt is dismissed.
    /// </summary>
    public void QuitCancled()
    {

        if (!AudioManager.Instance.isSFXMute)
        {
            AudioListener.pause = false;
        }

        Time.timeScale = 1f;
        exitPanel.SetActive(false);
    }

    /// <summary>
    /// Sets isPlaying back to true, which PressBack cleared when it opened the pause panel.
    /// </summary>
    public void PressResume()
    {
        Time.timeScale = 1f;

        if (!AudioManager.Instance.isSFXMute)
        {
            AudioListener.pause = false;
        }
        isPlaying = true;

        pausePanel.SetActive(false);
    }

    /// <summary>
    /// "Ads_1" defaults to 1, so interstitials are shown until another value is stored.
    /// </summary>
    public void ShowAd()
    {
        if (PlayerPrefs.GetInt("Ads_1", 1) == 1)
        {
            AdManager.Instance.ShowInterstetial();
        }
        else
        {
            return;
        }
    }

    public void ConfirmAd()
    {
        if (PlayerPrefs.GetInt("Ads_1", 1) == 1)
        {
            AdManager.Instance.ConfirmInterstetial();
        }
        else
        {
            return;
        }
    }

    public int funRunScore;

    /// <summary>
    /// Range(0, 6) yields 0 to 5, so the prompt appears one time in six while "Has Rated" is still
    /// 1 or unset.
    /// </summary>
    private void RatePanel()
    {
        int number = Random.Range(0, 6);
        Debug.Log(number );

        if (PlayerPrefs.GetInt("Has Rated", 1) == 1)
        {
            if (number == 5)
            {
                ratePanel.SetActive(true);
            }
            else
            {
                ratePanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Storing 2 stops RatePanel from offering the prompt again.
    /// </summary>
    public void Rated()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        PlayerPrefs.SetInt("Has Rated", 2);
        ratePanel.SetActive(false);
    }

    public void NotNow()
    {
        ratePanel.SetActive(false);
    }

    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    public void Exit()
    {
        Application.Quit();
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Singleton holding run state, UI panels and saved progress. Other scripts reach it through
/// Instance.
/// </summary>
public class LevelManager : MonoBehaviour
{

    //bool for checking game is playing
    public bool isPlaying;

    //Current Speed for Game Play
    public float currentSpeed;
    //Player Coin
    public int coin;

    //Score to show on UI during Game Play
    public int score;
    //Best Score
    public int bestScore;
    //Coin show on the Ui panel
    public Text coinTxt;
    public static LevelManager Instance
    {
        get { return instance; }
    }

    //score show on the Ui
    public Text scoreTxt;
    //Best score Show on the UI Panel
    public Text bestScoreTxt;

    //Shows Coin on Select Level Panel
    public Text levelSelectCoinTxt;
    //Current selected level
    public int level;


    //Max Level cleared by player
    public int maxLevelCleared;

    //level cost
    public int levelCost;

    //Used to calculate the level cost
    public int costLevel;

    //Text that shows the cost user should pay to play the level
    public Text levelCostTxt;

    public Text selectLevelTxt;

    //for Spawning First Block
    public bool spawnFirstBlock;
    //used for level in locked and unlocked
    public Button selectedButton;

    //randomNO is used to spawn the different color level
    public int spawnNo;
    public int randomNo;

    //panels
    public GameObject startPanel, levelPanel, gamePanel, pausePanel, endPanel, winPanel;

    //Shared Reference of LevelManager 
    /// <summary>
    /// Shared reference of LevelManager.
    /// </summary>
    /// <returns>Shared Instance of LevelManager</returns>

    private static LevelManager instance = null;
    /// <summary>
    /// The first instance is kept, and any later copy destroys its own object. GetSaved in Start
    /// sets maxLevelCleared again, so the value set here is replaced.
    /// </summary>
    private void Awake()
    {
        //Object is to remove the duplication of the object in the level
        if (instance == null)
        {
            //Assigning instance to the current gameObject
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Drawn before any Start, since LevelPanel and AppearanceChange read it in theirs.
        randomNo = Random.Range(0, 5);

        if (maxLevelCleared == 0)
        {
            maxLevelCleared = 1;
        }
        else if (PlayerPrefs.HasKey("Max Level"))
        {
            maxLevelCleared = PlayerPrefs.GetInt("Max Level");
        }
    }

    private void Start()
    {
        ///initial state of the player and level

        level = 1;
        GetSaved();
        levelPanel.SetActive(true);
        startPanel.SetActive(false);
        gamePanel.SetActive(false);
        endPanel.SetActive(false);
        pausePanel.SetActive(false);
        winPanel.SetActive(false);
    }

    /// <summary>
    /// CoinCostStatus reads costLevel before SelectButtonStatus sets it from level, so levelCost
    /// catches up with a level change on the next frame.
    /// </summary>
    private void Update()
    {
        CoinCostStatus();
        SelectButtonStatus();
        UpdateScore();
        ScoreUpdate();
        PressBack();
    }

    private void UpdateScore()
    {
        //updating the game panel
        coinTxt.text = coin.ToString();
        scoreTxt.text = score.ToString();
        bestScoreTxt.text = bestScore.ToString();
        selectLevelTxt.text = level.ToString();
        levelCostTxt.text = levelCost.ToString();
    }

    public void StartPressed()
    {
        startPanel.SetActive(false);
        gamePanel.SetActive(true);

        endPanel.SetActive(false);
        levelPanel.SetActive(false);

        isPlaying = true;
    }

    /// <summary>
    /// Reloading the scene resets every field not kept in PlayerPrefs.
    /// </summary>
    public void ReplayPressed()
    {
        ShowAd();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void MenuPressed(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// The best score is written to PlayerPrefs as soon as it is beaten, under the same key
    /// GetSaved reads back.
    /// </summary>
    private void ScoreUpdate()
    {
        //checking for best score
        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt("Best Score", bestScore);
        }
    }

    //getting the all score to show on ui
    private void GetSaved()
    {
        //storing the best score through prefs
        if (PlayerPrefs.HasKey("Best Score"))
        {
            bestScore = PlayerPrefs.GetInt("Best Score");
        }
        //storing the coins through prefs
        if (PlayerPrefs.HasKey("Coins"))
        {
            coin = PlayerPrefs.GetInt("Coins");
        }

        //Unlock Level According to user
        if (PlayerPrefs.HasKey("Max Level"))
        {
            maxLevelCleared = PlayerPrefs.GetInt("Max Level");
        }
        else
        {
            maxLevelCleared = 1;
        }

    }


    /// <summary>
    /// Pays the current levelCost. The play button is only interactable while levelCost is at most
    /// coin.
    /// </summary>
    public void LevelSelected()
    {
        spawnFirstBlock = true;
        //deducting the coin for playing the level
        coin = coin - levelCost;
        startPanel.SetActive(true);
        gamePanel.SetActive(false);
        endPanel.SetActive(false);
        levelPanel.SetActive(false);
    }

    /// <summary>
    /// Keeps level within 1 to 10.
    /// </summary>
    public void PressNext()
    {
        if (level < 10)
        {
            level++;
        }
        else if (level == 10)
        {
            level = 10;
        }
        else
        {
            level = 10;
        }
    }

    public void PressPrevious()
    {
        if (level > 1)
        {
            level--;
        }
        else
        {
            level = 1;
        }
    }

    //for enabling and disabling the play button

    private void SelectButtonStatus()
    {
        levelSelectCoinTxt.text = coin.ToString();
        costLevel = level;
        // Locked when the player can't pay or the level is above maxLevelCleared. For example,
        // with maxLevelCleared 3, levels 4 to 10 stay locked whatever the coins.
        if (levelCost > coin || level > maxLevelCleared)
        {
            selectedButton.interactable = false;
        }
        else
        {
            selectedButton.interactable = true;
        }

    }
    //cost for playing the any particular level
    private void CoinCostStatus()
    {
        // Level 1 is free, and each level from 2 costs 100 per level, so level 7 costs 700. Any
        // other costLevel leaves levelCost unchanged.
        switch (costLevel)
        {
            case 1:
                levelCost = 0;
                break;
            case 2:
                levelCost = 200;
                break;
            case 3:
                levelCost = 300;
                break;
            case 4:
                levelCost = 400;
                break;
            case 5:
                levelCost = 500;
                break;
            case 6:
                levelCost = 600;
                break;
            case 7:
                levelCost = 700;
                break;
            case 8:
                levelCost = 800;
                break;
            case 9:
                levelCost = 900;
                break;
            case 10:
                levelCost = 1000;
                break;
        }
    }
    //For Android Back Button
    private void PressBack()
    {
        // Escape is the Android back key. Audio and time stop and the pause panel shows only
        // during play, since only the pause panel brings them back.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPlaying)
            {
                AudioListener.pause = true;
                isPlaying = false;
                Time.timeScale = 0;
                pausePanel.SetActive(true);
            }

        }
    }

    //Resume Level
    public void PressResume()
    {
        // If SFX is muted, audio stays paused after resuming.
        Time.timeScale = 1;
        if (!FunRunAudioManager.Instance.isSFXMute)
        {
            AudioListener.pause = false;
        }
        isPlaying = true;
        pausePanel.SetActive(false);
    }

    //Take player to the main menu
    public void PressMenu(string name)
    {
        // AudioListener.pause is global and carries over into the loaded scene.
        if (!FunRunAudioManager.Instance.isSFXMute)
        {
            AudioListener.pause = false;
        }
        // PressBack sets timeScale to 0, and it carries over into the loaded scene too.
        Time.timeScale = 1;
        SceneManager.LoadScene(name);
    }

    public void ShowAd()
    {
        // Ads are on when "Ads_1" has never been saved. Any stored value other than 1 skips the
        // interstitial.
        if (PlayerPrefs.GetInt("Ads_1", 1) == 1)
        {
            AdManager.Instance.ShowInterstetial();
        }
        else
        {
            return;
        }
    }
}

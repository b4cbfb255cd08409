using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Activates Google Play Games as the Social platform and wraps sign-in, score reporting and the
/// leaderboard UI.
/// </summary>
public class PlayGameServices : MonoBehaviour
{
    private static PlayGameServices instance = null;

    public static PlayGameServices Instance
    {
        get
        {
            return instance;
        }

    }

    private static System.Action<bool> nn;
    private static System.Action<bool> no;

    public void Awake()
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

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate routes Social calls to Google Play Games, so it has to run before SignIn or
        // AddScoreToLeaderboard.
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// A call while signed out only attempts sign-in. A call while signed in opens the leaderboard
    /// UI instead.
    /// </summary>
    public void SignIn()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Connected");
                }
                else if (!success)
                {
                    Debug.Log("No Connection");
                    return;
                }
            });
        }
        else if (Social.localUser.authenticated)
        {
            ShowLeaderboardUI();
        }
        
    }

    /// <summary>
    /// The callback ignores the result, so a failed report is neither retried nor surfaced.
    /// </summary>
    public void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, (bool success) => {
            // handle success or failure
            if (success)
            {
            }
            else if (!success)
            {
                return;
            }
        });
    }

    private void ShowLeaderboardUI()
    {
            Social.ShowLeaderboardUI();

    }
}

public static class GPGSIds
{
    public const string leaderboard_funrun = "YOUR_LEADERBOARD_ID_FUNRUN";
    public const string leaderboard_speed_challenge = "YOUR_LEADERBOARD_ID_SPEED_CHALLENGE";
}

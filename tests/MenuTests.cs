/*
 * Checks the Menu scene's challenge mode by starting it with chosen saved preferences, sending
 * newline-separated commands through Play.Do and reading back the printed text, the GameManager
 * singleton, PlayerPrefs and tagged scene objects. StartLevel opens the challenge panel, picks a
 * level and waits out the countdown, so most tests begin mid-level. Some tests also set
 * GameManager fields or the mouse directly and step single frames through EngineHost. The
 * assertions cover saved percentages and locks, the countdown, steering and speed, diamonds,
 * crashes, finishing, replay and next, the shop and its purchases, ads, mutes, sign-in, the rate
 * prompt, obstacle ranges and swipe detection.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The challenge-mode jobs of the Menu scene, run through the example host.</summary>
public class MenuTests
{
    /// <summary>
    /// A property, so each use reads GameManager.Instance again after a new Play.Start.
    /// </summary>
    private static GameManager Gm => GameManager.Instance;

    /// <summary>Opens the challenge panel, picks the level and runs through its countdown.</summary>
    private static string StartLevel(int level, params (string, int)[] prefs)
    {
        Play.Start("Menu", prefs);
        // The 3.6 seconds take the countdown past 3, 2 and 1 to START;
        // StartingALevelSpawnsItAndCountsDownBeforePlay shows that play itself begins between 3.5
        // and 4.1 seconds after the pick.
        return Play.Do($"run 0.1\nclick GameManager OnPressChallange\nclick GameManager SelectedChallange {level}\nrun 3.6");
    }

    /// <summary>
    /// Index 0 is the runner furthest to the left, since the runners are sorted by x.
    /// </summary>
    private static Vector3 Runner(int index) => GameObject.FindGameObjectsWithTag("Player").Select(p => p.transform.position).OrderBy(p => p.x).ElementAt(index);

    [Fact]
    public void WelcomePanelShowsOnlyUntilTheFirstLaunchIsStored()
    {
        Play.Start("Menu");
        Assert.Contains("welcomePanel: shown", Play.Do("run 0.1\nshow"));

        // With FIRSTTIMEOPENNING saved as 2, the welcome panel is not shown.
        Play.Start("Menu", ("FIRSTTIMEOPENNING", 2));
        Assert.DoesNotContain("welcomePanel", Play.Do("run 0.1\nshow"));
    }

    [Fact]
    public void ChallengePanelShowsSavedPercentagesTotalsLocksAndFunRunThreshold()
    {
        Play.Start("Menu", ("Percentage1", 100), ("Percentage2", 60), ("Percentage3", 60), ("Percentage4", 60), ("Percentage5", 60));
        string shown = Play.Do("run 0.1\nclick GameManager OnPressChallange\nshow");
        Assert.Contains("percent1: 100%", shown);
        Assert.Contains("percent2: 60%", shown);
        // A level with no saved percentage shows 0%.
        Assert.Contains("percent15: 0%", shown);
        // Level 1 at 100% gets colour (1, 0.84, 0), while level 2 at 60% keeps (1, 1, 1).
        Assert.Equal(new Color(1, 0.84f, 0), EngineHost.Find<PerLevelPercentage>()[0].btnImg.color);
        Assert.Equal(new Color(1, 1, 1), EngineHost.Find<PerLevelPercentage>()[1].btnImg.color);
        // The group total is the mean of its five levels: (100 + 4 × 60) / 5 = 68.
        Assert.Contains("totalPercentTxt1: 68%", shown);
        Assert.DoesNotContain("lockImg2", shown);
        Assert.Contains("lockImg3", shown);
        Assert.Contains("funRunBtn: locked", shown);

        Play.Start("Menu", Enumerable.Range(1, 5).Select(level => ("Percentage" + level, 90)).ToArray());
        // The first SignIn click signs in and the second shows the leaderboard, which by then
        // holds the FunRun total.
        shown = Play.Do("run 0.1\nclick GameManager OnPressChallange\nshow\nclick PlayGameServices SignIn\nclick PlayGameServices SignIn");
        // Five levels at 90 give 450 / 15 = 30, which opens the FunRun button and is reported as
        // the leaderboard score.
        Assert.Contains("funRunPercentTxt: 30", shown);
        Assert.Contains("funRunBtn: interactable", shown);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 30", shown);
    }

    [Fact]
    public void StartingALevelSpawnsItAndCountsDownBeforePlay()
    {
        Play.Start("Menu");
        // Half a second after the pick, the label reads 3 and the level has spawned its obstacles
        // and 16 diamonds.
        Assert.Contains("countTxt: 3", Play.Do("run 0.1\nclick GameManager OnPressChallange\nclick GameManager SelectedChallange 1\nrun 0.5\nshow"));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Obstacle"));
        Assert.Equal(16, GameObject.FindGameObjectsWithTag("Diamond").Length);
        Assert.Contains("countTxt: 2", Play.Do("run 1\nshow"));
        Assert.Contains("countTxt: 1", Play.Do("run 1\nshow"));
        string start = Play.Do("run 1\nshow");
        Assert.Contains("countTxt: START", start);
        // At START, play has not begun yet; the game panel and isPlaying follow about half a
        // second later.
        Assert.DoesNotContain("gamePanel", start);
        Assert.False(Gm.isPlaying);

        Assert.Contains("gamePanel: shown", Play.Do("run 0.6\nshow"));
        Assert.True(Gm.isPlaying);
        Assert.True(RenderSettings.fog);
        // The fog colour comes from Kit.Colours(), and the camera background matches it.
        Assert.Contains(RenderSettings.fogColor, Kit.Colours());
        Assert.Equal(RenderSettings.fogColor, Camera.main.backgroundColor);
        Play.Do("run 2");
        // Two seconds into play, the camera trails the leftmost runner by 10 to 12 units along z.
        Assert.InRange(Camera.main.transform.position.z - Runner(0).z, -12f, -10f);
    }

    [Fact]
    public void SwipesAndArrowKeysSteerTheRunnersAndHoldingSlowsThem()
    {
        StartLevel(1);
        (string command, float left, float right)[] moves =
        {
            ("key UpArrow", -3, 3), ("swipe right", -1, 3), ("swipe left", -3, 1), ("key DownArrow", -1, 1),
            ("key RightArrow", -1, 3), ("key LeftArrow", -3, 1), ("swipe up", -3, 3), ("swipe down", -1, 1),
        };
        foreach ((string command, float left, float right) in moves)
        {
            Play.Do(command + "\nrun 0.25");
            Assert.Equal((left, right), (Runner(0).x, Runner(1).x));
        }

        float z = Runner(0).z;
        Play.Do("hold 1");
        // Holding for one second moves the runner only about 2 forward.
        Assert.InRange(Runner(0).z - z, 1.9f, 2.3f);
    }

    [Theory]
    [InlineData(1, 6)]
    [InlineData(6, 9)]
    [InlineData(11, 12)]
    public void RunSpeedRisesWithEachGroupOfFiveLevels(int level, float speed)
    {
        // Distance is measured over one second after half a second of play; the cases show 6, 9
        // and 12 per second, 3 more for each group of five levels.
        StartLevel(level);
        Play.Do("run 0.5");
        float z = Runner(0).z;
        Play.Do("run 1");
        Assert.InRange(Runner(0).z - z, speed - 0.1f, speed + 0.1f);
    }

    [Fact]
    public void InnerDiamondsGiveTheShareShownByBothLabels()
    {
        StartLevel(1);
        // Fourteen seconds of running collect half the diamonds, shown as 50% in text, 0.50 as the
        // image fill and "50 % " in the counter.
        string shown = Play.Do("run 14\nshow");
        Assert.Contains("percentageTxt: 50%", shown);
        Assert.Contains("percentageImg: 0.50", shown);
        Assert.Contains("countPrecentageTxt: 50 % ", shown);
    }

    [Fact]
    public void HittingAnObstacleShakesTheCameraThenShowsTheFailPanel()
    {
        StartLevel(1);
        // Swiping up and running 2.6 seconds lead the runners into an obstacle; the 30 short
        // frames that follow record the largest camera offset in x.
        Play.Do("swipe up\nrun 2.6");
        float shake = 0;
        for (int frame = 0; frame < 30; frame++)
        {
            Play.Do("run 0.016");
            shake = System.Math.Max(shake, System.Math.Abs(Camera.main.transform.position.x));
        }
        Assert.False(Gm.isPlaying);
        Assert.True(shake > 0.2f);

        // The fail panel is still absent after 0.2 seconds and is shown by 0.8 seconds.
        Assert.DoesNotContain("failPanel", Play.Do("run 0.2\nshow"));
        string shown = Play.Do("run 0.6\nshow");
        Assert.Contains("failPanel: shown", shown);
        Assert.DoesNotContain("gamePanel", shown);
        // Failing removes every obstacle, diamond and level parent and returns the camera to x =
        // 0.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Diamond"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Parent"));
        Assert.InRange(Camera.main.transform.position.x, -0.001f, 0.001f);
    }

    [Fact]
    public void FinishingSavesABetterPercentageAndShowsTheEndPanel()
    {
        StartLevel(1);
        Play.Do("run 14.9");
        // By 14.9 seconds the level ends and a blast effect appears; it is removed before the end
        // panel shows.
        Assert.Contains(EngineHost.Find<DestroyObjects>(), blast => blast.name == "blastEffect");
        Assert.Contains("endPanel: shown", Play.Do("run 1.1\nshow"));
        Assert.Empty(EngineHost.Find<DestroyObjects>());
        Assert.Contains("Percentage1 = 50", Play.Do("prefs"));

        StartLevel(1, ("Percentage1", 80));
        // With 80 saved, a run scoring 50 leaves the saved 80 in place.
        Assert.Contains("Percentage1 = 80", Play.Do("run 16\nprefs"));
    }

    [Fact]
    public void ReplayNextAndMenuAfterARun()
    {
        StartLevel(1);
        Play.Do("run 16\nclick GameManager OnPressReplay\nrun 0.1");
        // After a finished run, replay resets the same level with the runner back at z = 0, the
        // countdown back at 3 and exactly one level parent.
        Assert.Equal((1, 0f, 3), (Gm.levelNo, Runner(0).z, Gm.countTime));
        Assert.Single(GameObject.FindGameObjectsWithTag("Parent"), p => p.name == "level");

        // Next after a finished level 1 moves on to level 2 and its countdown.
        Play.Do("run 20\nclick GameManager OnPressNext\nrun 0.1");
        Assert.Equal(2, Gm.levelNo);
        Assert.Contains("timerPanel: shown", Play.Do("show"));

        Play.Do("run 5\nclick GameManager OnPressMenu\nrun 0.1");
        Assert.Contains("startPanel: shown", Play.Do("show"));
        Assert.False(Gm.isPlaying);
        // Going to the menu stops play, removes the level and puts the runner back at z = 0.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Parent"));
        Assert.Equal(0f, Runner(0).z);
    }

    [Theory]
    [InlineData(4, 5)]
    [InlineData(5, 0)]
    public void NextAdvancesWithinAGroupOfFiveAndReturnsToStartAfterIt(int level, int next)
    {
        StartLevel(level);
        // Thirty seconds finish the level; next from level 4 goes to level 5, while from level 5,
        // the last of its group, it returns to the start panel and keeps the level number.
        string shown = Play.Do("run 30\nclick GameManager OnPressNext\nrun 0.1\nshow");
        Assert.Equal(next == 0 ? level : next, Gm.levelNo);
        Assert.Equal(next == 0, shown.Contains("startPanel: shown"));
        Assert.Equal(next != 0, shown.Contains("timerPanel: shown"));
    }

    [Fact]
    public void BackKeyPausesPlayOrAsksToQuitOnTheStartPanel()
    {
        StartLevel(1);
        Assert.Contains("pausePanel: shown", Play.Do("run 0.5\nkey Escape\nshow"));
        Assert.Equal(0f, Time.timeScale);
        float z = Runner(0).z;
        Play.Do("run 1");
        // With timeScale at 0, a second of running leaves the runner where it was.
        Assert.Equal(z, Runner(0).z);
        Play.Do("click GameManager PressResume\nrun 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Runner(0).z > z);

        Play.Start("Menu");
        // On the start panel, Escape shows the exit prompt instead of pausing.
        Assert.Contains("exitPanel: shown", Play.Do("run 0.1\nkey Escape\nshow"));
        Assert.DoesNotContain("exitPanel", Play.Do("click GameManager QuitCancled\nshow"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("Application.Quit", Play.Do("click GameManager Exit"));
    }

    [Fact]
    public void ShopShowsPricesDeclinesUnpaidPurchasesAndSavesCoins()
    {
        Play.Start("Menu", ("Coins", 70));
        string shown = Play.Do("run 0.1\nclick GameManager ShopPressed\nrun 0.1\nshow");
        Assert.Contains("shopPanel: shown", shown);
        // The free coins offer is priced 0, and the saved 70 coins are shown.
        Assert.Contains("price_4: 0", shown);
        Assert.Contains("coinText: 70", shown);

        // The purchase is declined here, so the coins stay at 70.
        Assert.Contains("PaymentDeclined", Play.Do("click StoreScript Buy1000Coins\nrun 0.1"));
        Assert.Equal(70, Gm.funRunCoin);
        Assert.DoesNotContain("shopPanel", Play.Do("click AdManager RewardedVideo\nclick StoreScript PressBack\nshow"));
        // The rewarded video adds 50 to the 70 coins, and the 120 are saved.
        Assert.Equal(120, PlayerPrefs.GetInt("Coins"));
    }

    [Theory]
    [InlineData("StoreScript Buy1000Coins", 1000, false)]
    [InlineData("StoreScript Buy5000Coins", 5000, true)]
    [InlineData("StoreScript Buy15000Coins", 15000, true)]
    [InlineData("IAPManager BuyNoAds", 0, true)]
    public void EachPaidProductGivesItsCoinsAndRemovesAds(string button, int coins, bool removesAds)
    {
        Play.Start("Menu");
        Play.Do("run 0.1\nclick GameManager ShopPressed");
        // Set after the shop opens so that the click's purchase pays.
        StubStoreController.paysInTests = true;
        string printed = Play.Do("click " + button);
        Assert.Equal(coins, Gm.funRunCoin);
        // Ads_1 reads 1 when unsaved and 2 once ads are removed; the 1000-coin pack leaves it at
        // 1.
        Assert.Equal(removesAds ? 2 : 1, PlayerPrefs.GetInt("Ads_1", 1));
        Assert.Equal(removesAds, printed.Contains("hiding banner"));
    }

    [Fact]
    public void AdsShowUnlessRemovedAndARewardedVideoGivesFiftyCoins()
    {
        Play.Start("Menu");
        Assert.Contains("showing banner", Play.Do("run 0.1"));
        // Picking level 5 directly, finishing it in 20 seconds and pressing next prints an
        // interstitial.
        Assert.Contains("showing interstitial", Play.Do("click GameManager SelectedChallange 5\nrun 20\nclick GameManager OnPressNext"));
        Play.Do("click AdManager RewardedVideo");
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));

        // With Ads_1 saved as 2, the banner is hidden and nothing is shown across next and five
        // replays.
        Play.Start("Menu", ("Ads_1", 2));
        string printed = Play.Do("run 0.1\nclick GameManager SelectedChallange 5\nrun 20\nclick GameManager OnPressNext");
        for (int i = 0; i < 5; i++)
        {
            printed += Play.Do("click GameManager OnPressReplay\nrun 0.1");
        }
        Assert.Contains("hiding banner", printed);
        Assert.DoesNotContain("showing", printed);
    }

    [Fact]
    public void EveryFifthReplayShowsAnInterstitial()
    {
        StartLevel(1);
        for (int replay = 1; replay <= 10; replay++)
        {
            // Only replays 5 and 10 print an interstitial.
            Assert.Equal(replay % 5 == 0, Play.Do("click GameManager OnPressReplay\nrun 0.1").Contains("showing interstitial"));
        }
    }

    [Fact]
    public void MuteTogglesSwitchSpritesSaveAndSilenceMusicAndSwipes()
    {
        StartLevel(1);
        AudioManager audio = AudioManager.Instance;
        // During play, audios[1] plays the run music and audios[0] is silent; a swipe plays the
        // player manager's sound.
        Assert.True(audio.audios[1].isPlaying && audio.audios[1].clip == audio.runMusic);
        Assert.False(audio.audios[0].isPlaying);
        Play.Do("swipe up");
        Assert.True(Gm.pm.audioSource.isPlaying);

        Play.Start("Menu");
        Play.Do("run 0.1");
        audio = AudioManager.Instance;
        Assert.True(audio.audios[0].isPlaying);
        Play.Do("click AudioManager MusicMuteToggle\nclick AudioManager SFXMuteToggle");
        // Each toggle swaps its button sprite and saves 1 under its key; muting music also stops
        // the menu track.
        Assert.Equal(("musicOff", "sFXOff"), (audio.musicButton.sprite.name, audio.sFXButton.sprite.name));
        Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("music"), PlayerPrefs.GetFloat("sfx")));
        Assert.False(audio.audios[0].isPlaying);

        Play.Do("click GameManager SelectedChallange 1\nrun 3.6\nswipe up\nrun 3");
        Assert.False(Gm.pm.audioSource.isPlaying);
        // In the level that follows, neither swipe nor runner sounds nor run music play.
        Assert.All(EngineHost.Find<PlayerScript>(), runner => Assert.False(runner.audioSource[0].isPlaying));
        Assert.False(audio.audios[1].isPlaying);
    }

    [Fact]
    public void SecondSignInShowsTheLeaderboardWithTheBestScore()
    {
        Play.Start("Menu", ("Best Score", 42));
        Play.Do("run 0.1");
        Assert.Contains("Connected", Play.Do("click PlayGameServices SignIn"));
        // The second click, made while signed in, reports the saved best of 42 and shows it on the
        // leaderboard.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 42", Play.Do("click PlayGameServices SignIn"));
    }

    [Fact]
    public void RatePromptOpensTheStorePageOrGoesAway()
    {
        StartLevel(1);
        foreach (string answer in new[] { "NotNow", "Rated" })
        {
            // The prompt does not come on every menu press, so presses repeat until it shows, up
            // to 200.
            for (int tries = 0; tries < 200 && !Gm.ratePanel.activeSelf; tries++)
            {
                Play.Do("click GameManager OnPressMenu");
            }
            Assert.True(Gm.ratePanel.activeSelf);
            // Only Rated opens the store page, and either answer closes the prompt.
            Assert.Equal(answer == "Rated", Play.Do("click GameManager " + answer).Contains("Application.OpenURL"));
            Assert.False(Gm.ratePanel.activeSelf);
        }
        // After Rated, Has Rated is 2 and 200 more menu presses never bring the prompt back.
        Assert.Equal(2, PlayerPrefs.GetInt("Has Rated"));
        for (int tries = 0; tries < 200; tries++)
        {
            Play.Do("click GameManager OnPressMenu");
            Assert.False(Gm.ratePanel.activeSelf);
        }
    }

    [Theory]
    [InlineData(0.5f, "3", 3)]
    [InlineData(1f, "2", 2)]
    [InlineData(2.9f, "1", 1)]
    [InlineData(3f, "START", 0)]
    public void CountdownLabelFollowsTheElapsedTime(float time, string label, int count)
    {
        Play.Start("Menu");
        Play.Do("run 0.1");
        // Sets the elapsed time directly and calls CountdownStatus without stepping frames; at
        // exactly 1 second the label is already 2, and at 3 it reads START with the count at 0.
        Gm.time = time;
        Gm.CountdownStatus();
        Assert.Equal((label, count), (Gm.countTxt.text, Gm.countTime));
    }

    [Theory]
    [InlineData(1, "outerObstacle", "outerWall")]
    [InlineData(2, "innerObstacle", "innerWall")]
    [InlineData(4, "mixedObstacle", "mixedObstacle")]
    public void EachLevelSpawnsOnlyItsRangeOfObstacles(int level, string one, string other)
    {
        StartLevel(level);
        // The fixed block and sideBlocks pieces are left out, which leaves the five obstacles
        // picked for the level's range.
        string[] spawned = GameObject.FindGameObjectsWithTag("Obstacle").Select(o => o.name).Where(n => n != "block" && n != "sideBlocks").ToArray();
        Assert.Equal(5, spawned.Length);
        Assert.All(spawned, name => Assert.Contains(name, new[] { one, other }));
    }

    [Fact]
    public void LevelsPastFifteenSpawnNoObstacles()
    {
        StartLevel(16);
        // At level 16, no obstacle spawner exists.
        Assert.Empty(EngineHost.Find<SpawnObstacle>());
    }

    [Theory]
    [InlineData(40, 0, "")]
    [InlineData(0, -60, "down")]
    [InlineData(60, 40, "right")]
    [InlineData(-60, 59, "left")]
    [InlineData(50, 50, "up")]
    public void ASwipeNeedsFiftyPixelsAndTakesTheLongerAxis(float dx, float dy, string expected)
    {
        Play.Start("Menu");
        Play.Do("run 0.1");
        // The button is held at (500, 500) for one frame, then the pointer moves by (dx, dy) in
        // the next, still held.
        EngineHost.SetMouse(new Vector3(500, 500, 0), true);
        EngineHost.Step();
        EngineHost.SetMouse(new Vector3(500 + dx, 500 + dy, 0), true);
        EngineHost.Step();
        TouchScript touch = TouchScript.Instance;
        // The flags are read in the order left, right, up, down. The cases show that 40 pixels is
        // too short, that the longer axis wins, as with (60, 40) giving right, and that a tie at
        // (50, 50) gives up.
        string swiped = touch.SwipeLeft ? "left" : touch.SwipeRight ? "right" : touch.SwipeUp ? "up" : touch.SwipeDown ? "down" : "";
        Assert.Equal(expected, swiped);
    }
}

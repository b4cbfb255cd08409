/*
 * Checks the FunRun scene's endless mode by starting it with chosen saved preferences, sending
 * newline-separated commands through Play.Do and reading back the returned text, the LevelManager
 * singleton, PlayerPrefs and objects in the scene. Most tests share one flow: level select, paying
 * for a level, pressing start, then running, which Begin performs in that order. Tests that must
 * react to each new level step frames one at a time through RunSteering instead of one long run
 * command. The assertions cover costs and locks, track and road chaining, scoring and saving, the
 * level-ten win, crashes, pausing, replays, scene changes and music.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The endless-mode jobs of the FunRun scene, run through the example host.</summary>
public class FunRunTests
{
    /// <summary>
    /// A property rather than a stored field, so each use reads LevelManager.Instance again after a
    /// scene is started or loaded anew.
    /// </summary>
    private static LevelManager Lm => LevelManager.Instance;

    /// <summary>Picks the level in level select, pays for it and starts the run.</summary>
    private static void Begin(int level, params (string, int)[] prefs)
    {
        Play.Start("FunRun", prefs);
        Play.Do("run 0.1");
        // Selection starts at level 1, so PressNext is clicked level - 1 times: none for level 1,
        // four for level 5.
        for (int i = 1; i < level; i++)
        {
            Play.Do("click LevelManager PressNext");
        }
        // Each click is followed by a short run so the scene can update before the next click;
        // StartPressed comes last, after LevelSelected has paid.
        Play.Do("run 0.1\nclick LevelManager LevelSelected\nrun 0.1\nclick LevelManager StartPressed");
    }

    /// <summary>Runs, moving the runners to the inner lanes on odd levels and the outer ones on even levels.</summary>
    private static void RunSteering(float seconds)
    {
        // Starts at 0 so the first frame whose level is from 1 to 10 sends a swipe; after that a
        // swipe goes out once per level change, not every frame.
        int level = 0;
        // Counts 60 frames per second of the asked time, so 30 seconds gives 1800 calls to
        // EngineHost.Step.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            // Levels above 10 get no swipe; level 11 is reached after the level-ten win.
            if (Lm.level != level && Lm.level <= 10)
            {
                level = Lm.level;
                // Level 2 sends swipe up and level 3 swipe down, e.g. lanes -3 and 3 versus -1 and
                // 1 in the Menu tests' move table.
                Play.Do(level % 2 == 0 ? "swipe up" : "swipe down");
            }
            EngineHost.Step();
        }
    }

    /// <summary>
    /// Sorted ascending so the array can be compared with an expected pair whatever order the
    /// objects are found in.
    /// </summary>
    private static float[] RunnerXs => GameObject.FindGameObjectsWithTag("Player").Select(p => p.transform.position.x).OrderBy(x => x).ToArray();

    /// <summary>
    /// Reads only the first object tagged Player.
    /// </summary>
    private static float RunnerZ => GameObject.FindGameObjectsWithTag("Player")[0].transform.position.z;

    [Fact]
    public void LevelSelectShowsLevelCostAndLock()
    {
        Play.Start("FunRun", ("Coins", 250), ("Max Level", 2));
        // PressPrevious at level 1 still shows level 1, so selection does not go below it.
        string shown = Play.Do("run 0.1\nclick LevelManager PressPrevious\nrun 0.1\nshow");
        Assert.Contains("levelPanel: shown", shown);
        // The panel's colour is the Kit.Colours() entry at the index LevelManager picked as
        // randomNo.
        Assert.Equal(Kit.Colours()[Lm.randomNo], EngineHost.Find<LevelPanel>()[0].img.color);
        Assert.Contains("selectLevelTxt: 1", shown);
        Assert.Contains("levelCostTxt: 0", shown);
        Assert.Contains("selectedButton: interactable", shown);

        // Level 2 costs 200, which the 250 coins cover and a saved max level of 2 allows.
        shown = Play.Do("click LevelManager PressNext\nrun 0.1\nshow");
        Assert.Contains("selectLevelTxt: 2", shown);
        Assert.Contains("levelCostTxt: 200", shown);
        Assert.Contains("selectedButton: interactable", shown);
        // Level 3 is locked: it is above the saved max level of 2, and it costs 300, more than 250
        // coins.
        Assert.Contains("selectedButton: locked", Play.Do("click LevelManager PressNext\nrun 0.1\nshow"));
        // Twelve more presses from level 3 still show 10, so selection stops at the last level.
        Assert.Contains("selectLevelTxt: 10", Play.Do(string.Concat(Enumerable.Repeat("click LevelManager PressNext\n", 12)) + "run 0.1\nshow"));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 200)]
    [InlineData(10, 1000)]
    public void EachLevelHasItsCost(int level, int cost)
    {
        // The cases fit a cost of 100 per level number with level 1 free; the coins drop by the
        // cost as soon as the run begins, e.g. 5000 - 1000 = 4000 for level 10.
        Begin(level, ("Coins", 5000), ("Max Level", 10));
        Assert.Equal(cost, Lm.levelCost);
        Assert.Equal(5000 - cost, Lm.coin);
    }

    [Theory]
    [InlineData(300, 3, true)]
    [InlineData(299, 3, false)]
    [InlineData(5000, 2, false)]
    public void PlayIsLockedAboveTheMaxLevelOrWithoutTheCoins(int coins, int maxLevel, bool open)
    {
        // Two PressNext clicks select level 3, which costs 300: 300 coins open it, 299 do not, and
        // 5000 coins do not help when the saved max level is 2.
        Play.Start("FunRun", ("Coins", coins), ("Max Level", maxLevel));
        Play.Do("run 0.1\nclick LevelManager PressNext\nclick LevelManager PressNext\nrun 0.1");
        Assert.Equal(open, Lm.selectedButton.interactable);
    }

    [Fact]
    public void SelectingPaysAndLaysTheFirstTrackThenStartRuns()
    {
        Play.Start("FunRun", ("Coins", 1000), ("Max Level", 3));
        string shown = Play.Do("run 0.1\nclick LevelManager PressNext\nclick LevelManager PressNext\nrun 0.1\nclick LevelManager LevelSelected\nrun 0.1\nshow");
        Assert.Contains("startPanel: shown", shown);
        // Selecting level 3 pays 300 of the 1000 coins at once, before StartPressed.
        Assert.Equal(700, Lm.coin);
        // Exactly one obstacle set is laid, the one numbered for the selected level.
        Assert.Single(EngineHost.SceneObjects, o => o.name.StartsWith("obstacleSet"));
        Assert.Contains(EngineHost.SceneObjects, o => o.name == "obstacleSet3");
        Assert.False(Lm.isPlaying);

        Assert.Contains("gamePanel: shown", Play.Do("click LevelManager StartPressed\nrun 0.1\nshow"));
        Assert.True(Lm.isPlaying);
    }

    [Fact]
    public void RunnersSpeedUpSteerAndTracksChainLevelAfterLevel()
    {
        // Level 1 costs nothing, so no coins need to be saved.
        Begin(1);
        Play.Do("run 0.3\nswipe right\nrun 0.3");
        Assert.Equal(new[] { -1f, 3f }, RunnerXs);
        Play.Do("key LeftArrow\nrun 0.3");
        Assert.Equal(new[] { -3f, 1f }, RunnerXs);
        Play.Do("swipe down");
        float z = RunnerZ;
        // Holding for half a second moves the runners forward by only about 1, roughly 2 per
        // second.
        Play.Do("hold 0.5");
        Assert.InRange(RunnerZ - z, 0.9f, 1.3f);

        float speed = Lm.currentSpeed;
        Play.Do("run 1");
        // Over one second of running, the speed rises by at least 0.5 and stays at or below 14.
        Assert.InRange(Lm.currentSpeed, speed + 0.5f, 14);
        // The camera trails the runners by 10 to 13 units along z.
        Assert.InRange(Camera.main.transform.position.z - RunnerZ, -13f, -10f);
        Play.Do("run 2");

        RunRoadAndTracks();
    }

    private static void RunRoadAndTracks()
    {
        FunrunPlayerManager pm = FunrunPlayerManager.Instance;
        Assert.True(pm.accelerating);
        Assert.True(pm.deaccelerating);
        Assert.Equal(1, Lm.level);
        // While on level 1, the in-world labels read LEVEL and 2, the next level.
        Assert.Equal(new[] { "LEVEL", "2" }, EngineHost.Find<TMPro.TextMeshPro>().Select(t => t.text));
        RunSteering(30);
        Assert.True(Lm.level >= 6);
        Assert.True(Lm.isPlaying);
        string[] sets = EngineHost.SceneObjects.Where(o => o.name.StartsWith("obstacleSet")).Select(o => o.name).ToArray();
        // Every reached level keeps its obstacle set in order, e.g. obstacleSet1 to obstacleSet6
        // at level 6.
        Assert.Equal(Enumerable.Range(1, Lm.level).Select(level => "obstacleSet" + level), sets);
        // One distinct track position along z is laid per reached level.
        Assert.Equal(Lm.level, EngineHost.SceneObjects.Where(o => o.name == "track").Select(o => o.transform.position.z).Distinct().Count());
        GameObject[] tiles = EngineHost.SceneObjects.Where(o => o.name.StartsWith("roadTile")).ToArray();
        // Only two road tiles exist, and the first has moved ahead of z = 0.
        Assert.Equal(2, tiles.Length);
        Assert.True(tiles[0].transform.position.z > 0);
        Assert.Equal(new[] { "LEVEL", (Lm.level + 1).ToString() }, EngineHost.Find<TMPro.TextMeshPro>().TakeLast(2).Select(t => t.text));
    }

    [Fact]
    public void MovingBlocksMoveWithinTheirLanes()
    {
        // 500 and 600 coins cover the costs of levels 5 and 6 as 100 per level number.
        Begin(5, ("Coins", 500), ("Max Level", 5));
        Play.Do("run 0.1");
        float[] before = EngineHost.Find<RepeatedMove>().Select(b => b.transform.position.z).ToArray();
        Play.Do("run 0.5");
        Assert.NotEqual(before, EngineHost.Find<RepeatedMove>().Select(b => b.transform.position.z));

        Begin(6, ("Coins", 600), ("Max Level", 6));
        Play.Do("run 0.1");
        before = EngineHost.Find<NonStopRepeated>().Select(b => b.transform.position.z).ToArray();
        Play.Do("run 0.5");
        Assert.NotEqual(before, EngineHost.Find<NonStopRepeated>().Select(b => b.transform.position.z));
    }

    [Fact]
    public void CoinsAndScoreCountAndAreSaved()
    {
        Begin(1, ("Coins", 5), ("Best Score", 3));
        string shown = Play.Do("run 4\nshow");
        // The four seconds of running pick up 4 coins on top of the saved 5, and the new total is
        // saved, not only shown.
        Assert.Contains("coinTxt: 9", shown);
        Assert.Equal(9, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("scoreTxt: 6", shown);
        // A score of 6 beats the saved best of 3, so it is shown and saved as the new best.
        Assert.Contains("bestScoreTxt: 6", shown);
        Assert.Equal(6, PlayerPrefs.GetInt("Best Score"));
    }

    [Fact]
    public void ReachingALevelUnlocksItAndLevelTenWins()
    {
        Begin(1);
        // Six seconds of steering reach level 2, which is saved at once as the new max level.
        RunSteering(6);
        Assert.Equal(2, Lm.level);
        Assert.Equal(2, PlayerPrefs.GetInt("Max Level"));
        // After the scene is loaded again, the level select reads the saved max level of 2.
        Play.Do("load FunRun\nrun 0.1\nclick LevelManager PressNext\nrun 0.1");
        Assert.Equal(2, Lm.maxLevelCleared);

        // Level 10 costs all 1000 coins.
        Begin(10, ("Coins", 1000), ("Max Level", 10));
        // On the last level, the labels read END and an empty string instead of a next level
        // number.
        Assert.Equal(new[] { "END", "" }, EngineHost.Find<TMPro.TextMeshPro>().Select(t => t.text));
        RunSteering(6);
        Assert.Equal(11, Lm.level);
        // Passing level 10 sets the level to 11 with no new obstacle set, stops play and shows the
        // win panel about a second later, while the saved max stays 10.
        Assert.Single(EngineHost.SceneObjects, o => o.name.StartsWith("obstacleSet"));
        Assert.False(Lm.isPlaying);
        Assert.Contains("winPanel: shown", Play.Do("run 1.1\nshow"));
        Assert.Equal(10, PlayerPrefs.GetInt("Max Level"));
    }

    [Fact]
    public void ReachingALevelBelowTheSavedMaxKeepsTheMax()
    {
        Begin(1, ("Max Level", 5));
        RunSteering(6);
        Assert.Equal(2, Lm.level);
        // Reaching level 2 does not lower a saved max level of 5.
        Assert.Equal(5, PlayerPrefs.GetInt("Max Level"));
    }

    [Fact]
    public void CrashingStopsPlayAndShowsScoreAndBest()
    {
        Begin(1, ("Best Score", 50));
        // Swiping up after one second steers the runners into a crash; the loop stops as soon as
        // play ends, at most 120 frames.
        Play.Do("run 1\nswipe up");
        for (int frame = 0; frame < 120 && Lm.isPlaying; frame++)
        {
            EngineHost.Step();
        }
        Assert.False(Lm.isPlaying);
        Play.Do("run 0.1");
        // Just after the crash, the camera is moved off x = 0.
        Assert.NotEqual(0f, Camera.main.transform.position.x);
        string shown = Play.Do("run 1\nshow");
        Assert.Contains("endPanel: shown", shown);
        Assert.DoesNotContain("gamePanel", shown);
        // The end panel shows the score of 2 from the run, while the saved best of 50 is kept.
        Assert.Contains("endScoreTxt: 2", shown);
        Assert.Contains("endBestTxt: 50", shown);
    }

    [Fact]
    public void BackKeyPausesAndButtonsReplayOrGoToMenu()
    {
        Begin(1);
        Assert.Contains("pausePanel: shown", Play.Do("run 0.5\nkey Escape\nshow"));
        Assert.Equal(0f, Time.timeScale);
        // Escape sets timeScale to 0, so PressResume must restore it to 1 before the run goes on.
        Play.Do("click LevelManager PressResume\nrun 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Lm.isPlaying);

        string printed = "";
        // Five replays in a row; only the fifth prints the interstitial.
        for (int replay = 1; replay <= 5; replay++)
        {
            printed = Play.Do("click LevelManager ReplayPressed\nrun 0.1");
            Assert.Contains("levelPanel: shown", Play.Do("show"));
            Assert.Equal(replay == 5, printed.Contains("showing interstitial"));
        }
        Play.Do("key Escape");
        // Escape on the level panel does not pause the audio.
        Assert.False(AudioListener.pause);

        Play.Do("click LevelManager MenuPressed Menu\nrun 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Returns to FunRun through the Menu's GameManager, starts a run and pauses it with
        // Escape, so PressMenu is pressed while timeScale is 0.
        Play.Do("click GameManager ChangeScene FunRun\nrun 0.1\nclick LevelManager LevelSelected\nrun 0.1\nclick LevelManager StartPressed\nrun 0.1\nkey Escape");
        Play.Do("click LevelManager PressMenu Menu\nrun 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Leaving for the menu from the pause restores timeScale to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MusicFollowsTheRunAndKeepsTheMutesSavedInMenu()
    {
        Play.Start("FunRun");
        Play.Do("run 0.1");
        FunRunAudioManager audio = FunRunAudioManager.Instance;
        // audios[0] plays in level select and audios[1] during the run, never both.
        Assert.True(audio.audios[0].isPlaying && !audio.audios[1].isPlaying);
        Play.Do("click LevelManager LevelSelected\nrun 0.1\nclick LevelManager StartPressed\nrun 0.1");
        Assert.True(audio.audios[1].isPlaying && !audio.audios[0].isPlaying);

        Play.Start("Menu");
        // The mutes are toggled in Menu before FunRun loads, so the FunRun audio manager must pick
        // them up from the saved state.
        Play.Do("run 0.1\nclick AudioManager MusicMuteToggle\nclick AudioManager SFXMuteToggle\nclick GameManager ChangeScene FunRun\nrun 0.1");
        audio = FunRunAudioManager.Instance;
        Assert.True(audio.isMusicMute && audio.isSFXMute);
        Play.Do("click LevelManager LevelSelected\nrun 0.1\nclick LevelManager StartPressed\nrun 0.1\nswipe up");
        // With both mutes on, neither music track nor the swipe sound plays.
        Assert.False(audio.audios[0].isPlaying || audio.audios[1].isPlaying || FunrunPlayerManager.Instance.audioSource.isPlaying);
    }
}

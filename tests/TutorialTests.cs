/*
 * Checks the Tutorial scene by driving it through Play: each test starts a fresh engine, loads the
 * scene, types commands, then inspects the printed show output, runner position, TutManager state,
 * saved prefs and active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs of the Tutorial scene, run through the example host.</summary>
public class TutorialTests
{
    /// <summary>
    /// Z position of the first object tagged Player.
    /// </summary>
    private static float RunnerZ => GameObject.FindGameObjectsWithTag("Player")[0].transform.position.z;

    [Fact]
    public void EachPointStopsTheRunnersUntilItsGesture()
    {
        Play.Start("Tutorial");
        Play.Do("run 0.1\nclick TutManager OkayPressed\nrun 0.5");
        float z = RunnerZ;
        Play.Do("run 0.5");
        // A 4-unit gain over 0.5 s means the runners move at about 8 units per second once OK is
        // pressed.
        Assert.InRange(RunnerZ - z, 3.9f, 4.1f);

        (string text, string gesture)[] points =
        {
            ("SWIPE RIGHT TO MOVE RIGHT", "swipe right"), ("SWIPE LEFT TO MOVE LEFT", "swipe left"),
            ("SWIPE DOWN TO MOVE CLOSER", "swipe down"), ("SWIPE UP TO MOVE AWAY", "swipe up"),
            ("TAP AND HOLD TO REDUCE SPEED", "hold 2.5"), ("  ", null),
        };
        for (int point = 1; point <= 6; point++)
        {
            string shown = Play.Do("run 3\nshow");
            Assert.Equal(point, TutManager.Instance.collideNo);
            Assert.Contains("tutPanel: shown", shown);
            Assert.Contains("instruction: " + points[point - 1].text + "\n", shown);
            // Only the instructions object numbered for the current point may appear.
            Assert.Equal(new[] { "instructions" + point }, shown.Split('\n').Where(l => l.StartsWith("instructions")).Select(l => l.Split(':')[0]));
            z = RunnerZ;
            // At point 1 a wrong swipe is also tried, and it must not free the runners either.
            Play.Do(point == 1 ? "swipe left\nrun 1" : "run 1");
            Assert.Equal(z, RunnerZ);
            if (point < 6)
            {
                // The sixth point has no gesture.
                Assert.DoesNotContain("tutPanel", Play.Do(points[point - 1].gesture + "\nshow"));
            }
        }
    }

    [Fact]
    public void BackSavesTheFirstLaunchAndLoadsMenuWithoutTheWelcomePanel()
    {
        Play.Start("Tutorial");
        Play.Do("run 0.1\nclick TutManager Back Menu\nrun 0.1");
        // The value 2 marks the first launch as saved.
        Assert.Equal(2, PlayerPrefs.GetInt("FIRSTTIMEOPENNING"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("welcomePanel", Play.Do("run 0.1\nshow"));
    }
}

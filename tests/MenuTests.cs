using UnityEngine;
using Xunit;

/// <summary>The challenge-mode jobs of the Menu scene, run through the example host.</summary>
public class MenuTests
{
    [Fact]
    public void WelcomePanelShowsOnlyUntilTheFirstLaunchIsStored()
    {
        Play.Start("Menu");
        Assert.Contains("welcomePanel: shown", Play.Do("run 0.1\nshow"));

        Play.Start("Menu", ("FIRSTTIMEOPENNING", 2));
        Assert.DoesNotContain("welcomePanel", Play.Do("run 0.1\nshow"));
    }
}

using UnityEngine;
using Xunit;

// The scripts share static engine state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Loads the Game scene as the example builds it, after the given saved values.
    static GameManager Game(params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var pref in prefs)
            Host.Do("pref " + pref);
        Time.timeScale = 1;
        Host.Start("Game");
        return Engine.Find("GameManager").GetComponent<GameManager>();
    }

    [Fact]
    public void PlayThisMissionCountsDownToPlayWithTheCarAtItsStart()
    {
        var gm = Game("Mission 2", "MissionWon 1");
        Host.Do("MissionHandler.PlayThisMission");
        Assert.True(GameManager.Paused);
        Host.Do("wait 4");
        Assert.False(GameManager.Paused);
        Assert.True(Engine.Find("HudElements 0").activeSelf);
        Assert.Equal(new Vector3(5, 0, -5), gm.GetActiveCar().transform.position);
        Assert.Equal(new Vector3(0, 90, 0), gm.GetActiveCar().transform.localEulerAngles);
    }
}

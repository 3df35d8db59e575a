using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static engine state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes as the example builds them, through its commands.
public class GameTests
{
    static GameObject Find(string name) => Engine.Find(name);
    static string Text(string name) => Find(name).GetComponent<UILabel>().text;

    // Loads the Game scene after the given saved values.
    static GameManager Game(params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var pref in prefs)
            Host.Do("pref " + pref);
        Time.timeScale = 1;
        Host.Start("Game");
        return Find("GameManager").GetComponent<GameManager>();
    }

    // Starts the saved mission and runs its countdown.
    static GameManager Play(params string[] prefs)
    {
        var gm = Game(prefs);
        Host.Do("MissionHandler.PlayThisMission");
        Host.Do("wait 4");
        return gm;
    }

    // What the commands print.
    static string Output(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands)
            Host.Do(command);
        Console.SetOut(console);
        return output.ToString();
    }

    static int Count(string text, string part) => text.Split(part).Length - 1;

    [Fact]
    public void PlayThisMissionCountsDownToPlayWithTheChosenCarAtItsStart()
    {
        var gm = Game("Mission 2", "MissionWon 1", "SelectedCar 2");
        var countdown = Output("MissionHandler.PlayThisMission", "wait 3");
        Assert.True(GameManager.Paused);
        countdown += Output("wait 1");
        Assert.Equal(3, Count(countdown, "PlayOneShot: Beep"));
        Assert.Equal(1, Count(countdown, "PlayOneShot: Go"));
        Assert.False(GameManager.Paused);
        Assert.False(Find("MainPanel").activeSelf);
        Assert.True(Find("HudElements 0").activeSelf);
        Assert.Equal("2", gm.GetActiveCar().name);
        Assert.Equal(new Vector3(5, 0, -5), gm.GetActiveCar().transform.position);
        Assert.Equal(new Vector3(0, 90, 0), gm.GetActiveCar().transform.localEulerAngles);
    }

    [Fact]
    public void TheArrowRidesAboveTheCarAndHeadsForTheBay()
    {
        var car = Play().GetActiveCar();
        float Heading(float x, float z)
        {
            Host.Do($"move {x} 0 {z}");
            Host.Do("wait 1");
            Assert.Equal(new Vector3(x, 2, z), Find("Arrow").transform.position);
            return Find("Arrow").transform.localEulerAngles.y;
        }
        // The bay of level 1 is at (10, 0, 20): north-east of (0, 0, 0), due west of (20, 0, 20).
        float turn = Heading(20, 20) - Heading(0, 0);
        float bearings = 270 - (float)(Math.Atan2(10, 20) * 180 / Math.PI);
        Assert.InRange((turn - bearings + 540) % 360 - 180, -1, 1);
    }

    [Fact]
    public void ParkingWinsAndFillsTheWinPanel()
    {
        Play("TotalCash 100", "BestTime 30");
        Host.Do("wait 9.5");
        Assert.False(Find("Wingame").activeSelf);
        Host.Do("move 10 0 20");
        Host.Do("wait 0.1");
        Assert.True(Find("Wingame").activeSelf);
        Assert.Equal("150", Text("MainScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("MissionWon"));
        Assert.Equal("Blue", Find("Line").GetComponent<MeshRenderer>().material.name);
        Assert.InRange(int.Parse(Text("ScoreWin")), 1690, 1700);
        Assert.Equal("00:00:10", Text("TimerWin"));
        Assert.Equal("00:00:10", Text("TimerBestWin"));
        Assert.InRange(PlayerPrefs.GetFloat("BestTime"), 10, 10.2f);
    }

    [Fact]
    public void AWinKeepsABetterBestTime()
    {
        Play("BestTime 5");
        Host.Do("wait 9.5");
        Host.Do("move 10 0 20");
        Host.Do("wait 0.1");
        Assert.Equal("00:00:10", Text("TimerWin"));
        Assert.Equal("00:00:05", Text("TimerBestWin"));
        Assert.Equal(5, PlayerPrefs.GetFloat("BestTime"));
    }

    [Fact]
    public void TheTimerCountsDownWhilePlayingAndTimesOutOnce()
    {
        Play();
        Host.Do("wait 9.8");
        Host.Do("GameManager.PauseGame");
        Host.Do("wait 5");
        Assert.Equal("00:02:50", Text("CurrentTimeLabel"));
        Host.Do("GameManager.ResumeGame");
        Host.Do("wait 169");
        Assert.False(Find("LoseGame").activeSelf);
        var end = Output("wait 3");
        Assert.True(Find("LoseGame").activeSelf);
        Assert.Equal("Time Out", Text("ReasonMissionFail"));
        Assert.Equal(1, Count(end, "PlayOneShot: GameLose"));
        Assert.Equal(1, Count(end, "interstitial"));
    }

    [Fact]
    public void TheBarrierSwingsDownWaitsAndSwingsBack()
    {
        Game();
        float Angle(float seconds)
        {
            Host.Do("wait " + seconds);
            return Find("Barrier").transform.localEulerAngles.x;
        }
        Assert.Equal(300, Angle(4.1f));
        Assert.Equal(300, Angle(2.8f));
        Assert.InRange(Angle(2), 300, 360);
        Assert.Equal(0, Angle(2.2f));
        Assert.Equal(0, Angle(2.8f));
        Assert.InRange(Angle(2), 300, 360);
    }
}

/*
 * Plays the example's scenes through Host's commands and checks the objects, labels, saved values
 * and printed lines that result. Every "wait" runs whole 0.02 s frames, so "wait 4" runs 200
 * frames and "wait 0.02" runs one. Saved values, Time.timeScale and GameManager.Paused are static
 * and outlive a test, so each test starts with Game, Play or its own DeleteAll and Start. Output
 * swaps the console writer so sounds, ads and opened pages can be counted from Host's printed
 * lines.
 */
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
    static string BayColor() => Find("Line").GetComponent<MeshRenderer>().material.name;
    static GameObject Car() => Find("GameManager").GetComponent<GameManager>().GetActiveCar();

    // Loads the Game scene after the given saved values.
    static GameManager Game(params string[] prefs)
    {
        // DeleteAll removes every value saved by earlier tests, and timeScale is reset because a
        // test that paused leaves it at 0.
        PlayerPrefs.DeleteAll();
        foreach (var pref in prefs)
            Host.Do("pref " + pref);
        Time.timeScale = 1;
        // Starting the scene after the prefs are set lets the Game scene's Awake and Start read
        // them.
        Host.Start("Game");
        return Find("GameManager").GetComponent<GameManager>();
    }

    // Starts the saved mission and runs its countdown.
    static GameManager Play(params string[] prefs)
    {
        var gm = Game(prefs);
        Host.Do("MissionHandler.PlayThisMission");
        // Four seconds covers the countdown: after three seconds the game is still paused, and
        // after the fourth it is running.
        Host.Do("wait 4");
        return gm;
    }

    // What the commands print.
    static string Output(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        // Everything Host prints while the commands run, including Report's lines, goes into the
        // returned text.
        Console.SetOut(output);
        foreach (var command in commands)
            Host.Do(command);
        Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>
    /// Splitting on the part gives one more piece than there are matches; for example, "aXbX" split
    /// on "X" gives three pieces, so the count is 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;
    /// <summary>
    /// Maps any angle into -180 up to 180, so headings can be compared across the wrap. For
    /// example, 350 becomes 890 % 360 - 180 = -10, and -190 becomes 350 - 180 = 170.
    /// </summary>
    static float Turn(float degrees) => (degrees % 360 + 540) % 360 - 180;

    [Fact]
    public void PlayThisMissionCountsDownToPlayWithTheChosenCarAtItsStart()
    {
        var gm = Game("Mission 2", "MissionWon 1", "SelectedCar 2");
        // The beeps and the Go sound may fall on either side of the third second, so the counts
        // are taken over both outputs together.
        var countdown = Output("MissionHandler.PlayThisMission", "wait 3");
        Assert.True(GameManager.Paused);
        countdown += Output("wait 1");
        Assert.Equal(3, Count(countdown, "PlayOneShot: Beep"));
        Assert.Equal(1, Count(countdown, "PlayOneShot: Go"));
        Assert.False(GameManager.Paused);
        Assert.False(Find("MainPanel").activeSelf);
        Assert.True(Find("HudElements 0").activeSelf);
        Assert.Equal("2", gm.GetActiveCar().name);
        // The second entries of PlayerPositions and PlayerRotations that Scenes.cs gives the
        // mission handler.
        Assert.Equal(new Vector3(5, 0, -5), gm.GetActiveCar().transform.position);
        Assert.Equal(new Vector3(0, 90, 0), gm.GetActiveCar().transform.localEulerAngles);
    }

    [Fact]
    public void TheArrowRidesAboveTheCarAndHeadsForTheBay()
    {
        Play();
        float Heading(float x, float z)
        {
            Host.Do($"move {x} 0 {z}");
            Host.Do("wait 1");
            // Each time, the arrow is 2 units above the car's new position.
            Assert.Equal(new Vector3(x, 2, z), Find("Arrow").transform.position);
            return Find("Arrow").transform.localEulerAngles.y;
        }
        // The bay of level 1 is at (10, 0, 20): north-east of (0, 0, 0), due west of (20, 0, 20).
        float turn = Heading(20, 20) - Heading(0, 0);
        // From (0, 0, 0) the bay lies along atan2(10, 20), about 26.57 degrees; from (20, 0, 20)
        // it lies along (-10, 0, 0), which is 270 degrees. The arrow's heading must change by
        // their difference of about 243.43 degrees, give or take one degree after Turn.
        float bearings = 270 - (float)(Math.Atan2(10, 20) * 180 / Math.PI);
        Assert.InRange(Turn(turn - bearings), -1, 1);
    }

    [Fact]
    public void ParkingWinsAndFillsTheWinPanel()
    {
        Play("TotalCash 100", "BestTime 30");
        Host.Do("wait 9.5");
        // Driving time alone does not win: without the car in the bay, Wingame stays hidden.
        Assert.False(Find("Wingame").activeSelf);
        Host.Do("move 10 0 20");
        Host.Do("wait 0.1");
        Assert.True(Find("Wingame").activeSelf);
        Assert.Equal("150", Text("MainScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("MissionWon"));
        Assert.Equal("Blue", BayColor());
        Assert.InRange(int.Parse(Text("ScoreWin")), 1690, 1700);
        Assert.Equal("00:00:10", Text("TimerWin"));
        Assert.Equal("00:00:10", Text("TimerBestWin"));
        // The saved best time of 30 is replaced by the run's time of just over 10 seconds, because
        // that is shorter; the next test keeps a shorter saved one.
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
        // Mission 1 has 3:00. About 10 s have run when the game is paused, leaving 2:50. The label
        // still shows 2:50 after five paused seconds, so paused time is not counted.
        Host.Do("wait 9.8");
        Host.Do("GameManager.PauseGame");
        Host.Do("wait 5");
        Assert.Equal("00:02:50", Text("CurrentTimeLabel"));
        Host.Do("GameManager.ResumeGame");
        // 170 s minus 169 leaves one second, so the game is not lost yet; the next three seconds
        // time it out, with exactly one lose sound and one ad.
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
        // The waits add up to 4.1, 6.9, 8.9, 11.1, 13.9 and 15.9 s. The bar is held at 300 degrees
        // (-60 after wrapping) and is still there at 6.9 s, moves between 300 and 360 at 8.9 s,
        // rests at 0 at 11.1 and 13.9 s, and is moving again at 15.9 s.
        Assert.Equal(300, Angle(4.1f));
        Assert.Equal(300, Angle(2.8f));
        Assert.InRange(Angle(2), 300, 360);
        Assert.Equal(0, Angle(2.2f));
        Assert.Equal(0, Angle(2.8f));
        Assert.InRange(Angle(2), 300, 360);
    }

    [Fact]
    public void TheMainMenuMarksTheCollectionAndShowsMoreGamesOnlyWhenProVersionIsOff()
    {
        PlayerPrefs.DeleteAll();
        Host.Do("pref ProVersion OFF");
        Host.Start("MainMenu");
        // Loading the menu saves InCollection1 as Collected even with every other pref cleared.
        Assert.Equal("Collected", PlayerPrefs.GetString("InCollection1"));
        Assert.True(Find("Moregame").activeSelf);
        Host.Do("pref ProVersion ON");
        Host.Start("MainMenu");
        Assert.False(Find("Moregame").activeSelf);
    }

    [Fact]
    public void PlayLoadsTheStore()
    {
        PlayerPrefs.DeleteAll();
        Host.Start("MainMenu");
        Host.Do("MenuManager.play");
        // The label changes at once, while the scene load waits for the end of the next frame,
        // where Frame loads the pending scene.
        Assert.Equal("Loading...", Text("L"));
        Host.Do("wait 0.02");
        Assert.Equal("Store", Engine.Scene);
    }

    [Fact]
    public void MoreGamesOpenTheirStorePages()
    {
        PlayerPrefs.DeleteAll();
        Host.Start("MainMenu");
        var menu = Output("MenuManager.MoreGames");
        Game();
        var game = Output("GameManager.Open_BikeGame", "GameManager.Open_Panda");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=", menu);
        Assert.Contains("id=com.example.bikegame", game);
        Assert.Contains("id=com.example.pandagame", game);
    }

    [Fact]
    public void TheGameSceneStartsPausedWithTheSavedMissionAndOptions()
    {
        Game("Mission 2", "TotalCash 120", "InputSet 1", "Gear 0", "Intensity 0.5");
        Assert.True(GameManager.Paused);
        Assert.False(Find("HudElements 0").activeSelf);
        Assert.Equal("120", Text("MainScore"));
        Assert.Equal("2", Text("CurrentMissLabel"));
        Assert.True(Find("Level 2").activeSelf);
        Assert.Equal("00:06:00", Text("CurrentTimeLabel"));
        // Intensity 0.5 goes to the slider and Gear 0 clears the toggle, while automatic gear is
        // on and the brake button is hidden.
        Assert.Equal(0.5f, Find("SL").GetComponent<UISlider>().value);
        Assert.False(Find("UseG").GetComponent<UIToggle>().value);
        Assert.True(RCC_Settings.Instance.useAutomaticGear);
        Assert.False(Find("BrakeBtn").activeSelf);
        Assert.False(Find("Controls").activeSelf);
        // With no saved InputSet the Controls panel opens, unlike the run above, which had
        // InputSet 1.
        Game();
        Assert.True(Find("Controls").activeSelf);
    }

    [Fact]
    public void LevelSelectWrapsBothWaysAndLocksLevelsPastTheNextToWin()
    {
        Game("Mission 1", "MissionWon 0");
        // There are two levels, so Next from 2 goes back to 1 and Prev from 1 goes to 2. With
        // MissionWon 0, level 2 shows Lock, and trying to play it keeps Mission at 1 and leaves
        // MainPanel open.
        Host.Do("MissionHandler.NextMission");
        Assert.Equal("2", Text("CurrentMissLabel"));
        Assert.True(Find("Lock").activeSelf);
        Host.Do("MissionHandler.PlayThisMission");
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
        Assert.True(Find("MainPanel").activeSelf);
        Host.Do("MissionHandler.NextMission");
        Assert.Equal("1", Text("CurrentMissLabel"));
        Assert.False(Find("Lock").activeSelf);
        Host.Do("MissionHandler.PrevMission");
        Assert.Equal("2", Text("CurrentMissLabel"));
        Assert.True(Find("Level 2").activeSelf);
        Assert.False(Find("Level 1").activeSelf);
    }

    [Fact]
    public void ControlsChosenFromPauseApplyWhenResumed()
    {
        Play("InputSet 1", "INPUT 1");
        Host.Do("GameManager.PauseGame");
        Host.Do("InputOptions.OpenInputControls");
        Assert.True(Find("Controls").activeSelf);
        Host.Do("InputOptions.InputOption_Tilt");
        Host.Do("InputOptions.Cancel");
        Assert.False(GameManager.Paused);
        Assert.False(Find("pause").activeSelf);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        // Choosing tilt moves HudElements 9 to x = -490.
        Assert.Equal(-490, Find("HudElements 9").transform.localPosition.x);
        Host.Do("GameManager.PauseGame");
        Host.Do("InputOptions.OpenInputControls");
        Host.Do("InputOptions.InputOption_steer");
        Host.Do("InputOptions.Cancel");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        // The slider is set directly, as a drag would set it, before ChangeIntensity saves its
        // value.
        Find("SL").GetComponent<UISlider>().value = 0.3f;
        Host.Do("InputOptions.ChangeIntensity");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Intensity"));
        Host.Do("InputOptions.Challenges_Solo");
        Assert.Equal(1, PlayerPrefs.GetInt("Challenge"));
        Assert.False(Find("EnemyCarsToDisplay 1").activeSelf);
        // O turns the solo challenge off again and closes the Challenges panel.
        Host.Do("InputOptions.O");
        Assert.Equal(0, PlayerPrefs.GetInt("Challenge"));
        Assert.False(Find("Challenges").activeSelf);
    }

    [Theory]
    [InlineData(1, true, false, 0)]
    [InlineData(2, false, true, 1)]
    [InlineData(3, false, false, 2)]
    public void EachInputModeSetsTheCarControllerAndItsPanel(int input, bool wheel, bool tilt, int off)
    {
        Play("INPUT " + input);
        Assert.Equal(wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(tilt, RCC_Settings.Instance.useAccelerometerForSteering);
        // Exactly one of the three Offs objects is active, the one at index input - 1; the
        // Navigators show only for input 3.
        Assert.Equal(off, Enumerable.Range(0, 3).Single(i => Find("Offs " + i).activeSelf));
        Assert.Equal(input == 3, Find("Navigators 0").activeSelf);
    }

    [Fact]
    public void AutomaticGearHidesTheGearSlotsAndTheBrake()
    {
        Game("InputSet 1", "Gear 1");
        Find("UseG").GetComponent<UIToggle>().value = false;
        Host.Do("InputOptions.ChangeGearOption");
        Assert.True(RCC_Settings.Instance.useAutomaticGear);
        Assert.False(Find("BrakeBtn").activeSelf);
        Host.Do("MissionHandler.PlayThisMission");
        Host.Do("wait 4");
        // With automatic gear, the gear slots HudElements 8 and 9 and the Gear object stay hidden
        // once play starts, and NoGear shows.
        Assert.True(Find("HudElements 7").activeSelf);
        Assert.False(Find("HudElements 8").activeSelf);
        Assert.False(Find("HudElements 9").activeSelf);
        Assert.True(Find("NoGear").activeSelf);
        Assert.False(Find("Gear").activeSelf);
    }

    [Fact]
    public void DrivingMovesTheNeedleSwitchesCamerasAndRefreshes()
    {
        var car = Play().GetActiveCar();
        Host.Do("speed -20");
        Host.Do("wait 0.1");
        // A speed of -20 puts the needle at 200 degrees after a few frames.
        Assert.Equal(200, Find("Needle").transform.localEulerAngles.z);
        // Three calls cycle the view: first the driver rig without the dashboard, then the
        // dashboard, then back to the plain camera rig.
        Host.Do("GameManager.SwitchCameras");
        Assert.True(car.transform.Find("Cams").Find("Car Camera Rig Driver").gameObject.activeSelf);
        Assert.False(Find("DashBoard").activeSelf);
        Host.Do("GameManager.SwitchCameras");
        Assert.True(Find("DashBoard").activeSelf);
        Host.Do("GameManager.SwitchCameras");
        Assert.False(Find("DashBoard").activeSelf);
        Assert.True(car.transform.Find("Cams").Find("Car Camera Rig").gameObject.activeSelf);
        // The car body is tipped onto its side by hand, so that Refresh has something to
        // straighten.
        car.transform.Find("Car").localEulerAngles = new Vector3(0, 0, 90);
        Host.Do("GameManager.Refresh");
        Assert.Equal(new Vector3(0, 0, 0), car.transform.Find("Car").localEulerAngles);
    }

    [Fact]
    public void TheIntroCameraCirclesTheBay()
    {
        Game();
        Host.Do("MissionHandler.NextMission");
        var camera = Find("IntroCamera").transform;
        var bay = Find("Level 2").transform.Find("park 1").position;
        var start = camera.position;
        Host.Do("wait 2");
        // In two seconds the camera moves 3 to 5 units while its distance to the bay grows by at
        // most 0.5, so it is travelling around the bay rather than toward it. Its yaw stays within
        // one degree of the bay's direction.
        Assert.InRange((camera.position - start).magnitude, 3, 5);
        Assert.InRange((camera.position - bay).magnitude - (start - bay).magnitude, 0, 0.5f);
        var look = bay - camera.position;
        Assert.InRange(Turn((float)(Math.Atan2(look.x, look.z) * 180 / Math.PI) - camera.localEulerAngles.y), -1, 1);
    }

    [Fact]
    public void ABayWinsOnlyWithTheCarWhollyInsideAndOnceUntilReset()
    {
        // Parked during the countdown: the bay turns blue, but a paused game does not win.
        Game();
        Host.Do("MissionHandler.PlayThisMission");
        Host.Do("move 10 0 20");
        Host.Do("wait 4");
        Assert.False(GameManager.Paused);
        Assert.Equal("Blue", BayColor());
        Assert.False(Find("Wingame").activeSelf);
        // Without resetting the colors, the bay that already turned blue could not win later.
        Find("yellow aerrow").GetComponent<ParkingCollider>().ResetColors();
        Host.Do("move 10 0 22");
        // At z 22 the car spans z 20 to 24, past the bay's 23.5 edge, so it is not wholly inside
        // and does not win.
        Host.Do("wait 0.1");
        Assert.False(Find("Wingame").activeSelf);
        Host.Do("move 10 0 20");
        Host.Do("wait 0.1");
        Assert.True(Find("Wingame").activeSelf);
    }

    [Fact]
    public void UnparkingHidesTheParkButton()
    {
        Play();
        Assert.True(Find("Park").activeSelf);
        Host.Do("GameManager.CarUnParked");
        Assert.False(Find("Park").activeSelf);
    }

    [Fact]
    public void MissionWonOnlyGrowsAndAchievementsFireAtEvenMissionsToTen()
    {
        Play();
        for (int mission = 1; mission <= 11; mission++)
        {
            PlayerPrefs.SetInt("Mission", mission);
            Host.Do("GameManager.WinGame");
            Assert.Equal(mission, PlayerPrefs.GetInt("MissionWon"));
            // Each win raises MissionWon to the mission number. Achievements come at missions 2,
            // 4, 6, 8 and 10, so mission 7 has min(7, 10) / 2 = 3 and mission 11 still has 5.
            Assert.Equal(Math.Min(mission, 10) / 2, Enumerable.Range(1, 5).Count(i => PlayerPrefs.GetInt("Ach" + i) == 1));
        }
        PlayerPrefs.SetInt("Mission", 4);
        Host.Do("GameManager.WinGame");
        // A win at mission 4 does not lower MissionWon below the 11 already saved.
        Assert.Equal(11, PlayerPrefs.GetInt("MissionWon"));
    }

    [Fact]
    public void BlastingTheCarLosesAfterThreeSeconds()
    {
        Play();
        Host.Do("GameManager.BlastTheCar");
        Assert.True(Find("BlastParticles").activeSelf);
        Host.Do("wait 2.9");
        // The loss comes three seconds after the blast: it has not happened by 2.9 s and has
        // happened by 3.1 s.
        Assert.False(Find("LoseGame").activeSelf);
        var end = Output("wait 0.2");
        Assert.True(Find("LoseGame").activeSelf);
        Assert.Equal("Blast", Text("ReasonMissionFail"));
        Assert.Contains("PlayOneShot: GameLose", end);
        Assert.Contains("interstitial", end);
    }

    [Fact]
    public void AfterAWinTheNextLevelPlays()
    {
        Play();
        Host.Do("move 10 0 20");
        Host.Do("wait 0.1");
        // After winning mission 1, the next mission starts with the car at the second start
        // position, (5, 0, -5).
        Host.Do("MissionHandler.PlayThisMission_Win");
        Host.Do("wait 4");
        Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
        Assert.False(Find("Level 1").activeSelf);
        Assert.False(GameManager.Paused);
        Assert.Equal(new Vector3(5, 0, -5), Car().transform.position);
    }

    [Fact]
    public void AfterALossTheSameLevelPlaysWithTheBayReset()
    {
        Game();
        Host.Do("MissionHandler.PlayThisMission");
        Host.Do("move 10 0 20");
        Host.Do("wait 4");
        Assert.Equal("Blue", BayColor());
        Host.Do("GameManager.Endgame Crash");
        Assert.Equal("Crash", Text("ReasonMissionFail"));
        Host.Do("MissionHandler.PlayThisMission_Lose");
        // Replaying after a loss turns the bay yellow again at once, before the countdown ends.
        Assert.Equal("Yellow", BayColor());
        Host.Do("wait 4");
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
        Assert.Equal(new Vector3(0, 0, 0), Car().transform.position);
        Assert.False(GameManager.Paused);
    }

    [Fact]
    public void NextMissionRestartAndMainMenuLoadScenes()
    {
        var gm = Game("Mission 1");
        Host.Do("GameManager.NextMission");
        Assert.True(Find("Lading").activeSelf);
        // NextMission shows Lading, and two frames later the reloaded scene shows mission 2.
        Host.Do("wait 0.04");
        Assert.Equal("2", Text("CurrentMissLabel"));
        Host.Do("GameManager.Restart");
        Host.Do("wait 0.02");
        // Restart reloads the scene, so the GameManager is a new object.
        Assert.NotSame(gm, Find("GameManager").GetComponent<GameManager>());
        Host.Do("GameManager.MainMenu");
        Host.Do("wait 0.02");
        Assert.Equal("Store", Engine.Scene);
        Game("Mission 14");
        Host.Do("GameManager.NextMission");
        Host.Do("GameManager.NextMission");
        // Two NextMission calls from mission 14 leave Mission at 15, so it stops at 15.
        Assert.Equal(15, PlayerPrefs.GetInt("Mission"));
    }

    [Fact]
    public void PauseResumeAndTakeControls()
    {
        Play();
        // Pausing shows an ad and stops time; resuming starts time again; TakeControls pauses
        // without touching timeScale.
        Assert.Contains("interstitial", Output("GameManager.PauseGame"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.Paused);
        Assert.True(Find("pause").activeSelf);
        Assert.False(Find("HudElements 0").activeSelf);
        Host.Do("GameManager.ResumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.Paused);
        Assert.False(Find("pause").activeSelf);
        Assert.True(Find("HudElements 0").activeSelf);
        Host.Do("GameManager.TakeControls");
        Assert.True(GameManager.Paused);
        Assert.False(Find("HudElements 0").activeSelf);
    }

    [Fact]
    public void KillingEveryEnemyPaysAndWins()
    {
        Play();
        // Host turns the comma-separated names into the GameObject[] argument.
        Host.Do("GameManager.AssignEnemies EnemyCarsToDisplay 0,EnemyCarsToDisplay 1");
        Host.Do("GameManager.KillEnemies");
        // The first kill pays 50 without winning; the second kill, the last enemy, brings the
        // score to 200 and wins.
        Assert.Equal("50", Text("MainScore"));
        Assert.False(Find("Wingame").activeSelf);
        Host.Do("GameManager.KillEnemies");
        Assert.Equal("200", Text("MainScore"));
        Assert.True(Find("Wingame").activeSelf);
        Host.Do("GameManager.HideEnemies");
        Assert.False(Find("EnemyCarsToDisplay 0").activeSelf);
    }

    [Fact]
    public void ANotificationShowsForOneSecond()
    {
        Game();
        // The text argument reaches MyText as a string. The notification stays up at 0.9 s and is
        // gone by 1.1 s.
        Host.Do("Notification.MyText Parked");
        Assert.True(Find("Notification").activeSelf);
        Assert.Equal("Parked", Text("MyLabel"));
        Host.Do("wait 0.9");
        Assert.True(Find("Notification").activeSelf);
        Host.Do("wait 0.2");
        Assert.False(Find("Notification").activeSelf);
    }

    [Fact]
    public void MissionTimeIsThreeMinutesAMissionUpToFifteen()
    {
        Game();
        Host.Do("pref Mission 4");
        // Calling Start again re-reads the saved mission. Mission 4 gives 4 × 3 = 12 minutes, and
        // mission 6 gives 15 minutes rather than 18, so the time stops growing at 15.
        Host.Do("GameTimer.Start");
        Assert.Equal("00:12:00", Text("CurrentTimeLabel"));
        Host.Do("pref Mission 6");
        Host.Do("GameTimer.Start");
        Assert.Equal("00:15:00", Text("CurrentTimeLabel"));
    }
}

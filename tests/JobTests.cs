// Each thing the game does, played once as a user would with the example's commands.
using System;
using System.IO;
using System.Linq;
using PelderixAdSdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads a scene through Play, drives it with text commands passed to Run, then checks
/// scene objects, PlayerPrefs and the ad calls recorded in MelrovikAds.calls.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void MenuStartShowsOneInterstitialOnEachReturnFromGameplay()
    {
        Load("MainMenu");
        // The whole call list is compared, so any ad request on the first menu load fails this
        // check.
        Assert.Equal(new[] { "logScreen Showing Main Menu" }, MelrovikAds.calls);
        Assert.Equal(100, Application.targetFrameRate);
        // The expected placements are MainMenu, BackToMenu, then MainMenu again, so three round
        // trips from gameplay check that the placement alternates.
        foreach (var placement in new[] { "MainMenu", "BackToMenu", "MainMenu" })
        {
            Run("scene GamePlay");
            // Time is slowed almost to a stop before returning, so the later check for 1 shows
            // that loading the menu restores normal speed.
            Time.timeScale = 0.00001f;
            // Clearing here leaves only the calls made by this return, which must be exactly one
            // screen log followed by one interstitial.
            MelrovikAds.calls.Clear();
            Run("scene MainMenu");
            Assert.Equal(new[] { "logScreen User came back to Main Menu", "getInterestitial " + placement }, MelrovikAds.calls);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void MenuLinksOpenTheStorePages()
    {
        Load("MainMenu");
        var output = new StringWriter();
        var console = Console.Out;
        // Output is captured to read the "open URL" lines, and the old writer is put back before
        // asserting so a failed check cannot leave the console redirected.
        Console.SetOut(output);
        Run("click Menu rateUSButton", "click Menu moreAppsButton");
        Console.SetOut(console);
        // The trailing newline makes the check also require that nothing follows the package name
        // on the rate link's line.
        Assert.Contains("open URL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME + Environment.NewLine, output.ToString());
        Assert.Contains("open URL https://play.google.com/store/apps/developer?id=", output.ToString());
    }

    [Fact]
    public void MenuIntroShowsThePiecesUntilStart()
    {
        Load("MainMenu");
        Assert.True(Get<AudioSource>("MenuMusic").isPlaying);
        Assert.True(Active("Piece0"));
        // Piece1 is still hidden at 0.9 s and shown by 1.1 s after load.
        Run("wait 0.9");
        Assert.False(Active("Piece1"));
        Run("wait 0.2");
        Assert.True(Active("Piece1"));
        Run("key Escape");
        // Escape on the menu requests the exit ad with the MainMenu placement.
        Assert.Contains("getExitAd MainMenu", MelrovikAds.calls);
        Run("click Intro showLevelSelection", "wait 1");
        Assert.False(Get<AudioSource>("MenuMusic").isPlaying);
        Assert.True(Active("LevelSelector"));
        Assert.False(Active("Intro"));
        // By now about 2.1 s have passed, beyond Piece2's 1.7 to 1.9 s window, yet Piece2 is
        // inactive by its own flag, so pressing Start stops the piece sequence.
        Assert.False(Find("Piece2").activeSelf);
        // A fresh load shows Piece2 between 1.7 and 1.9 s, confirming the earlier result came from
        // Start and not from timing.
        Load("MainMenu");
        Run("wait 1.7");
        Assert.False(Active("Piece2"));
        Run("wait 0.2");
        Assert.True(Active("Piece2"));
    }

    [Fact]
    public void LevelStartSetsUpTheLevelAndShowsTheObjective()
    {
        Load("GamePlay", 15);
        var handler = Handler;
        Assert.Equal("destroyBanners", MelrovikAds.calls[0]);
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));
        // randomUi is the chosen interface index times 7; the tutorial test reads Control randomUi
        // through randomUi + 6 as that interface's controls.
        Assert.Equal(handler.randomUserInterface * 7, handler.randomUi);
        var body = Enumerable.Range(0, 3).Single(i => Active("Body" + i));
        // The dummy car must show the same one of three bodies as the player's car.
        Assert.Equal(new[] { body }, Enumerable.Range(0, 3).Where(i => Find("DummyBody" + i).activeSelf));
        // Of the 55 level roots only the loaded level, here 15, may be active.
        Assert.Equal(new[] { "Level15" }, Enumerable.Range(0, 55).Select(i => "Level" + i).Where(Active));
        Assert.Equal(Find("Spawn15").transform.position, Find("Car").transform.position);
        Assert.True(Active("CareerEnvironment") && Active("CareerLevels"));
        // The load timeline is cumulative: animators are running at 2.1 s, the loading screen is
        // still up at 6.7 s and gone at 6.9 s, and the objective shows at 8.1 s, which is why
        // other tests wait 8.1 before clicking.
        Run("wait 2.1");
        Assert.Equal("fillBarAnim", Get<Animator>("LoadingPart3").state);
        Assert.Equal("carAnim", Get<Animator>("LoadingPart4").state);
        Run("wait 4.6");
        Assert.True(Active("Loading"));
        Run("wait 0.2");
        Assert.False(Active("Loading"));
        Run("wait 1.2");
        Assert.True(Active("ObjectiveDialogue"));
        Assert.Equal("Park the car in the free slot carefully", Get<Text>("ObjectiveText").text);
    }

    [Fact]
    public void LevelTimerCountsDownThenFails()
    {
        Load("GamePlay", 4);
        Run("wait 8.1", "click GameHandler okButtonClicked", "wait 1.5");
        var time = Get<Text>("TimeText" + Handler.randomUserInterface);
        // Time is shown as minutes, " : ", then two-digit seconds.
        Assert.Equal("1 : 18", time.text);
        // The fail dialogue appears between 78.4 and 78.6 s after the timer read 1 : 18.
        Run("wait 78.4");
        Assert.False(Active("LevelFailDialogue"));
        Run("wait 0.2");
        Assert.True(Active("LevelFailDialogue"));
        Assert.True(Get<Rigidbody>("Car").isKinematic);
        // A timeout fail requests exactly one interstitial, with the GamePlay placement.
        Assert.Equal(new[] { "getInterestitial GamePlay" }, MelrovikAds.calls.Where(c => c.StartsWith("getInterestitial")));
    }

    [Fact]
    public void ParkingInTwoStagesCompletesTheLevel()
    {
        Load("GamePlay");
        // The first entry into Target0 moves the target to SecondPoint0 and swaps the first-stage
        // objects for the second-stage ones instead of completing.
        Run("wait 8.1", "click GameHandler playButtonClicked", "wait 2.5", "enter Target0 Car");
        Assert.Equal(Find("SecondPoint0").transform.position, Find("Target0").transform.position);
        Assert.True(Active("SecondStage0"));
        Assert.False(Active("FirstStage0"));
        Run("enter Target0 Car");
        Assert.True(Active("DummyCar"));
        // Completing level 0 adds 50 coins (500 + 50 = 550), unlocks level 1 and stores three
        // stars under "stars01".
        Assert.Equal(550, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelsUnlocked"));
        Assert.Equal(3, PlayerPrefs.GetInt("stars01"));
        // Stars appear one by one: the dialogue shows with Star0 at 6.6 s, Star2 two seconds
        // later, and the coin text after two more.
        Run("wait 6.6");
        Assert.True(Active("LevelCompleteDialogue"));
        Assert.True(Active("Star0"));
        Assert.False(Active("Star1"));
        Run("wait 2");
        Assert.True(Active("Star2"));
        Assert.Equal("0 : 03", Get<Text>("CompleteTime").text);
        Run("wait 2");
        Assert.Equal("50", Get<Text>("CompleteCoins").text);
        Assert.Contains("getInterestitial GamePlay", MelrovikAds.calls);
    }

    [Fact]
    public void CrashOffersARepairThatPutsTheCarBack()
    {
        Load("GamePlay", 4);
        // Hitting Wall leaves the timer running; only the ParkedCar hit stops it and freezes the
        // car.
        Run("wait 8.1", "click GameHandler okButtonClicked", "collide Car Wall");
        Assert.True(Handler.startTimer);
        // The car stands at (1, 0, 1) 1.5 s before the crash at (9, 0, 9); the repair later
        // restores (1, 0, 1), not the crash spot.
        Run("move Car 1 0 1", "wait 1.5", "move Car 9 0 9", "collide Car ParkedCar");
        Assert.False(Handler.startTimer);
        Assert.True(Get<Rigidbody>("Car").isKinematic);
        Run("wait 1.1");
        // The repair offer appears 1.1 s after the crash, showing the 500-coin balance and a
        // 25-coin price.
        Assert.True(Active("Control21"));
        Assert.Equal("500", Get<Text>("TotalCoins").text);
        Assert.Equal("25", Get<Text>("RequiredCoins").text);
        Run("click GameHandler respawnAtHitPosition", "wait 1");
        // The repair costs the shown price: 500 - 25 = 475.
        Assert.Equal(475, PlayerPrefs.GetInt("coins"));
        Assert.Equal(new Vector3(1, 0, 1), Find("Car").transform.position);
        Assert.False(Active("Control21"));
        Assert.False(Get<Rigidbody>("Car").isKinematic);
        Assert.False(Active("LevelFailDialogue"));
        Run("collide Car ParkedCar", "wait 1.1");
        // The second crash raises the price from 25 to 35.
        Assert.Equal("35", Get<Text>("RequiredCoins").text);
        Run("click GameHandler watchVideo");
        Assert.Contains("showVideoAd", MelrovikAds.calls);
        // After watchVideo the balance drops by the 35 price (475 - 35 = 440) and the timer runs
        // again.
        Assert.Equal(440, PlayerPrefs.GetInt("coins"));
        Assert.True(Handler.startTimer);
    }

    [Fact]
    public void DialogueButtonsSkipPauseResumeAndGoHome()
    {
        Load("GamePlay");
        Run("wait 8.1");
        Assert.True(Active("TutorialDialogue"));
        Run("click GameHandler skipButtonClicked", "wait 8.1");
        // Skipping from level 0 unlocks and loads level 4, whose objective shows after another 8.1
        // s.
        Assert.Equal(4, PlayerPrefs.GetInt("levelsUnlocked"));
        Assert.Equal(4, Handler.current_level);
        Run("click GameHandler okButtonClicked", "click GameHandler pauseButtonClicked");
        Assert.True(Active("PauseDialogue"));
        // Pause uses a tiny time scale rather than zero.
        Assert.Equal(0.00001f, Time.timeScale);
        Run("click GameHandler resumeButtonClicked");
        // Resume counts down with ResumeText0 and then ResumeText1; the overlay is gone and time
        // is back to 1 about 3.1 s after the click.
        Assert.True(Get<Text>("ResumeText0").enabled);
        Run("wait 1.1");
        Assert.False(Get<Text>("ResumeText0").enabled);
        Assert.True(Get<Text>("ResumeText1").enabled);
        Run("wait 2");
        Assert.False(Active("AfterResume"));
        Assert.Equal(1f, Time.timeScale);
        Run("click GameHandler homeButtonClicked", "wait 0.1");
        // The home button loads the menu within 0.1 s.
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void TutorialHintsShowTheLevelsControlsAndChain()
    {
        Load("GamePlay", 1);
        Run("wait 8.1");
        Assert.True(Active("TutorialDialogue"));
        Run("click GameHandler playButtonClicked");
        var first = Handler.randomUi;
        // On level 1 the hints are offsets 0, 1, 3, 5 and 6 of the interface's block of seven
        // controls.
        Assert.Equal(new[] { 0, 1, 3, 5, 6 }, Enumerable.Range(0, 7).Where(i => Active("Control" + (first + i))));
        Assert.True(Get<Animation>("Control" + first).enabled);
        Assert.False(Get<Animation>("Control" + (first + 3)).enabled);
        // Offset 3 starts animating only after the offset 0 hint is stopped through stopRaceAnim.
        Run("click GameHandler stopRaceAnim");
        Assert.True(Get<Animation>("Control" + (first + 3)).enabled);
        Assert.True(Get<TouchCamera1>("FreeCamera").BoundCam);
    }

    [Fact]
    public void FreeCameraDragsUnlessBound()
    {
        Load("GamePlay", 4);
        Run("click GameHandler ActivateFreeCam");
        Assert.True(Get<Camera>("FreeCamera").enabled && Get<TouchCamera1>("FreeCamera").enabled);
        Run("mouse 2 3");
        // The mouse input puts the free camera at (2, 30, 3).
        Assert.Equal(new Vector3(2, 30, 3), Find("FreeCamera").transform.position);
        // After binding, the same input leaves the camera at (2, 30, 3).
        Run("click GameHandler BoundFreeCam", "mouse 2 3");
        Assert.Equal(new Vector3(2, 30, 3), Find("FreeCamera").transform.position);
        Run("click GameHandler DeactivateFreeCam");
        Assert.False(Get<Camera>("FreeCamera").enabled || Get<TouchCamera1>("FreeCamera").enabled);
    }

    [Fact]
    public void OrbitCamerasStartAtTheirYawAndCircleTheCar()
    {
        Load("GamePlay", 2);
        var fail = Find("FailCamera").transform;
        var car = Find("Car").transform.position;
        var offset = fail.position - car;
        Assert.Equal("(50, 179, 0)", fail.eulerAngles.ToString());
        Run("wait 1");
        // The fail camera turns from yaw 179 to 119 in one second, so it turns at -60 degrees per
        // second.
        Assert.Equal(119, fail.eulerAngles.y, 0.01f);
        // Its position is the starting offset from the car rotated by the same -60 degrees about
        // the vertical axis, so it circles the car at a fixed distance.
        Assert.Equal((Quaternion.Euler(0, -60, 0) * offset + car).ToString(), fail.position.ToString());
        // Two entries finish level 2, and the complete camera then starts at the same angles as
        // the fail camera.
        Run("enter Target2 Car", "enter Target2 Car", "wait 0.02");
        Assert.Equal("(50, 179, 0)", Find("DummyCamera").transform.eulerAngles.ToString());
    }

    [Fact]
    public void MouseCameraMovesByTheScaledMouseDelta()
    {
        Load("MainMenu");
        Run("mouse 0.5 0.2", "mouse 0.5 0.2");
        Assert.Equal(new Vector3(10, 5, -10), Find("MenuCamera").transform.position);
    }

    [Fact]
    public void FollowCameraSettlesBehindAndAboveTheCar()
    {
        Load("GamePlay", 30);
        var camera = Find("RccCamera").transform;
        // The follow camera starts only 0.1 high and reaches height 3, yaw 30 and pitch 26.57
        // after five seconds.
        Assert.Equal(0.1f, camera.position.y, 0.001f);
        Run("wait 5");
        Assert.Equal(new Vector3(2997, 3, -25.196f).ToString(), camera.position.ToString());
        Assert.Equal(30, camera.eulerAngles.y, 0.1f);
        Assert.Equal(26.57f, camera.eulerAngles.x, 0.01f);
    }

    [Fact]
    public void TimedActionsActivateDeactivateDestroyAndReload()
    {
        Load("MainMenu");
        // Banner is active at 2.1 s, Hint is inactive by 4.1 s, Splash is destroyed by 6.1 s, and
        // by 30.1 s Banner is inactive and Splash exists again.
        Run("wait 2.1");
        Assert.True(Active("Banner"));
        Run("wait 2");
        Assert.False(Active("Hint"));
        Run("wait 2");
        Assert.Null(Find("Splash"));
        Run("wait 24");
        Assert.False(Active("Banner"));
        Assert.NotNull(Find("Splash"));
    }

    [Fact]
    public void TimedDestructorDetachesChildrenThenGoes()
    {
        Load("MainMenu");
        Run("wait 2.9");
        // Smoke is gone between 2.9 and 3.1 s, but its child Trail survives with no parent.
        Assert.NotNull(Find("Smoke"));
        Run("wait 0.2");
        Assert.Null(Find("Smoke"));
        Assert.Null(Find("Trail").transform.parent);
    }
}

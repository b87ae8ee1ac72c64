// The rules the game rests on: grading, unlocking, repair price, ad rotation, stages, camera yaws, time text.
using System.Linq;
using PelderixAdSdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests set GameHandler fields or call its methods directly to find exact rule boundaries.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void GradingBoundariesAndBestStarsKept()
    {
        Load("GamePlay");
        var handler = Handler;
        // Level 0: par 18 s, limit 72 s. Elapsed time, coins earned, best stars so far.
        foreach (var (elapsed, coins, stars) in new[] { (55, 20, 1), (54, 40, 2), (19, 40, 2), (18, 50, 3), (55, 20, 3) })
        {
            var before = PlayerPrefs.GetInt("coins");
            // currentLevelTime holds the time left, so the elapsed time is 72 minus it.
            handler.currentLevelTime = 72 - elapsed;
            handler.levelCompleteCameraHandler();
            // Two stars end between 54 and 55 s, and three start at the 18 s par; the last row
            // earns one-star coins, yet the stored three stars stay.
            Assert.Equal(coins, PlayerPrefs.GetInt("coins") - before);
            Assert.Equal(stars, PlayerPrefs.GetInt("stars01"));
        }
    }

    [Fact]
    public void UnlocksOnlyFromTheFurthestLevel()
    {
        Load("GamePlay", 2);
        PlayerPrefs.SetInt("levelsUnlocked", 5);
        Handler.levelCompleteHandler();
        // Completing level 2 with five levels unlocked leaves the count at 5; only completing
        // level 5 raises it to 6.
        Assert.Equal(5, PlayerPrefs.GetInt("levelsUnlocked"));
        Load("GamePlay", 5);
        PlayerPrefs.SetInt("levelsUnlocked", 5);
        Handler.levelCompleteHandler();
        Assert.Equal(6, PlayerPrefs.GetInt("levelsUnlocked"));
    }

    [Fact]
    public void TooFewCoinsForTheRisingPriceRepairNothingAndTheBarRunsOut()
    {
        Load("GamePlay", 4);
        PlayerPrefs.SetInt("coins", 30);
        Run("wait 8.1", "click GameHandler okButtonClicked", "collide Car ParkedCar", "wait 1.1",
            "click GameHandler respawnAtHitPosition", "wait 1", "collide Car ParkedCar", "wait 1.1", "click GameHandler respawnAtHitPosition");
        Assert.Equal("35", Get<Text>("RequiredCoins").text);
        // The first repair takes 25 of 30 coins, leaving 5; the second costs 35, so nothing is
        // charged and the offer stays.
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Assert.True(Active("Control21"));
        Assert.False(Handler.startTimer);
        // With the timer stopped, the fail dialogue appears between 7.2 and 7.7 s after the failed
        // repair, and the offer is hidden.
        Run("wait 7.2");
        Assert.False(Active("LevelFailDialogue"));
        Run("wait 0.5");
        Assert.True(Active("LevelFailDialogue"));
        Assert.False(Active("Control21"));
    }

    [Fact]
    public void InterstitialsRotateOverFivePlacementsOncePerLoadUnlessTurnedOff()
    {
        Load("GamePlay");
        // Each load calls levelFailHandler twice, but each load requests only one interstitial.
        for (int i = 0; i < 6; i++) Run("scene GamePlay", "click GameHandler levelFailHandler", "click GameHandler levelFailHandler");
        Assert.Equal(new[] { "GamePlay", "GamePlay1", "GamePlay2", "GamePlay3", "GamePlay4", "GamePlay" },
            MelrovikAds.calls.Where(c => c.StartsWith("getInterestitial")).Select(c => c.Substring(17)));
        // Setting "Adds" to 1 stops interstitials both on fail and on the return to the menu.
        PlayerPrefs.SetInt("Adds", 1);
        MelrovikAds.calls.Clear();
        Run("scene GamePlay", "click GameHandler levelFailHandler", "scene MainMenu");
        Assert.DoesNotContain(MelrovikAds.calls, c => c.StartsWith("getInterestitial"));
    }

    [Fact]
    public void ThreeParkingStagesFromLevel45()
    {
        Load("GamePlay", 45);
        // From level 45 a third stage follows the second, and the dummy car and unlock wait for
        // the third entry.
        Run("enter Target45 Car", "enter Target45 Car");
        Assert.True(Active("ThirdStage45"));
        Assert.False(Active("SecondStage45"));
        Assert.Equal(Find("ThirdPoint45").transform.position, Find("Target45").transform.position);
        Assert.False(Active("DummyCar"));
        Run("enter Target45 Car");
        Assert.True(Active("DummyCar"));
        Assert.Equal(46, PlayerPrefs.GetInt("levelsUnlocked"));
    }

    [Fact]
    public void YawTablesTakeTheFirstMatch()
    {
        // Level 22 stands in the complete camera's 90 and -90 lists; one frame turns it by -1.
        Load("GamePlay", 22);
        // Yaw 269 is -90 less one degree, so the fail camera also took -90 for level 22.
        Assert.Equal(269, Find("FailCamera").transform.eulerAngles.y, 0.01f);
        Run("enter Target22 Car", "enter Target22 Car", "wait 0.02");
        Assert.Equal(89, Find("DummyCamera").transform.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void TimeTextPadsSeconds()
    {
        Load("GamePlay", 4);
        var handler = Handler;
        var time = Get<Text>("TimeText" + handler.randomUserInterface);
        handler.startTimer = true;
        // Seconds are padded to two digits: 65.5 s left shows 1 : 05 and 70.5 s shows 1 : 10, with
        // the fraction dropped.
        foreach (var (left, text) in new[] { (65.5f, "1 : 05"), (70.5f, "1 : 10") })
        {
            handler.currentLevelTime = left;
            Run("wait 0.02");
            Assert.Equal(text, time.text);
        }
    }

    [Fact]
    public void TutorialHintChainsOnLevelsTwoAndThree()
    {
        foreach (var level in new[] { 2, 3 })
        {
            Load("GamePlay", level);
            Run("wait 8.1", "click GameHandler playButtonClicked");
            var first = Handler.randomUi;
            // On levels 2 and 3, offset 2 animates first and offset 0 waits for stopGearAnim.
            Assert.True(Get<Animation>("Control" + (first + 2)).enabled);
            Assert.False(Get<Animation>("Control" + first).enabled);
            Run("click GameHandler stopGearAnim");
            Assert.True(Get<Animation>("Control" + first).enabled);
            Run("click GameHandler stopRaceAnim");
            // Offset 3 animates after stopRaceAnim only on level 3.
            Assert.Equal(level == 3, Get<Animation>("Control" + (first + 3)).enabled);
        }
    }

    [Fact]
    public void NextAndRestartLoadTheRightLevel()
    {
        Load("GamePlay", 53);
        Run("click GameHandler nextButtonClicked", "wait 0.02");
        Assert.Equal(54, Handler.current_level);
        Run("click GameHandler nextButtonClicked", "wait 0.02");
        // Next on level 54, the last of Level0 to Level54, stays on 54, and restart reloads 54.
        Assert.Equal(54, Handler.current_level);
        Assert.True(Active("Level54"));
        Run("click GameHandler restartButtonClicked", "wait 0.02");
        Assert.Equal(54, Handler.current_level);
    }
}

/*
 * Drives GamePlayUiManager's HUD through the shared GameTest setup. Each test loads a level with
 * PlayLevel, which already waits 10 seconds and taps the objective's OK. It then taps or waits,
 * and reads back shown objects, bar fills and saved PlayerPrefs.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// GamePlayUiManager's controls, timer, unlocks and end screens.
/// </summary>
public class HudRules : GameTest
{
    [Fact]
    public void DrivingLevelWithTheJoystickShowsNoFiringControls()
    {
        GameConstants.isJoystick = true;
        PlayLevel(2);
        Assert.True(Shown("dependantControls0") && !Shown("dependantControls1") && Shown("dependantControls2"));
        Assert.False(Shown("firingControls0"));
    }

    [Fact]
    public void ReplayingALowerLevelUnlocksNothingAndAddsCoins()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 3);
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 500);
        PlayLevel(1);
        KillAll(1, 3);
        Run("wait 80");
        Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
        // Coins start at 500 and end at 600, so finishing level 1 with three levels unlocked adds
        // 100 coins and leaves the unlock count at 3.
        Assert.Equal(600, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
    }

    [Fact]
    public void TimerHoldsWhilePausedAndWithTheUnlimitedItem()
    {
        PlayLevel(0);
        Run("gpUiManager ShowPauseDialogue");
        float timer = Fill("timerBar");
        Run("wait 5");
        Assert.Equal(timer, Fill("timerBar"));
        PlayerPrefs.SetInt(MyPlayerPrefs.unlimitedGrenades, 1);
        PlayLevel(0);
        Assert.Equal(1f, Fill("timerBar"));
    }

    [Fact]
    public void EmptyTimerShowsTheFailScreenOnce()
    {
        PlayLevel(0);
        // The fail screen appears between 85 and 95 seconds after the objective's OK, and its
        // sound must be printed exactly once.
        Run("wait 85");
        Assert.False(Shown("levelFailDialogue"));
        Run("wait 10");
        Assert.True(Shown("levelFailDialogue"));
        Assert.Single(Regex.Matches(Printed(), "sound levelFail plays"));
    }

    [Fact]
    public void WinAndFailScreensGuardEachOther()
    {
        PlayLevel(0);
        Run("myPlayer ApplyDamage 100");
        KillAll(0, 2);
        Run("wait 80");
        Assert.True(Shown("levelFailDialogue") && !Shown("levelCompleteDialogue"));
        PlayLevel(0);
        KillAll(0, 2);
        Run("wait 80", "myPlayer ApplyDamage 100");
        Assert.True(Shown("levelCompleteDialogue") && !Shown("levelFailDialogue"));
    }
}

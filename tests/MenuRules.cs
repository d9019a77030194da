/*
 * Checks GameManager's choice of start screen and its banner timing, and the back and refusal
 * rules of the mode, level and weapon selection screens. Each test starts from GameTest's fresh
 * main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// GameManager's start state and banner, and the selection screens' steps.
/// </summary>
public class MenuRules : GameTest
{
    [Fact]
    public void TakeToMmWinsOverPlayLevelAndPlayLevelIsClearedOnStart()
    {
        // With both flags set, the first load shows the main menu and clears takeToMm but leaves
        // PlayLevel set, so the second load opens gameplay and clears PlayLevel.
        GameConstants.PlayLevel = GameConstants.takeToMm = true;
        SceneManager.LoadScene("GamePlay");
        Run("wait 0");
        Assert.True(Shown("mainMenu") && !Shown("gpUiManager") && !GameConstants.takeToMm);
        SceneManager.LoadScene("GamePlay");
        Run("wait 0");
        Assert.True(Shown("gpUiManager") && !Shown("mainMenu") && !GameConstants.PlayLevel);
    }

    [Fact]
    public void LaterReturnsShowTheBannerAtOnceWithTheBackToHomeAd()
    {
        // Waiting 5 seconds lets the first banner show; Printed then discards the level's output,
        // so the check covers only the return home.
        Run("wait 5");
        PlayLevel(0);
        Printed();
        Run("gpUiManager ShowPauseDialogue", "pauseDialogue HomeClicked");
        string printed = Printed();
        Assert.Contains("ad showBanner", printed);
        Assert.Contains("ad showAd 1", printed);
        Assert.True(Shown("mainMenu"));
    }

    [Fact]
    public void BackFromWeaponSelectionOpensThePanelOfTheChosenLevel()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 12);
        // Back from weapon selection returns to level panel 2, the mode chosen before.
        Run("mainMenu PlayClicked", "ModeSelection ModeCardClicked 2", "levelSelection2 LevelClicked 12", "weaponSelection BackClicked");
        Assert.True(Shown("levelSelectionMainObject") && Shown("levelSelection2") && !Shown("weaponSelection"));
    }

    [Fact]
    public void BackFromLevelAndModeSelectionReturnsOneScreen()
    {
        Run("mainMenu PlayClicked", "ModeSelection ModeCardClicked 1", "levelSelection1 BackClicked");
        Assert.True(Shown("ModeSelection") && !Shown("levelSelectionMainObject") && !Shown("levelSelection1"));
        Printed();
        Run("ModeSelection BackClicked");
        Assert.True(Shown("mainMenu") && !Shown("ModeSelection") && !SoundManager.instance.ss.isPlaying);
        Assert.Contains("ad showAd 1", Printed());
    }

    [Fact]
    public void LockedLevelsAndUnboughtGunsAreRefused()
    {
        // Cleared prefs leave only level 0 open: level 1 is refused, level 0 opens weapon
        // selection, and unbought guns 2 and 3 leave currentGun at 1 from the setup.
        Run("mainMenu PlayClicked", "ModeSelection ModeCardClicked 0", "levelSelection0 LevelClicked 1");
        Assert.True(Shown("levelSelection0") && !Shown("weaponSelection"));
        Run("levelSelection0 LevelClicked 0", "weaponSelection GunClicked 2", "weaponSelection GunClicked 3");
        Assert.Equal(1, GameConstants.currentGun);
        PlayerPrefs.SetInt(MyPlayerPrefs.shotGunPurchased, 1);
        Run("weaponSelection GunClicked 2");
        Assert.Equal(2, GameConstants.currentGun);
    }

    [Fact]
    public void RateUsNotNowSavesNothingAndNeverSaves()
    {
        // Not Now saves nothing; Never saves 1 under RateUs.
        Run("mainMenu RateUsClicked", "rateUsDialogue NotNowClicked");
        Assert.False(Shown("rateUsDialogue"));
        Assert.Equal(0, PlayerPrefs.GetInt("RateUs", 0));
        Run("mainMenu RateUsClicked", "rateUsDialogue NeverClicked");
        Assert.False(Shown("rateUsDialogue"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs", 0));
    }
}

/*
 * Walks the game's flow one step per test: splash, menus, settings, selection screens, a level's
 * start, HUD input, kills, damage, pause, the robot-car switch, the last level, sound volumes and
 * the frame-rate display. Each test starts from GameTest's fresh splash load and drives the game
 * with Run commands and timed waits. It then checks shown objects, text fields, PlayerPrefs,
 * GameConstants and the captured console. Printed empties that capture, so a later call sees only
 * newer output.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job in the job list.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void SplashPlaysTheMovieAndLoadsGamePlay()
    {
        string printed = Printed();
        Assert.Contains("movie PelderixSplash.mp4", printed);
        Assert.Contains("scene GamePlay loads", printed);
        Assert.True(Shown("mainMenu"));
    }

    [Fact]
    public void MainMenuShowsWithItsMusicAndTheBannerAfterFiveSeconds()
    {
        Assert.True(SoundManager.instance.mm.isPlaying);
        // The banner shows between 4.9 and 5.1 seconds after the main menu opens; the first
        // Printed call clears the capture, so the second check sees only the last 0.2 seconds.
        Run("wait 4.9");
        Assert.DoesNotContain("ad showBanner", Printed());
        Run("wait 0.2");
        Assert.Contains("ad showBanner", Printed());
    }

    [Fact]
    public void MenuButtonsShowTheirDialogues()
    {
        Run("mainMenu RateUsClicked", "rateUsDialogue RateUsClicked");
        Assert.Contains("open https://", Printed());
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs", 0));
        Assert.False(Shown("rateUsDialogue"));
        Run("mainMenu AboutUsClicked", "mainMenu StoreClicked", "mainMenu SettingsClicked");
        Assert.True(Shown("aboutUsDialogue") && Shown("storeDialogue") && Shown("settingsDialogue"));
    }

    [Fact]
    public void SettingsSetAndSaveVolumesAndControls()
    {
        // The music slider sets the playing menu music's volume at once as well as saving it;
        // SwitchControls true selects the joystick tick and sets GameConstants.isJoystick.
        Run("mainMenu SettingsClicked", "musicSlider value 0.3", "soundSlider value 0.4", "settingsDialogue SwitchControls true");
        Assert.Equal(0.3f, SoundManager.instance.mm.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat(MyPlayerPrefs.musicValue, 1));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue, 1));
        Assert.True(Shown("joyStickTick") && !Shown("buttonsTick") && GameConstants.isJoystick);
        Run("settingsDialogue BackButtonClicked");
        Assert.False(Shown("settingsDialogue"));
    }

    [Fact]
    public void MenusLeadToTheChosenLevel()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 6);
        PlayerPrefs.SetInt(MyPlayerPrefs.shotGunPurchased, 1);
        Run("mainMenu PlayClicked");
        Assert.True(Shown("ModeSelection") && SoundManager.instance.ss.isPlaying);
        Run("ModeSelection ModeCardClicked 1");
        Assert.True(Shown("levelSelection1"));
        Run("levelSelection1 LevelClicked 6");
        Assert.True(Shown("weaponSelection"));
        Run("weaponSelection GunClicked 2", "weaponSelection PlayClicked");
        Assert.True(Shown("gpUiManager") && Shown("level6"));
        Assert.Equal(2, Get<PlayerWeapons>("weaponObjectsToHide0").firstWeapon);
    }

    [Fact]
    public void LevelStartsWithLoadingObjectiveAndControls()
    {
        GameConstants.currentLevel = 3;
        GameConstants.PlayLevel = true;
        SceneManager.LoadScene("GamePlay");
        Run("wait 0");
        Assert.Contains("ad hideBanner", Printed());
        Assert.True(Shown("realLoading") && Shown("level3"));
        Assert.Equal("Kill 3 enemies", TextOf("objectiveTextField"));
        // After 7.1 seconds the loading screen is gone and the objective dialogue is not yet up;
        // it is tapped 2 seconds later, a span that PlayLevel's 10-second wait also covers.
        Run("wait 7.1");
        Assert.Equal("0/3", TextOf("enemiesCountTextField"));
        Assert.False(Shown("realLoading") || Shown("objectiveDialogue"));
        Run("wait 2", "objectiveDialogue OkClicked");
        Assert.True(Shown("firingControls0") && Shown("dependantControls1") && SoundManager.instance.gp.isPlaying && !Shown("objectiveDialogue"));
        // The timer bar's fill is sampled after OK and must drop within one second of play.
        float timer = Fill("timerBar");
        Run("wait 1");
        Assert.True(Fill("timerBar") < timer);
    }

    [Fact]
    public void HudInputReachesThePlayer()
    {
        PlayLevel(0);
        Run("gpUiManager FireButtonPressed true");
        // One fire press takes the count from 30 to 29 and a reload restores 30; the other presses
        // set the InputControl fields checked next.
        Assert.Equal("29", TextOf("bulletsCountTextField"));
        Run("gpUiManager ReloadButtonPressed true");
        Assert.Equal("30", TextOf("bulletsCountTextField"));
        Run("gpUiManager WalkButtonPressed true", "gpUiManager GrenadeButtonPressed", "gpUiManager ToggleButtonPressed");
        InputControl input = Get<InputControl>("myPlayer");
        Assert.True(input.forward && input.toggled && input.grenadesThrown == 1);
        Run("gpUiManager SprintButtonPressed false");
        Assert.False(input.sprinting || input.forward);
    }

    [Fact]
    public void SwitchGunSkipsUnboughtGunsAndWraps()
    {
        // With the M4 bought and the shotgun not, the first press goes to gun number 2 and the
        // second wraps to 0; the button's sprite changes with the switch.
        PlayerPrefs.SetInt(MyPlayerPrefs.m4Purchased, 1);
        PlayLevel(0);
        Assert.Equal("gun3", Get<Image>("switchGunButton").sprite.name);
        Run("gpUiManager SwitchGunsPressed");
        Assert.Equal(2, Get<InputControl>("myPlayer").gunNumber);
        Assert.Equal("gun1", Get<Image>("switchGunButton").sprite.name);
        Run("gpUiManager SwitchGunsPressed");
        Assert.Equal(0, Get<InputControl>("myPlayer").gunNumber);
    }

    [Fact]
    public void KillsLeadToTheWinCoinsAndTheNextLevel()
    {
        PlayLevel(0);
        // Killing enemy 0 shows 1 of 2; KillAll with 2 then damages enemy 0 again and kills enemy
        // 1, which ends the level.
        KillAll(0, 1);
        Assert.Equal("1/2", TextOf("enemiesCountTextField"));
        KillAll(0, 2);
        // The last kill drops the time scale to 0.05. After the 80-second wait the win screen
        // plays its sound, pays 200 coins onto the cleared 0, raises LevelsUnlocked to 1 and takes
        // control from the car.
        Assert.Equal(0.05f, Time.timeScale);
        Run("wait 80");
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.Contains("sound levelComplete plays", Printed());
        Assert.Equal(200, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
        Assert.False(Get<RCC_CarControllerV3>("car").canControl);
        Run("wait 2.2");
        Assert.Equal("200", TextOf("coinsText"));
    }

    [Fact]
    public void DamageHealthPacksAndTheEmptyHealthBar()
    {
        PlayLevel(0);
        // The bar reads health out of 100: 70 damage leaves 0.3, and the single health pack adds
        // 50 for 0.8, leaving 0 packs and a disabled button.
        Run("myPlayer ApplyDamage 70");
        Assert.Equal(0.3f, Fill("healthBar"), 3);
        Assert.True(Get<Button>("healthPackButton").interactable);
        Run("gpUiManager HealthPackUsed");
        Assert.Equal(0.8f, Fill("healthBar"), 3);
        Assert.Equal("0", TextOf("healthPacksField"));
        Assert.False(Get<Button>("healthPackButton").interactable);
        Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks, 1));
        Run("myPlayer ApplyDamage 80");
        Assert.True(Shown("levelFailDialogue"));
    }

    [Fact]
    public void PauseFreezesTimeAndResumeBringsItBack()
    {
        PlayLevel(0);
        Run("gpUiManager ShowPauseDialogue");
        // Pausing sets the time scale to 0.0001 rather than 0, hides the firing controls and
        // prints ad showAd 3; resume sets it back to 1.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(Shown("pauseDialogue") && !Shown("firingControls0"));
        Assert.Contains("ad showAd 3", Printed());
        Run("pauseDialogue ResumeClicked");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!Shown("pauseDialogue") && Shown("firingControls0"));
    }

    [Fact]
    public void NextPlaysTheNextLevel()
    {
        PlayLevel(0);
        KillAll(0, 2);
        Run("wait 80", "levelCompleteDialogue NextClicked");
        Assert.Equal(1, GameConstants.currentLevel);
        Assert.True(Shown("level1") && Shown("realLoading"));
    }

    [Fact]
    public void RobotTurnsIntoTheCarAndBack()
    {
        PlayLevel(2);
        // Entering changeToCar2 shows the first special control and points the map camera at the
        // car. The button then, after a second, swaps the robot for the car and sets driving mode.
        Run("changeToCar2 OnTriggerEnter myPlayer");
        Assert.True(Shown("specialControls0"));
        Assert.Same(Program.Find("car").transform, Get<UnityStandardAssets.Utility.SmoothFollow>("mapCamera").target);
        Run("gpUiManager ChangeToCarButtonPressed", "wait 1");
        Assert.True(Shown("car") && Shown("drivingControls0") && !Shown("robot") && GameConstants.isDrivingMode);
        Run("changeToRobot2 OnTriggerEnter car");
        Assert.True(Shown("specialControls1"));
        // Switching back hides the car, makes its rigidbody kinematic and clears driving mode; the
        // win screen follows two seconds later.
        Run("gpUiManager ChangeToRobotButtonPressed", "wait 1");
        Assert.True(!Shown("car") && !GameConstants.isDrivingMode && !Shown("levelCompleteDialogue") && Get<Rigidbody>("car").isKinematic);
        Run("wait 2");
        Assert.True(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void LastLevelPlaysTheCutSceneThenTheWinScreenAndNextReplaysIt()
    {
        // Level 14 has 8 enemies. Its win shows cutScenes0 with the cut-scene music first, then
        // the win screen 10 seconds later, and Next stays on level 14 instead of raising it.
        PlayLevel(14);
        KillAll(14, 8);
        Run("wait 80");
        Assert.True(Shown("cutScenes0") && SoundManager.instance.cutScene.isPlaying && !Shown("levelCompleteDialogue"));
        Run("wait 10");
        Assert.True(Shown("levelCompleteDialogue"));
        Run("levelCompleteDialogue NextClicked");
        Assert.Equal(14, GameConstants.currentLevel);
        Assert.True(Shown("level14"));
    }

    [Fact]
    public void EffectsAndTheEngineUseTheSavedSoundVolume()
    {
        // The saved effects volume of 0.5 is set before the scene loads. Each pair is a
        // SoundManager method and the clip name it must print, and PlayCarReverseSound takes a
        // true argument.
        PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, 0.5f);
        SceneManager.LoadScene("GamePlay");
        Run("wait 0");
        string[] effects = { "PlayEnemyDieSound enemyDieSound", "PlayBlastSound blastSound", "PlayRobotDeathSound robotDeath",
            "PlayDialogueBoxSound dialogueBox", "PlayPainLittle painLittle", "PlayDie die", "PlayEnterBulletTime enterBulletTimeFx",
            "PlayHitMarker hitMarker", "PlaySightUpSound sightsUpSnd", "PlayStampSound stampSound", "PlayCarCrashSound carCrash",
            "PlayCarEngineStartSound carEngineStart", "PlayCarReverseSound carReverse" };
        foreach (string effect in effects)
        {
            string[] words = effect.Split(' ');
            Run("soundManager " + words[0] + (words[0] == "PlayCarReverseSound" ? " true" : ""));
            Assert.Matches("sound " + words[1] + " plays( once)? at volume 0.5", Printed());
        }
        Run("soundManager SetEngineSoundOn true", "soundManager SetEngineSoundIdle true");
        Assert.True(SoundManager.instance.carEngineSoundOn.isPlaying && SoundManager.instance.carEngineSoundIdle.isPlaying);
        // The expected pitch 1.2 is the midpoint of 0.8 and 1.6.
        Run("soundManager SetEngineOnPitch 0 0.8 1.6 3500");
        Assert.Equal(1.2f, SoundManager.instance.carEngineSoundOn.pitch, 3);
    }

    [Fact]
    public void FpsDisplayShowsFrameTimeAndRate()
    {
        PlayLevel(0);
        // The text gives frame time then rate: 33.3 ms is 1000/30, and after pausing 30.0 ms gives
        // 1000/30 ≈ 33 fps.
        Assert.Equal("33.3 ms (30 fps)", TextOf("fpsDisplay"));
        Run("gpUiManager ShowPauseDialogue");
        Assert.Equal("30.0 ms (33 fps)", TextOf("fpsDisplay"));
    }
}

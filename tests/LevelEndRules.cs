/*
 * Checks where LevelEndHandler's and PauseHandler's Next, Restart and Home buttons lead, by
 * reading which screens show afterwards and the time scale left behind.
 */
using Xunit;

/// <summary>
/// LevelEndHandler's and PauseHandler's Next, Restart and Home (Next on the last level: JobTests).
/// </summary>
public class LevelEndRules : GameTest
{
    [Fact]
    public void NextFromAWatchVideoLevelGoesToTheMainMenu()
    {
        PlayLevel(0);
        // The flag is set after the level has loaded; Next must then go to the main menu and clear
        // it.
        GameConstants.isWatchVideoLevel = true;
        KillAll(0, 2);
        Run("wait 80", "levelCompleteDialogue NextClicked");
        Assert.True(Shown("mainMenu") && !Shown("gpUiManager"));
        Assert.False(GameConstants.isWatchVideoLevel);
    }

    [Fact]
    public void LevelEndRestartReplaysAndHomeGoesToTheMainMenu()
    {
        PlayLevel(0);
        Run("myPlayer ApplyDamage 100", "levelFailDialogue RestartClicked");
        Assert.True(Shown("gpUiManager") && Shown("level0") && Shown("realLoading"));
        Run("wait 10", "objectiveDialogue OkClicked", "myPlayer ApplyDamage 100", "levelFailDialogue HomeClicked");
        Assert.True(Shown("mainMenu") && !Shown("gpUiManager"));
    }

    [Fact]
    public void PauseRestartReplaysAndHomeGoesToTheMainMenu()
    {
        PlayLevel(0);
        // Pausing slows time to 0.0001, so Restart and Home must each put the time scale back to
        // 1.
        Run("gpUiManager ShowPauseDialogue", "pauseDialogue RestartClicked");
        Assert.True(Shown("gpUiManager") && Shown("realLoading") && UnityEngine.Time.timeScale == 1f);
        Run("wait 10", "objectiveDialogue OkClicked", "gpUiManager ShowPauseDialogue", "pauseDialogue HomeClicked");
        Assert.True(Shown("mainMenu") && !Shown("gpUiManager") && UnityEngine.Time.timeScale == 1f);
    }
}

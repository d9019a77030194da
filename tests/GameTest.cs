using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs, reset GameConstants and the GamePlay scene that
/// example/ builds, loaded by the splash as at the start; it taps and waits through the
/// example's commands.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Engine.Run(0);
        PlayerPrefs.DeleteAll();
        GameConstants.PlayLevel = GameConstants.takeToMm = GameConstants.gameJustStarted = false;
        GameConstants.isDrivingMode = GameConstants.isJoystick = GameConstants.isWatchVideoLevel = false;
        GameConstants.currentLevel = 0;
        GameConstants.currentGun = 1;
        Time.timeScale = 1f;
        Engine.Run(0);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// Loads the level as WeaponSelection's Play does, waits for the objective and taps OK.
    /// </summary>
    protected static void PlayLevel(int level)
    {
        GameConstants.currentLevel = level;
        GameConstants.PlayLevel = true;
        SceneManager.LoadScene("GamePlay");
        Run("wait 10", "objectiveDialogue OkClicked");
    }

    protected static void KillAll(int level, int enemies)
    {
        for (int i = 0; i < enemies; i++)
        {
            Run("enemy" + level + "_" + i + " ApplyDamage 100");
        }
    }

    protected static bool Shown(string name)
    {
        return Program.Find(name).activeSelf;
    }

    protected static T Get<T>(string name)
    {
        return Program.Find(name).GetComponent<T>();
    }

    protected static string TextOf(string name)
    {
        return Get<Text>(name).text;
    }

    protected static float Fill(string name)
    {
        return Get<Image>(name).fillAmount;
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }
}

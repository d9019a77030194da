/*
 * Handles the level-end buttons. Each one resets timeScale to 1, which undoes the pause slowdown,
 * sets the GameConstants flags and raises a static event for other scripts to act on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelEndHandler : MonoBehaviour {
	public delegate void NextButtonPressed ();
	public static event NextButtonPressed OnNextPressed;

	public delegate void RestartButtonPressed ();
	public static event RestartButtonPressed OnRestartPressed;

	public void NextClicked () {
		GameConstants.PlayLevel = true;
		SoundManager.instance.PlayButtonClickSound ();
		Time.timeScale = 1f;
		// The level number never goes past TotalLevels, so Next on the last level stays on it.
		if (GameConstants.currentLevel != GameConstants.TotalLevels) {
			GameConstants.currentLevel++;
		}
		if (GameConstants.isWatchVideoLevel)
		{
			GameConstants.isWatchVideoLevel = false;
			GameConstants.takeToMm = true;
			GameConstants.PlayLevel = false;
		}
		if (OnNextPressed != null) {
			OnNextPressed ();
		}
	}

	/// <summary>
	/// Raises the same event as Restart, but leaves PlayLevel unchanged, which is the only
	/// difference between the two.
	/// </summary>
	public void HomeClicked () {
		Time.timeScale = 1f;
		SoundManager.instance.PlayButtonClickSound ();
		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}

	public void RestartClicked () {
		GameConstants.PlayLevel = true;
		Time.timeScale = 1f;
		SoundManager.instance.PlayButtonClickSound ();
		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}
}

/*
 * Each pause dialogue button resets Time.timeScale to 1 and plays the click sound. Resume hides
 * the dialogue and raises ShowGameControls. Restart sets GameConstants.PlayLevel before raising
 * OnRestartPressed, the event Home raises as well. Restart and Home don't hide the dialogue
 * themselves.
 */
using UnityEngine;

public class PauseHandler : MonoBehaviour {
	public delegate void RestartButtonPressed ();
	public static event RestartButtonPressed OnRestartPressed;

	public delegate void ResumeButtonPressed ();
	public static event ResumeButtonPressed ShowGameControls;

	public void ResumeClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		Time.timeScale = 1f;
		gameObject.SetActive (false);
		if (ShowGameControls != null) {
			ShowGameControls ();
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

	/// <summary>
	/// Raises the same event as Restart but leaves PlayLevel unchanged, so the main menu loads.
	/// </summary>
	public void HomeClicked () {
		Time.timeScale = 1f;
		SoundManager.instance.PlayButtonClickSound ();
		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}
}

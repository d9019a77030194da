/*
 * Turns the main menu's button presses into static events: each handler plays the click sound
 * through SoundManager.instance, then raises its event only if something has subscribed.
 * SoundManager.instance must already be set when the menu is enabled and on every press. Because
 * the events are static, a subscriber hears presses from any MainMenuHandler and stays subscribed
 * until it removes itself.
 */
using UnityEngine;

public class MainMenuHandler : MonoBehaviour {
	public delegate void PlayButtonClicked ();
	public static event PlayButtonClicked OnPlayClicked;

	public delegate void RateUsButtonClicked ();
	public static event RateUsButtonClicked ShowRateUsDialog;

	public delegate void AboutUsButtonClicked ();
	public static event AboutUsButtonClicked ShowAboutUsDialog;

	public delegate void SettingsButtonClicked ();
	public static event SettingsButtonClicked ShowSettingsDialog;

	public delegate void StoreButtonClicked ();
	public static event StoreButtonClicked ShowStoreDialog;

	/// <summary>
	/// The main menu music starts whenever the menu shows; GameManager pauses it on Play.
	/// </summary>
	void OnEnable () {
		SoundManager.instance.SetMainMenuMusic (true);
	}

	public void PlayClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		// Raising a null event would throw, hence each check.
		if (OnPlayClicked != null) {
			OnPlayClicked ();
		}
	}

	public void RateUsClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		if (ShowRateUsDialog != null) {
			ShowRateUsDialog ();
		}
	}

	public void AboutUsClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		if (ShowAboutUsDialog != null) {
			ShowAboutUsDialog ();
		}
	}

	public void SettingsClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		if (ShowSettingsDialog != null) {
			ShowSettingsDialog ();
		}
	}

	public void StoreClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		if (ShowStoreDialog != null) {
			ShowStoreDialog ();
		}
	}
}

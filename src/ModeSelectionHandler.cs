/*
 * Reports mode card and back presses as static events after the click sound; the card's number
 * passes through unchanged, and nothing is raised without a subscriber.
 */
using UnityEngine;

public class ModeSelectionHandler : MonoBehaviour {
	public delegate void ModeCardPressed (int selectionNumber);
	public static event ModeCardPressed OnModeCardPressed;

	public delegate void BackButtonPressed ();
	public static event BackButtonPressed OnBackButtonPressed;

	public void ModeCardClicked (int selectionNumber) {
		SoundManager.instance.PlayButtonClickSound ();
		if (OnModeCardPressed != null) {
			OnModeCardPressed (selectionNumber);
		}
	}

	public void BackClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		if (OnBackButtonPressed != null) {
			OnBackButtonPressed ();
		}
	}
}

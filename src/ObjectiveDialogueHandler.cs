/*
 * OK plays the click sound, hides this dialogue and then raises the static ShowControls event.
 */
using UnityEngine;

public class ObjectiveDialogueHandler : MonoBehaviour {
	public delegate void ControlsShown ();
	public static event ControlsShown ShowControls;

	public void OkClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		gameObject.SetActive (false);
		if (ShowControls != null) {
			ShowControls ();
		}
	}
}

using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {
	public delegate void OpenWeaponSelection ();
	public static event OpenWeaponSelection OnOpenWeaponSelection;

	public delegate void BackButtonPressed ();
	public static event BackButtonPressed OnBackPressed;

	/// <summary>
	/// Only a level at or below the saved LevelsUnlocked opens; a locked level does nothing.
	/// </summary>
	public void LevelClicked (int level) {
		if (level > PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0)) {
			return;
		}
		SoundManager.instance.PlayButtonClickSound ();
		GameConstants.currentLevel = level;
		if (OnOpenWeaponSelection != null) {
			OnOpenWeaponSelection ();
		}
	}

	public void BackClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		if (OnBackPressed != null) {
			OnBackPressed ();
		}
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class WeaponSelection : MonoBehaviour {
	public delegate void BackButtonPressed ();
	public static event BackButtonPressed OnBackPressed;

	/// <summary>
	/// Gun 1 is always owned; gun 2 needs shotGunPurchased and gun 3 m4Purchased, else nothing happens.
	/// </summary>
	public void GunClicked (int gun) {
		if ((gun == 2 && PlayerPrefs.GetInt (MyPlayerPrefs.shotGunPurchased, 0) != 1) || (gun == 3 && PlayerPrefs.GetInt (MyPlayerPrefs.m4Purchased, 0) != 1)) {
			return;
		}
		SoundManager.instance.PlayButtonClickSound ();
		GameConstants.currentGun = gun;
	}

	/// <summary>
	/// GameManager plays the chosen level when the scene loads with PlayLevel set.
	/// </summary>
	public void PlayClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		GameConstants.PlayLevel = true;
		SceneManager.LoadScene ("GamePlay");
	}

	public void BackClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		if (OnBackPressed != null) {
			OnBackPressed ();
		}
	}
}

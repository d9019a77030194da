/*
 * Runs the gameplay HUD: it turns button presses into static events for gameplay scripts to
 * handle, shows and hides control groups, and runs the level timer, health bar, gun switching,
 * health packs and coins. A loading screen shown on enable is followed by the objective dialogue,
 * which sets isGamePaused so the timer stays still until ShowControls clears it. Level success and
 * failure share the level_complete and level_fail flags, so whichever comes first wins and the
 * other path does nothing afterwards. Coins, health packs and unlocked levels are stored in
 * PlayerPrefs.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUiManager : MonoBehaviour {
	public Sprite[] gunSprites;
	public Image switchGunButton;
	public delegate void FirePressed(bool check);
	public static event FirePressed OnFirePressed;

	public delegate void TogglePressed();
	public static event TogglePressed OnTogglePressed;

	public delegate void ReloadPressed(bool check);
	public static event ReloadPressed OnReloadPressed;

	public delegate void WalkPressed(bool check);
	public static event WalkPressed OnWalkPressed;

	public delegate void SprintPressed(bool check);
	public static event SprintPressed OnSprintPressed;

	public delegate void GrenadePressed();
	public static event GrenadePressed OnGrenadePressed;

	public delegate void SwitchPressed(int gun);
	public static event SwitchPressed OnSwitchGunsPressed;

	public delegate void ChangeToCarPressed(GameObject obj);
	public static event ChangeToCarPressed OnChangeToCarPressed;

	public delegate void ChangeToRobotPressed(GameObject obj);
	public static event ChangeToRobotPressed OnChangeToRobotPressed;

	public delegate void HealthPackPressed();
	public static event HealthPackPressed OnHealthPackPressed;

	public delegate void StopCar();
	public static event StopCar StopCarEngine;

	public delegate void CutScene(int sceneNo);
	public static event CutScene ShowCutScene;

	public GameObject[] firingControls;
	public GameObject[] drivingControls;
	public GameObject[] specialControls;
	public GameObject[] commonControls;
	public GameObject[] dependantControls;
	public GameObject[] map;

	public GameObject pauseDialogue, levelCompleteDialogue, levelFailDialogue, objectiveDialogue;
	public Text objectiveTextField, bulletsCountTextField, enemiesCountTextField, healthPacksField;
	public Image healthBar;
	public Button healthPackButton;
	public Image timerBar;
	public float decreaseAmount;
	public Text coinsText;
	public GameObject coinsToAdd;
	/// <summary>
	/// currentGun is a 0-based index into gunSprites, and totalGuns is the number of sprites.
	/// </summary>
	int currentGun, totalGuns;
	int imageToShow, healthPacksLeft, levelType;
	public bool isGamePaused, isUnlimitedTime;
	bool level_complete, level_fail;
	public GameObject realLoading, dummyLoading;

	void OnEnable () {
		// isUnlimitedTime comes from the stored unlimitedGrenades flag, and when set it stops
		// Update from draining the timer.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.unlimitedGrenades, 0) == 1) {
			isUnlimitedTime = true;
		}
		StartCoroutine (ShowRealLoading ());
		// Defaults to 1 when no health-pack count has been saved yet.
		healthPacksLeft = PlayerPrefs.GetInt (MyPlayerPrefs.healthPacks, 1);
		UpdateHealthPackText ();
	}

	/// <summary>
	/// The objective dialogue opens 9 s after enable: 7 s of loading, then a 2 s gap.
	/// </summary>
	IEnumerator ShowRealLoading () {
		realLoading.SetActive (true);
		yield return new WaitForSeconds (7f);
		realLoading.SetActive (false);
		yield return new WaitForSeconds (2f);
		ShowObjectiveDialogue ();
	}

	void Awake () {
		// Converts the 1-based GameConstants.currentGun to an index, so a stored value of 1
		// becomes index 0.
		currentGun = GameConstants.currentGun - 1;
		totalGuns = gunSprites.Length;
		HandleGunSprites ();
	}

	void Update () {
		if (!isGamePaused && !isUnlimitedTime) {
			// Drains decreaseAmount of the bar per second of scaled time. With decreaseAmount
			// 0.01, a full bar reaches the 0.01 cutoff in about 99 s. The slowed timeScale used
			// during pause also slows the drain.
			timerBar.fillAmount -= decreaseAmount * Time.deltaTime;
			if (timerBar.fillAmount <= 0.01f) {
				ShowLevelFailDialogue ();
			}
		}
	}

	public void ShowControls () {
		SoundManager.instance.SetGp (true);
		isGamePaused = false;
		if (GameConstants.isDrivingMode) {
			for (int i = 0; i < drivingControls.Length; i++) {
				drivingControls [i].SetActive (true);
			}
		} else {
			// Firing controls exist only for level type 2, as set through SetLevelType.
			if (levelType == 2) {
				for (int i = 0; i < firingControls.Length; i++) {
					firingControls [i].SetActive (true);
				}
			}
			// dependantControls needs at least three entries: index 0 for joystick input, index 1
			// for the alternative, and index 2 always.
			if (GameConstants.isJoystick) {
				dependantControls [0].SetActive (true);
			} else {
				dependantControls [1].SetActive (true);
			}
			dependantControls [2].SetActive (true);
		}
		for (int i = 0; i < commonControls.Length; i++) {
			commonControls [i].SetActive (true);
		}
		for (int i = 0; i < map.Length; i++) {
			map [i].SetActive (true);
		}
	}

	public void HideControls () {
		SoundManager.instance.SetGp (false);
		// Setting isGamePaused here also halts the timer in Update for as long as the controls are
		// hidden.
		isGamePaused = true;
		if (GameConstants.isDrivingMode) {
			for (int i = 0; i < drivingControls.Length; i++) {
				drivingControls [i].SetActive (false);
			}
		} else {
			if (levelType == 2) {
				for (int i = 0; i < firingControls.Length; i++) {
					firingControls [i].SetActive (false);
				}
			}
			if (GameConstants.isJoystick) {
				dependantControls [0].SetActive (false);
			} else {
				dependantControls [1].SetActive (false);
			}
			dependantControls [2].SetActive (false);
		}
		for (int i = 0; i < commonControls.Length; i++) {
			commonControls [i].SetActive (false);
		}
		for (int i = 0; i < map.Length; i++) {
			map [i].SetActive (false);
		}
	}

	public void FireButtonPressed (bool condition) {
		// Each raiser checks for subscribers first, so a press with no listener does nothing.
		if (OnFirePressed != null) {
			OnFirePressed (condition);
		}
	}

	public void ToggleButtonPressed () {
		if (OnTogglePressed != null) {
			OnTogglePressed ();
		}
	}

	public void ReloadButtonPressed (bool check) {
		if (OnReloadPressed != null) {
			OnReloadPressed (check);
		}
	}

	public void WalkButtonPressed (bool check) {
		if (OnWalkPressed != null) {
			OnWalkPressed (check);
		}
	}

	public void SprintButtonPressed (bool check) {
		if (OnSprintPressed != null) {
			OnSprintPressed (check);
		}
	}

	public void GrenadeButtonPressed () {
		if (OnGrenadePressed != null) {
			OnGrenadePressed ();
		}
	}

	public void SwitchGunsPressed () {
		currentGun++;
		if (currentGun == totalGuns) {
			currentGun = 0;
		}
		// Locked guns are skipped by recursing to the next index. Index 0 is never skipped, so the
		// recursion always ends. Example with 3 guns, from 0 with only the M4 bought: 1 is
		// skipped, 2 is chosen. With nothing bought, 1 and 2 are skipped and the index wraps back
		// to 0.
		if (currentGun == 1 && PlayerPrefs.GetInt (MyPlayerPrefs.shotGunPurchased, 0) != 1) {
			SwitchGunsPressed ();
			return;
		}
		if (currentGun == 2 && PlayerPrefs.GetInt (MyPlayerPrefs.m4Purchased, 0) != 1) {
			SwitchGunsPressed ();
			return;
		}
		// The button sprite is refreshed only when some script has subscribed to the switch event.
		if (OnSwitchGunsPressed != null) {
			HandleGunSprites ();
			OnSwitchGunsPressed (currentGun);
		}
	}

	/// <summary>
	/// Puts the sprite of the next gun the switch would pick on the button, not the current gun's.
	/// At index 0 that is 1 if the shotgun is bought, else 2 if the M4 is, else 0. gunSprites needs
	/// at least three entries.
	/// </summary>
	void HandleGunSprites () {
		if (currentGun == 0 && PlayerPrefs.GetInt (MyPlayerPrefs.shotGunPurchased, 0) == 1) {
			imageToShow = 1;
			switchGunButton.sprite = gunSprites [imageToShow];
		} else if (currentGun == 0 && PlayerPrefs.GetInt (MyPlayerPrefs.m4Purchased, 0) == 1) {
			imageToShow = 2;
			switchGunButton.sprite = gunSprites [imageToShow];
		} else if (currentGun == 1 && PlayerPrefs.GetInt (MyPlayerPrefs.m4Purchased, 0) == 1) {
			imageToShow = 2;
			switchGunButton.sprite = gunSprites [imageToShow];
		} else {
			imageToShow = 0;
			switchGunButton.sprite = gunSprites [imageToShow];
		}
	}

	public void ChangeToCarButtonPressed () {
		if (OnChangeToCarPressed != null) {
			// Sends subscribers the car-swap button object so they can handle it.
			OnChangeToCarPressed (specialControls [0]);
		}
	}

	public void ChangeToRobotButtonPressed () {
		if (OnChangeToRobotPressed != null) {
			OnChangeToRobotPressed (specialControls [1]);
		}
	}

	public void ShowPauseDialogue () {
		// A near-zero scale almost freezes gameplay and the timer. The PauseHandler and
		// LevelEndHandler buttons set it back to 1.
		Time.timeScale = 0.0001f;
		HideControls ();
		pauseDialogue.SetActive (true);
		ConsoliGSSUtills.showAd(3);
		ConsoliAds.Instance.LogScreen("Pause Ad Shown");
	}

	public void ShowLevelCompleteDialogue () {
		if (!level_fail && !level_complete) {
			if (StopCarEngine != null) {
				StopCarEngine ();
			}
			level_complete = true;
			HideControls ();
			// Runs before the 100-coin award below, so it shows the old total. AddWinningCoins
			// refreshes it 2.1 s later.
			UpdateCoinsText ();
			SoundManager.instance.carEngineSoundIdle.volume = 0;
			SoundManager.instance.carEngineSoundOff.volume = 0;
			SoundManager.instance.carEngineStart.volume = 0;
			SoundManager.instance.carEngineSoundOn.volume = 0;
			SoundManager.instance.soundValue = 0;
			// Unlocks only when this is the highest unlocked level and not the last, so replaying
			// an earlier level leaves progress unchanged.
			if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked,0) == GameConstants.currentLevel && GameConstants.currentLevel != GameConstants.TotalLevels)
			{
				PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.currentLevel + 1);
			}
			// The last level, 14, plays a cutscene instead of the dialogue. The dialogue comes later
			// through levelCompleted.
			if (GameConstants.currentLevel == GameConstants.TotalLevels) {
				if (ShowCutScene != null) {
					ShowCutScene (14);
				}
			} else {
				SoundManager.instance.playerDied = true;
				SoundManager.instance.PlayLevelCompleteSound ();
				levelCompleteDialogue.SetActive (true);
				StartCoroutine (AddWinningCoins ());

			
				ConsoliGSSUtills.showAd(2);
			}

			// Both branches save the award. Because the default is 100, the first win on a fresh
			// install stores 200.
			PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins,100) + 100);
			ConsoliAds.Instance.LogScreen("Level complete Ad Shown");
		}
	}

	/// <summary>
	/// Finishes the last-level path after the cutscene. Unlike ShowLevelCompleteDialogue, it does
	/// not check the completion flags.
	/// </summary>
	public void levelCompleted () {
		SoundManager.instance.SetCutScene (false);
		SoundManager.instance.playerDied = true;
		SoundManager.instance.PlayLevelCompleteSound ();
		levelCompleteDialogue.SetActive (true);
		StartCoroutine (AddWinningCoins ());
		ConsoliGSSUtills.showAd(2);
	}

	void ShowLevelFailDialogue () {
		if (!level_complete && !level_fail) {
			if (StopCarEngine != null) {
				StopCarEngine ();
			}
			SoundManager.instance.soundValue = 0;
			SoundManager.instance.carEngineSoundIdle.volume = 0;
			SoundManager.instance.carEngineSoundOff.volume = 0;
			SoundManager.instance.carEngineStart.volume = 0;
			SoundManager.instance.carEngineSoundOn.volume = 0;
			SoundManager.instance.PlayLevelFailSound ();
			SoundManager.instance.playerDied = true;
			// Sends a fire release so firing stops when the level fails.
			FireButtonPressed (false);
			level_fail = true;
			HideControls ();
			levelFailDialogue.SetActive (true);
			ConsoliGSSUtills.showAd(2);
			ConsoliAds.Instance.LogScreen("Level Fail Ad Shown");
		}
	}

	IEnumerator AddWinningCoins () {
		// WaitForSeconds counts scaled time, so these delays stretch if timeScale is below 1.
		yield return new WaitForSeconds (1.5f);
		coinsToAdd.SetActive (true);
		yield return new WaitForSeconds (0.6f);
		SoundManager.instance.PlayStampSound ();
		coinsToAdd.SetActive (false);
		UpdateCoinsText ();
	}

	void ShowObjectiveDialogue () {
		isGamePaused = true;
		objectiveDialogue.SetActive (true);
	}

	public void SetObjectiveText (string objText) {
		objectiveTextField.text = objText;
	}

	public void UpdateHealthBar (float normalizedHp) {
		healthBar.fillAmount = normalizedHp;
		// Any health at or below zero pins the bar at empty and fails the level.
		if (healthBar.fillAmount <= 0f) {
			healthBar.fillAmount = 0f;
			ShowLevelFailDialogue ();
		}
	}

	public void UpdateBulletsCount (string bulletsCount) {
		bulletsCountTextField.text = bulletsCount;
	}

	public void UpdateEnemiesCount (int totalEnemiesToKill, int enemiesKilledSoFar) {
		// Shows killed over total, for example 3/10.
		enemiesCountTextField.text = enemiesKilledSoFar.ToString () + "/" + totalEnemiesToKill.ToString ();
		if (totalEnemiesToKill == enemiesKilledSoFar) {
			StartCoroutine (LevelCompleteHandler ());
		}
	}

	IEnumerator LevelCompleteHandler () {
		// Slow motion before the dialogue. The 4 s wait runs on scaled time, so at 0.05 it lasts
		// about 80 real seconds unless the scale is changed meanwhile. Repeated calls start extra
		// coroutines, but the flag check in ShowLevelCompleteDialogue lets only the first take
		// effect.
		Time.timeScale = 0.05f;
		yield return new WaitForSeconds (4f);
		Time.timeScale = 1f;
		ShowLevelCompleteDialogue ();
	}

	public void SetLevelType (int lt) {
		levelType = lt;
	}

	public void ShowChangeToCarButton (GameObject obj) {
		// HideControls leaves isGamePaused set, so the timer stays still while only the swap
		// button is shown.
		Destroy (obj);
		HideControls ();
		SoundManager.instance.SetGp (true);
		OnSprintPressed (false);
		OnWalkPressed (false);
		// Clears the joystick's stored input so no on-foot movement carries over after the swap.
		dependantControls [0].GetComponent<CnControls.SimpleJoystick> ().joystickUp = false;
		dependantControls [0].GetComponent<CnControls.SimpleJoystick> ().horizontalJoyStick_Movement = 0f;
		dependantControls [0].GetComponent<CnControls.SimpleJoystick> ().verticalJoyStick_Movement = 0f;
		specialControls [0].SetActive (true);
	}

	public void ShowChangeToRobotButton (GameObject obj) {
		Destroy (obj);
		HideControls ();
		SoundManager.instance.SetGp (true);
		specialControls [1].SetActive (true);
	}

	public void ShowLoading () {
		SoundManager.instance.SetGp (false);
		dummyLoading.SetActive (true);
	}

	void UpdateHealthPackText () {
		// Disables the health-pack button whenever the count is redrawn, and ShowHealthPackButton
		// turns it back on.
		ShowHealthPackButton (false);
		healthPacksField.text = healthPacksLeft.ToString ();
	}

	public void HealthPackUsed () {
		// The new count is saved right away, so OnEnable reads it the next time this object is
		// enabled.
		healthPacksLeft--;
		PlayerPrefs.SetInt (MyPlayerPrefs.healthPacks, healthPacksLeft);
		UpdateHealthPackText ();
		if (OnHealthPackPressed != null) {
			OnHealthPackPressed ();
		}
	}

	public void ShowHealthPackButton (bool check) {
		healthPackButton.interactable = check;
	}

	void UpdateCoinsText () {
		coinsText.text = PlayerPrefs.GetInt (MyPlayerPrefs.coins, 100).ToString ();
	}
}

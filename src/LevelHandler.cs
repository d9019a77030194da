using UnityEngine;

/// <summary>
/// Sets up the level that GameConstants.currentLevel names, from its LevelModel. It runs in OnEnable,
/// after GamePlayManager has subscribed and before its Start reads isShootingLevel.
/// </summary>
public class LevelHandler : MonoBehaviour {
	public delegate void TotalEnemiesToKill (int value);
	public static event TotalEnemiesToKill SetTotalEnemiesToKill;

	public delegate void LevelType (int lt);
	public static event LevelType SetLevelType;

	public delegate void StartPositions (Transform playerPosition, Transform[] friendsPositions);
	public static event StartPositions SetStartPositions;

	public delegate void ObjectiveText (string objText);
	public static event ObjectiveText SetObjectiveText;

	public LevelModel[] levels;
	public bool isShootingLevel;

	void OnEnable () {
		LevelModel level = levels [GameConstants.currentLevel];
		level.gameObject.SetActive (true);
		isShootingLevel = level.isShootingLevel;
		if (SetTotalEnemiesToKill != null) {
			SetTotalEnemiesToKill (level.totalEnemiesToKill);
		}
		// 2 is the type for which the HUD shows the firing controls.
		if (SetLevelType != null) {
			SetLevelType (level.isShootingLevel ? 2 : level.isDrivingLevel ? 1 : 0);
		}
		if (SetStartPositions != null) {
			SetStartPositions (level.startPosition, level.friendPositions);
		}
		if (SetObjectiveText != null) {
			SetObjectiveText (level.objectiveText);
		}
	}
}

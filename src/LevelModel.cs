/*
 * Stores one level's settings in public fields, editable in the Unity inspector, with no behavior.
 */
using UnityEngine;

public class LevelModel : MonoBehaviour {
	public bool isDrivingLevel;
	public bool isShootingLevel;
	public Transform startPosition;
	public Transform[] friendPositions;
	public int totalEnemiesToKill;
	public string objectiveText;
}

/*
 * Waits ten seconds after starting, then tells the assigned GamePlayUiManager to show the
 * level-complete dialogue.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteCaller : MonoBehaviour {
	public GamePlayUiManager callLevelComplete;
	void Start () {
		StartCoroutine (levelCompleted ());
	}

	IEnumerator levelCompleted()
	{
		yield return new WaitForSeconds (10f);
		callLevelComplete.levelCompleted ();
	}
}

/*
 * When a collider enters its trigger, raises the static ShowChangeToRobotButton event with its own
 * object and that collider, if anything has subscribed.
 */
using UnityEngine;

public class ChangeToRobot : MonoBehaviour {
	public delegate void ChangeToRobotButton (GameObject obj, Collider other);
	public static event ChangeToRobotButton ShowChangeToRobotButton;

	void OnTriggerEnter (Collider other) {
		if (ShowChangeToRobotButton != null) {
			ShowChangeToRobotButton (gameObject, other);
		}
	}
}

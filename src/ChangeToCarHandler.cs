/*
 * Raises the static ShowChangeToCarButton event with its own object when a collider enters its
 * trigger, if anything has subscribed.
 */
using UnityEngine;

public class ChangeToCarHandler : MonoBehaviour {
	public delegate void ChangeToCarButton (GameObject obj);
	public static event ChangeToCarButton ShowChangeToCarButton;

	void OnTriggerEnter (Collider other) {
		if (ShowChangeToCarButton != null) {
			ShowChangeToCarButton (gameObject);
		}
	}
}

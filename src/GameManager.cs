/*
 * Holds the two end-of-level panels, which Build starts hidden, and shows one when a method is
 * called.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject levelCompletePanel;
	public GameObject levelFailPanel;

	// The delay is the caller's.
	public void LevelCompleteWithDelay () {
		levelCompletePanel.SetActive (true);
	}

	public void LevelFailWithDelay () {
		levelFailPanel.SetActive (true);
	}
}

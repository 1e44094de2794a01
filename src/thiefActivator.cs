/*
 * Shows the linked thief object, which Build creates hidden.
 */
using UnityEngine;

public class thiefActivator : MonoBehaviour {

	public GameObject thief;

	public void ActivateThief () {
		thief.SetActive (true);
	}
}

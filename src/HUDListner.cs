/*
 * Writes a score to the HUD text as its decimal string, so 51 becomes "51".
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDListner : MonoBehaviour {

	public Text scoreText;

	public void Set_ScoreText (int score) {
		scoreText.text = score.ToString ();
	}
}

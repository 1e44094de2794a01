/*
 * Holds the player's total coin count, starting at zero.
 */
using UnityEngine;

public class UserPrefs : MonoBehaviour {

	public int totalCoins = 0;
}

/*
 * Holds the levels manager and the current level's star count, starting at zero.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour {

	public LevelsManager levelsManager;
	public int curLevelStarsCollected = 0;
}

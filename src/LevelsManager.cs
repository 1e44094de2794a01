/*
 * On Start, shows only the level at index currentlevel; an index outside the array hides every
 * level.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour {

	public GameObject[] levels;
	public int currentlevel = 0;

	void Start () {
		for (int i = 0; i < levels.Length; i++)
			levels [i].SetActive (i == currentlevel);
	}
}

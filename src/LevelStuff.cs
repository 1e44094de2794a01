using UnityEngine;

public class LevelStuff : MonoBehaviour {

	// The obstacles in order, the goal last, and a pointer for each.
	public GameObject[] obstacles;
	public Transform[] pointers;
	private int active = 0;

	public Transform GetPointerLocation () {
		return pointers [active];
	}

	public GameObject getActiveObstacle () {
		return obstacles [active];
	}

	public void ActiveNextObstacle () {
		active++;
	}
}

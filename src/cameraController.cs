/*
 * Keeps the camera at its starting offset from the player chosen by the current level index,
 * re-positioning it every frame.
 */
using UnityEngine;

public class cameraController : MonoBehaviour {

	public GameObject[] player;
	private Vector3 offset;


	void Start () {
		
		// The offset is fixed here from the player for the current level index.
		offset = transform.position - player[Singleton<Toolbox>.Instance.gamePlayScript.levelsManager.currentlevel].transform.position;
	}
	
	void Update () {
		if (player != null) {
						transform.position = player[Singleton<Toolbox>.Instance.gamePlayScript.levelsManager.currentlevel].transform.position + offset;
			Debug.Log("a");
				}
	}
}

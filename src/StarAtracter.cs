/*
 * Moves this object toward a transform at 5 units per second once EnableMovement supplies it, and
 * deactivates the object when it arrives.
 */
using UnityEngine;

public class StarAtracter : MonoBehaviour 
{
	private bool startMoving = false;
	private Transform target;

	public void EnableMovement(Transform other){

		target = other;
		startMoving = true;
	}

	void Update () {
		if (startMoving) {
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 5 * Time.deltaTime);
			// Unity's Vector3 == allows a tiny tolerance, so MoveTowards landing exactly on the
			// target ends the move.
			if(target.transform.position == transform.position){
				DisableStar();
			}
				}
	}

	public void DisableStar(){
		gameObject.SetActive (false);
	}

}

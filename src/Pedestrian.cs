/*
 * Walks its object forward at speed units a second: at 0.5, that is 0.01 units per 0.02 s frame.
 */
using UnityEngine;

public class Pedestrian : MonoBehaviour {

	public float speed = 0.5f;

	void Update () {
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}

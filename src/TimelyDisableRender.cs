/*
 * Deactivates its GameObject disableTime seconds after each enable, because the timer restarts in
 * OnEnable.
 */
using UnityEngine;

public class TimelyDisableRender : MonoBehaviour 
{

	private float time = 0f;
	public float disableTime = 1f;

	void OnEnable (){
		time = 0;

	}

	void Update (){

		time += Time.deltaTime;
		if (time >= disableTime)
						gameObject.SetActive (false);
	
	}

}

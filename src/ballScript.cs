/*
 * Drives the player ball: each frame it moves forward along its facing at speedConst while moving
 * is 1, and keeps the arrow pointed at the target taken from LevelStuff. FixedUpdate turns
 * left/right input into a yaw of the ball plus a capped visual roll of child. It turns up/down
 * input into heightMag, which HeightMaintainer applies within a 0.3 to 2.0 height band.
 * OnTriggerEnter branches on the other collider's tag: goal and thiefCaught end the level as a
 * win, Pedestrian and any unlisted tag as a fail, and coins, stars, obstacles and thief activators
 * update score or level state. Shared game services are reached through Singleton<Toolbox>.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ballScript : MonoBehaviour {

	public GameObject child;
	public GameObject arrow;
	public Rigidbody rb;
	public Transform  sparkle;
	public GameObject tempCam;
	public GameObject permnantCam;

	private float tiltAroundZ;
	private float speed;
	public float speedConst;
	private int tiltControl;
	private float Rotationspeed = 1.5f;
	public bool hasCollided = false;
	private float heightMag;
	private float angleMag;
	private float tilt = 0;
	private int start = 0;
	private int moving = 1;
	private Transform target;
	private float defaultZAcceleration;


	// Use this for initialization
	void Start () {

		// The arrow's target is read once here and read again only when an obstacle is hit, in
		// OnTriggerEnter.
		target = Singleton<Toolbox>.Instance.gamePlayScript.levelsManager.GetComponentInChildren<LevelStuff> ().GetPointerLocation ();
		// Sets speedConst to 2.5, replacing any value assigned in the inspector.
		startFidget ();

		rb = GetComponent<Rigidbody> ();
		sparkle.GetComponent<ParticleSystem>().enableEmission = false;
		permnantCam.SetActive(true);
		tempCam.SetActive (false);
		angleMag =1.0f ;
		defaultZAcceleration = Input.acceleration.z;


	}

	void Update(){
		// Forward motion and arrow aiming run only while moving is 1; a fail sets it to 0, which
		// freezes the ball.
		if (moving == 1) {
						// The step scales with frame time, so speed is in units per second: at 60
						// frames per second and speedConst 2.5 the ball advances about 0.042 units
						// per frame.
						transform.position += transform.forward * Time.deltaTime * speedConst;
						speed = speedConst;
			arrow.transform.LookAt(target);
				}
	}


	void FixedUpdate(){

		// Right is checked first, so holding both directions acts as right.
		if (HUDEventListner.isRight || Input.GetKey(KeyCode.RightArrow))
				{
			
			// tilt counts roll steps and is held within ±50, so at angleMag 1 the child rolls at
			// most 50 degrees each way.
			if(tilt<50){
				child.transform.Rotate (0.0f, 0.0f, -angleMag);
				tiltControl = 1;
				tilt++;}
			// The yaw still applies at the roll limit, so turning continues while the visual tilt
			// stays capped.
			onPressRight();
				}
		 else if (HUDEventListner.isLeft ||  Input.GetKey(KeyCode.LeftArrow))
			{ 
			
			if (tilt > -50) {
						child.transform.Rotate (0.0f, 0.0f, angleMag);
						tiltControl = -1;
						tilt--;
				}
			onPressLeft();
			}
		else if (!isDefaultRot()) 
		{
			// With no input, roll back at up to ten times the tilt rate, never past level, until
			// isDefaultRot snaps it.
			if(tiltControl == 1){
				// Worked example: tilt 35 gives MoveTowards 25, so the child rolls +10 degrees,
				// undoing ten right-roll steps, and tilt becomes 25; for tilt -35 the roll is -10
				// degrees.
				child.transform.Rotate (0.0f, 0.0f, angleMag*(tilt - Mathf.MoveTowards (tilt, 0f, 10f)));
				tilt = Mathf.MoveTowards (tilt, 0f, 10f);
			}
			else if(tiltControl == -1){
				child.transform.Rotate (0.0f, 0.0f, angleMag*(tilt - Mathf.MoveTowards (tilt, 0f, 10f)));
				tilt = Mathf.MoveTowards (tilt, 0f, 10f);
				
			}
		}

		// This runs before heightMag is updated below, so each step applies the previous step's
		// vertical input.
		HeightMaintainer ();

		if (HUDEventListner.isUp) {
			// A max delta of 1 reaches the target in one call, so heightMag jumps straight to
			// 0.03; at 50 fixed steps per second that is 1.5 units per second of climb.
			heightMag = Mathf.MoveTowards (heightMag, 0.03f, 1f);
			
		}
		else if (HUDEventListner.isDown) {
			heightMag = Mathf.MoveTowards (heightMag, -0.03f, 1f);
			
		}
		else {
			heightMag = Mathf.MoveTowards (heightMag, 0f, 1f);
		}
	
	}
	/// <summary>
	/// Waits two seconds after a win before reporting the level complete; afterloosing waits one
	/// second before reporting failure.
	/// </summary>
	IEnumerator afterWinning()
	{
		
		yield return new WaitForSeconds(2.0f);
		Singleton<Toolbox>.Instance.gameManager.LevelCompleteWithDelay();
	
	}
	IEnumerator afterloosing()
	{
		
		yield return new WaitForSeconds(1.0f);
		Singleton<Toolbox>.Instance.gameManager.LevelFailWithDelay();
		
	}

	public void onPressRight(){
		transform.Rotate (0.0f, Rotationspeed, 0.0f);
		
	}

	public void onPressLeft(){
		transform.Rotate (0.0f, -Rotationspeed, 0.0f);
		
	}

	private void sparking(){
		sparkle.GetComponent<ParticleSystem>().enableEmission = true;

	}

	public void onReleasseMovementButton(){
	}

	public void addingForceToGoal(){
		// The push points from the ball to the active obstacle and scales with distance, so an
		// obstacle 2 units away gets an impulse of 30.
		Vector3 forceDir = Singleton<Toolbox>.Instance.gamePlayScript.levelsManager.GetComponentInChildren<LevelStuff> ().getActiveObstacle ().transform.position - transform.position;
		Singleton<Toolbox>.Instance.gamePlayScript.levelsManager.GetComponentInChildren<LevelStuff>().getActiveObstacle().GetComponent<Rigidbody>().AddForce(forceDir*15, ForceMode.Impulse);
	}

	/// <summary>
	/// speedConst is also set to 0.6 on a win, which slows the ball without stopping it.
	/// </summary>
	public void stopFidget()
	{
		speedConst = 0.0f;
	}
	
	public void startFidget()
	{
		speedConst = 2.5f;
	}
	
	public void startScreen(){
		start = 1;
	}

	/// <summary>
	/// Within the band, heightMag moves the ball freely; at or above 2.0 it sinks 0.01 per step,
	/// and at or below 0.3 it rises 0.01. The checks run in sequence: y 1.98 plus 0.03 gives 2.01,
	/// then the second check lowers it to 2.00 in the same step.
	/// </summary>
	void HeightMaintainer(){
		if (transform.position.y < 2.0f) {
			if(transform.position.y > 0.3f){
				transform.position = new Vector3(transform.position.x, transform.position.y + heightMag, transform.position.z) ;
			}
		}
		if (transform.position.y >= 2.0f) {
			transform.position = new Vector3(transform.position.x, transform.position.y -0.01f, transform.position.z) ;
		}
		if (transform.position.y <= 0.3f) {
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.01f, transform.position.z) ;
		}

	}

	private bool isDefaultRot(){
		// rotation.z is a quaternion component, not an angle; for a pure roll, ±0.02 is about ±2.3
		// degrees.
		if (child.transform.rotation.z > -0.02f) {
						if (child.transform.rotation.z < 0.02f) {
								// Snap the roll to zero and clear tilt, so the next press counts
								// from 0 again.
								child.transform.rotation = Quaternion.Euler (new Vector3 (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0));
								tiltControl = 0;
								tilt = 0;
								return true;
						}
			}
					return false;

	}



	void OnTriggerEnter (Collider other)
	{

		// After any win or fail, every later trigger is ignored.
		if (hasCollided) 
			return;

		if (other .gameObject.CompareTag ("myGoal")) {

			Singleton<Toolbox>.Instance.soundManager.Stop_FidgetSound();

			Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.targetHit);

			// The temporary camera starts 1 unit to the right of and 1 unit above the follow
			// camera.
			tempCam.transform.position = new Vector3 (permnantCam.transform.position.x + 1.0f, permnantCam.transform.position.y +1.0f, permnantCam.transform.position.z);
			permnantCam.SetActive(false);
			tempCam.SetActive (true);
			speedConst = 0.6f;
			arrow.SetActive (false);
			// A goal adds 50 coins.
			Singleton<Toolbox>.Instance.userPrefs.totalCoins = Singleton<Toolbox>.Instance.userPrefs.totalCoins + 50;
				Singleton<Toolbox>.Instance.hudListner.Set_ScoreText(Singleton<Toolbox>.Instance.userPrefs.totalCoins);
			addingForceToGoal();
			StartCoroutine(afterWinning());
			hasCollided = true;

				} 

				else if (other.gameObject.CompareTag ("coins")) {
						other.gameObject.GetComponent<CoinController> ().EnableMovement (this.transform);
						// The pre-increment adds one coin before the new total is shown.
						Singleton<Toolbox>.Instance.hudListner.Set_ScoreText(++Singleton<Toolbox>.Instance.userPrefs.totalCoins);

				} else if (other.gameObject.CompareTag ("TheifActivator")) {

						other.gameObject.GetComponent<thiefActivator> ().ActivateThief ();

				} else if (other .gameObject.CompareTag ("doNothing")) {

				} else if (other.gameObject.CompareTag ("Obstacles")) {
						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.targetHit);

						Vector3 forceDir = other.transform.position - transform.position;
			
						other.gameObject.GetComponent<Rigidbody>().AddForce(forceDir*15, ForceMode.Impulse);

						// The next obstacle is activated before the pointer is read again, so the
						// arrow switches to the new one.
						Singleton<Toolbox>.Instance.gamePlayScript.levelsManager.GetComponentInChildren<LevelStuff> ().ActiveNextObstacle ();

						target = Singleton<Toolbox>.Instance.gamePlayScript.levelsManager.GetComponentInChildren<LevelStuff> ().GetPointerLocation ();
			


				} else if (other.gameObject.CompareTag ("thiefCaught")) {
						Singleton<Toolbox>.Instance.soundManager.Stop_FidgetSound();

						// The thief's Animator and Pedestrian sit on a parent of the collider,
						// unlike the Pedestrian branch, which reads them from the collider's own
						// object.
						other.gameObject.GetComponentInParent<Animator>().SetTrigger("Fall");
						other.gameObject.GetComponentInParent<Pedestrian>().enabled = false;
						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.targetHit);
						
						tempCam.transform.position = new Vector3 (permnantCam.transform.position.x + 4.0f, permnantCam.transform.position.y +1.0f, permnantCam.transform.position.z);
						permnantCam.SetActive(false);
						tempCam.SetActive (true);
						speedConst = 0.6f;
						arrow.SetActive (false);
						StartCoroutine(afterWinning());
						hasCollided = true;

				}

				else if (other.gameObject.CompareTag ("Pedestrian")){

						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.targetHit);
						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.levelfail);
						// Setting moving to 0 stops the forward motion and arrow aiming in Update;
						// steering and height still run in FixedUpdate.
						moving = 0;
						StartCoroutine(afterloosing());
						hasCollided = true;
						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.ohmygod);
						other.gameObject.GetComponent<Animator>().SetTrigger("Fall");
						other.gameObject.GetComponent<Pedestrian>().enabled =false;

				}
				else if(other.gameObject.CompareTag ("Star")){

						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.starCollected);

						// The star is not deactivated here; StarAtracter pulls it to the ball and
						// disables it on arrival.
						other.gameObject.GetComponent<StarAtracter>().EnableMovement(transform);
						StarCollected();


				}
				else{
						
						// Any tag not listed above, including untagged colliders, counts as a
						// crash and fails the level.
						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.targetHit);
						Singleton<Toolbox>.Instance.soundManager.PlaySound(Singleton<Toolbox>.Instance.soundManager.levelfail);
						moving = 0;
						StartCoroutine(afterloosing());
						hasCollided = true;
						
				}
				
		
	}

	public void StarCollected(){
		Singleton<Toolbox>.Instance.gamePlayScript.curLevelStarsCollected++;
	}


	
}

/*
 * Checks a built level end to end: each test calls Build for a fresh scene, advances it with
 * Engine.Step, holds controls through Hold and reads results back through Find. At 0.02 s a frame,
 * 50 frames make one second, so a panel expected two seconds later must show on exactly the 100th
 * frame. The helpers at the top wrap these steps, and the facts below assert positions, headings,
 * score text and which objects are shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests {

	static void Run (int frames) {
		for (; frames > 0; frames--) Engine.Step ();
	}

	/// <summary>
	/// Gives up silently after 600 frames, which is twelve seconds; callers assert afterwards.
	/// </summary>
	static void RunUntil (Func<bool> done) {
		for (int n = 0; n < 600 && !done (); n++) Engine.Step ();
	}

	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True ((expected - actual).magnitude < 0.01f);
	}

	/// <summary>
	/// Passes when the arrow's forward equals the unit vector from the arrow to the pointer, within
	/// 0.01.
	/// </summary>
	static void AimsAt (string pointer) {
		var to = Find (pointer).transform.position - Find ("arrow").transform.position;
		Near (to * (1 / to.magnitude), Find ("arrow").transform.forward);
	}

	/// <summary>
	/// Fails unless the panel appears on exactly the given frame and not one frame earlier.
	/// </summary>
	static void ShownAfter (string panel, int frames) {
		Run (frames - 1);
		Assert.False (Shown (panel));
		Run (1);
		Assert.True (Shown (panel));
	}

	static void CompletesTwoSecondsLater () {
		Assert.True (Shown ("winCam") && !Shown ("camera"));
		ShownAfter ("levelComplete", 100);
	}

	static void FailsASecondAfterTheBallStops () {
		Vector3 at = default;
		// Stops on the first frame whose ball position equals the previous one; at starts at the
		// origin, away from the ball's (0, 1, 0), so the first check never stops it.
		RunUntil (() => {
			var was = at;
			at = Ball.position;
			return at == was;
		});
		ShownAfter ("levelFailed", 50);
	}

	static Transform Ball => Find ("ball").transform;
	static float Heading => Ball.rotation.eulerAngles.y;
	/// <summary>
	/// Uses activeSelf, so an object counts as shown even under a hidden parent.
	/// </summary>
	static bool Shown (string name) => Find (name).activeSelf;
	static string Score => Find ("score").GetComponent<Text> ().text;

	[Fact]
	public void BallFliesAheadAt2Point5AndArrowAimsAtActivePointer () {
		Build ();
		Run (20);
		// 20 frames, or 0.4 s, carrying the ball one unit means 2.5 units a second.
		Near (new Vector3 (0, 1, 1), Ball.position);
		AimsAt ("pointer1");
	}

	[Fact]
	public void SteeringTurnsAndRollsTheSpinnerWhichRollsBackOnRelease () {
		Build ();
		var spinner = Find ("spinner").transform;
		Hold ("right");
		Run (60);
		Hold ();
		Run (2);
		Hold ("right");
		Run (20);
		Assert.Equal (310, spinner.localRotation.eulerAngles.z, 0.01f);
		Hold ("left");
		Run (3);
		Hold ();
		Run (6);
		// A w of ±1 means the spinner has no roll left.
		Assert.Equal (1, Math.Abs (spinner.localRotation.w), 0.0001f);
		Hold ("left");
		Run (70);
		Assert.Equal (10.5f, Heading, 0.01f);
		Assert.Equal (50, spinner.localRotation.eulerAngles.z, 0.01f);
		Build ();
		var hud = Find ("HUD").GetComponent<HUDEventListner> ();
		hud.onRightButton (true);
		Run (10);
		hud.onRightButton (false);
		// The HUD's right button steers on its own: 10 frames give a heading of 15 degrees.
		Assert.Equal (15, Heading, 0.01f);
	}

	[Fact]
	public void UpClimbsAndDownDescendsWithinTheBand () {
		Build ();
		Hold ("up");
		Run (110);
		Assert.InRange (Ball.position.y, 1.98f, 2.02f);
		Hold ("down");
		Run (100);
		Hold ();
		Assert.InRange (Ball.position.y, 0.28f, 0.32f);
	}

	[Fact]
	public void CoinShowsOneAndStarCountsAndBothFlyToTheBall () {
		Build ();
		RunUntil (() => Score != "0");
		Assert.Equal ("1", Score);
		RunUntil (() => !Shown ("star"));
		Assert.Equal (1, Singleton<Toolbox>.Instance.gamePlayScript.curLevelStarsCollected);
		Assert.False (Shown ("coin"));
		Near (Ball.position, Find ("star").transform.position);
		Assert.True (Ball.position.z < 4.5f);
	}

	[Fact]
	public void ObstacleIsPushedAwayAndArrowTurnsToTheGoal () {
		Build ();
		var body = Find ("obstacle").GetComponent<Rigidbody> ();
		RunUntil (() => body.velocity.z != 0);
		Assert.InRange (body.velocity.z, 14.25f, 15f);
		AimsAt ("pointer2");
	}

	[Fact]
	public void CaughtThiefFallsAndLevelCompletesTwoSecondsLater () {
		Build ();
		var thief = Find ("thief");
		RunUntil (() => thief.activeSelf);
		Hold ("left");
		Run (60);
		Hold ();
		RunUntil (() => !Shown ("camera"));
		Assert.Equal ("Fall", thief.GetComponent<Animator> ().trigger);
		var at = thief.transform.position;
		CompletesTwoSecondsLater ();
		Near (at, thief.transform.position);
	}

	[Fact]
	public void GoalAddsFiftyStopsFidgetAndIgnoresWhatFollows () {
		Build ();
		RunUntil (() => !Shown ("camera"));
		// The goal's 50 plus the coin's 1.
		Assert.Equal ("51", Score);
		Assert.Equal (51, Singleton<Toolbox>.Instance.userPrefs.totalCoins);
		Assert.False (Singleton<Toolbox>.Instance.soundManager.fidgetSound.isPlaying);
		CompletesTwoSecondsLater ();
		Run (200);
		Assert.False (Shown ("levelFailed"));
	}

	[Fact]
	public void PedestrianOrWallFailsTheLevel () {
		Build ();
		var walker = Find ("pedestrian").transform;
		Hold ("right");
		Run (20);
		Hold ();
		FailsASecondAfterTheBallStops ();
		Assert.Equal ("Fall", walker.GetComponent<Animator> ().trigger);
		var walkerAt = walker.position;
		Run (10);
		Near (walkerAt, walker.position);
		Build ();
		// The second build steers only after 180 frames, or 3.6 s, and expects the same failure.
		Run (180);
		Hold ("right");
		Run (10);
		Hold ();
		FailsASecondAfterTheBallStops ();
	}

	[Fact]
	public void HintHidesAfterDisableTimeEachTimeItIsShown () {
		Build ();
		for (int shown = 0; shown < 2; shown++) {
			Find ("hint").SetActive (true);
			Run (49);
			Assert.True (Shown ("hint"));
			Run (2);
			Assert.False (Shown ("hint"));
		}
	}

	[Fact]
	public void CameraKeepsItsStartingOffsetFromTheBall () {
		Build ();
		Hold ("right");
		Run (30);
		// (0, 2, -4) is the camera's built position (0, 3, -4) less the ball's (0, 1, 0).
		Near (new Vector3 (0, 2, -4), Find ("camera").transform.position - Ball.position);
	}
}

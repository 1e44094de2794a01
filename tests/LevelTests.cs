using UnityEngine;
using Xunit;
using static Play;

// Each test plays the example's level.
public class LevelTests {

	static void Run (int frames) {
		for (; frames > 0; frames--) Engine.Step ();
	}

	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True ((expected - actual).magnitude < 0.01f);
	}

	static void AimsAt (string pointer) {
		var to = Find (pointer).transform.position - Find ("arrow").transform.position;
		Near (to * (1 / to.magnitude), Find ("arrow").transform.forward);
	}

	static Transform Ball => Find ("ball").transform;

	[Fact]
	public void BallFliesAheadAt2Point5AndArrowAimsAtActivePointer () {
		Build ();
		Run (20);
		Near (new Vector3 (0, 1, 1), Ball.position);
		AimsAt ("pointer1");
	}
}

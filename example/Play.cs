// Does the engine's part: builds one level as its scene would and plays it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Play {

	/// <summary>
	/// Searches every object made since the last Engine.Clear, hidden ones too; it gives null when
	/// no name matches.
	/// </summary>
	public static GameObject Find (string name) => Engine.objects.Find (o => o.name == name);

	// A tagged object gets a collider.
	static GameObject Make (string name, GameObject parent, float z = 0, string tag = null, float x = 0, float y = 1) {
		var o = new GameObject (name, parent);
		// Set after parenting, so these are world coordinates: pointer1, given z 9 and y 2 under
		// the obstacle at (0, 1, 9), sits one unit above it.
		o.transform.position = new Vector3 (x, y, z);
		// "Untagged" still counts as a tag here, which is how the ball and the wall get colliders.
		if (tag != null) {
			o.tag = tag;
			o.AddComponent<Collider> ();
		}
		return o;
	}

	public static void Build () {
		// Lets Build run twice, each time from an empty scene at frame 0.
		Engine.Clear ();
		var box = Make ("Toolbox", null);
		// AddComponent sends Awake at once, so Singleton<Toolbox>.Instance is set from here on;
		// Start waits for the first Engine.Step, after these fields are filled.
		var tb = box.AddComponent<Toolbox> ();
		tb.gamePlayScript = box.AddComponent<GamePlayScript> ();
		tb.userPrefs = box.AddComponent<UserPrefs> ();
		tb.hudListner = box.AddComponent<HUDListner> ();
		var sm = tb.soundManager = box.AddComponent<SoundManager> ();
		sm.source = box.AddComponent<AudioSource> ();
		sm.fidgetSound = box.AddComponent<AudioSource> ();
		sm.fidgetSound.Play ();
		AudioClip Clip (string name) => new AudioClip { name = name };
		sm.targetHit = Clip ("targetHit");
		sm.levelfail = Clip ("levelfail");
		sm.ohmygod = Clip ("ohmygod");
		sm.starCollected = Clip ("starCollected");
		var hud = Make ("HUD", null);
		hud.AddComponent<HUDEventListner> ();
		tb.hudListner.scoreText = Make ("score", hud).AddComponent<Text> ();
		tb.hudListner.scoreText.text = "0";
		var gm = tb.gameManager = box.AddComponent<GameManager> ();
		(gm.levelCompletePanel = Make ("levelComplete", hud)).SetActive (false);
		(gm.levelFailPanel = Make ("levelFailed", hud)).SetActive (false);

		var levels = Make ("levels", null);
		var level = Make ("level1", levels);
		(tb.gamePlayScript.levelsManager = levels.AddComponent<LevelsManager> ()).levels = new[] { level };
		// The ball starts at (0, 1, 0), and the level's objects lie ahead of it along z.
		var ball = Make ("ball", level, 0, "Untagged");
		var bs = ball.AddComponent<ballScript> ();
		bs.child = Make ("spinner", ball);
		bs.arrow = Make ("arrow", ball, 0, null, 0, 1.5f);
		bs.sparkle = Make ("sparkle", ball).AddComponent<ParticleSystem> ().transform;
		Make ("coin", level, 3, "coins").AddComponent<CoinController> ();
		Make ("star", level, 5, "Star").AddComponent<StarAtracter> ();
		Make ("bush", level, 7, "doNothing");
		var obstacle = Make ("obstacle", level, 9, "Obstacles").AddComponent<Rigidbody> ().gameObject;
		var activator = Make ("activator", level, 11, "TheifActivator");
		var goal = Make ("goal", level, 14, "myGoal").AddComponent<Rigidbody> ().gameObject;
		// With the ball's radius of 0.5, the wall is touched once their centres are within 3
		// units.
		Make ("wall", level, 17, "Untagged").GetComponent<Collider> ().radius = 2.5f;
		var stuff = level.AddComponent<LevelStuff> ();
		stuff.obstacles = new[] { obstacle, goal };
		stuff.pointers = new[] { Make ("pointer1", obstacle, 9, null, 0, 2).transform, Make ("pointer2", goal, 14, null, 0, 2).transform };
		var thief = Make ("thief", level, 12, null, -3);
		var walker = Make ("pedestrian", level, 5, "Pedestrian", 3);
		foreach (var o in new[] { thief, walker }) {
			o.AddComponent<Animator> ();
			o.AddComponent<Pedestrian> ();
		}
		Make ("thiefBag", thief, 12, "thiefCaught", -3);
		// Hidden only after its components have had Awake; the activator shows it again.
		thief.SetActive (false);
		activator.AddComponent<thiefActivator> ().thief = thief;
		Make ("hint", null).AddComponent<TimelyDisableRender> ();

		// Two units above and four behind the ball, the offset the camera test expects to be kept.
		bs.permnantCam = Make ("camera", null, -4, null, 0, 3);
		bs.permnantCam.AddComponent<cameraController> ().player = new[] { ball };
		bs.tempCam = Make ("winCam", null, -4, null, 0, 4);
	}

	// The arrow keys, and the HUD's up and down buttons.
	public static void Hold (params string[] controls) {
		// A call without any of the four words therefore releases everything.
		Input.keys.Clear ();
		if (controls.Contains ("right")) Input.keys.Add (KeyCode.RightArrow);
		if (controls.Contains ("left")) Input.keys.Add (KeyCode.LeftArrow);
		var hud = Find ("HUD").GetComponent<HUDEventListner> ();
		// Up and down go through the HUD's buttons, while left and right are sent as keys only;
		// other words are ignored.
		hud.onUpButton (controls.Contains ("up"));
		hud.onDownButton (controls.Contains ("down"));
	}

	static void Main () {
		Build ();
		Transform ball = Find ("ball").transform, cam = Find ("camera").transform, spinner = Find ("spinner").transform;
		var score = Find ("score").GetComponent<Text> ();
		// Each line lists controls and ends with a frame count: "right 50" holds right for 50
		// frames, which is one second.
		for (string line; (line = Console.ReadLine ()) != null;) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			Hold (words);
			// A last word that is not an integer makes int.Parse throw; an empty line runs no
			// frames but still releases every control.
			for (int n = words.Length > 0 ? int.Parse (words [^1]) : 0; n > 0; n--) {
				Engine.Step ();
				// Frames count from Build, not from the line, so a report comes every 25 frames
				// overall: frame 25 prints t=0.50s.
				if (Engine.frame % 25 == 0)
					Console.WriteLine ($"t={Engine.frame * Time.deltaTime:F2}s ball={ball.position} heading={ball.rotation.eulerAngles.y:F1} roll={spinner.localRotation.eulerAngles.z:F1}"
						+ $" camera={cam.position} score={score.text} stars={Singleton<Toolbox>.Instance.gamePlayScript.curLevelStarsCollected}");
			}
		}
	}
}

using UnityEngine;

public class HUDEventListner : MonoBehaviour {

	// Set by the HUD's arrow buttons: true on press, false on release.
	public static bool isRight, isLeft, isUp, isDown;

	public void onRightButton (bool pressed) {
		isRight = pressed;
	}

	public void onLeftButton (bool pressed) {
		isLeft = pressed;
	}

	public void onUpButton (bool pressed) {
		isUp = pressed;
	}

	public void onDownButton (bool pressed) {
		isDown = pressed;
	}
}

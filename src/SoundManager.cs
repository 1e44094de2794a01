using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip targetHit, levelfail, ohmygod, starCollected;
	public AudioSource source;
	// Loops while the ball flies; the scene starts it.
	public AudioSource fidgetSound;

	public void PlaySound (AudioClip clip) {
		source.PlayOneShot (clip);
	}

	public void Stop_FidgetSound () {
		fidgetSound.Stop ();
	}
}

/*
 * A singleton reached through Singleton<Toolbox>.Instance that holds the scene's shared scripts;
 * Build fills its fields.
 */
using UnityEngine;

// Set by the scene.
public class Toolbox : Singleton<Toolbox> {

	public GamePlayScript gamePlayScript;
	public GameManager gameManager;
	public SoundManager soundManager;
	public UserPrefs userPrefs;
	public HUDListner hudListner;
}

/*
 * Awake stores this object as Instance, so the last T woken replaces any earlier one.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T> {

	public static T Instance { get; private set; }

	void Awake () {
		Instance = (T)this;
	}
}

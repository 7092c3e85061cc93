/*
 * Each enable restarts a countdown that, after time seconds, destroys or deactivates the object
 * depending on isDestroy.
 */
using UnityEngine;

public class AutoDisable : MonoBehaviour {

	public float time = 3;
	public bool isDestroy = false;

	void OnEnable() {
		CancelInvoke ();
		Invoke ("disable", time);
	}

	void Update() {
		
	}

	void disable() {
		if (isDestroy) {
			Destroy (gameObject);
		} else {
			gameObject.SetActive (false);
		}
	}
}

/*
 * Starting on enable, replays the Animator's ZoomOut state from its beginning every second.
 */
using UnityEngine;
using System.Collections;

public class ALertText : MonoBehaviour {

	void OnEnable() {
		StartCoroutine (alert ());
	}

	IEnumerator alert() {
		while (true) {
			yield return new WaitForSeconds (1f);
			GetComponent<Animator> ().Play ("ZoomOut", 0, 0 );
		}
	}
}

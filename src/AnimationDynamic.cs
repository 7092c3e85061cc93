/*
 * With state 1, resets to half scale when enabled, then each frame rises 200 units and grows one
 * unit per second.
 */
using UnityEngine;

public class AnimationDynamic : MonoBehaviour {

	public int state = 1;

	void OnEnable() {
		if (state == 1) {
			transform.localScale = Vector3.one * 0.5f;
		}
	}

	void Update() {
		if (state == 1) {
			var pos = transform.position;
			pos.y += 200 * Time.deltaTime;
			transform.position = pos;
			transform.localScale += Vector3.one * Time.deltaTime;
		}
	}
}

/*
 * Gives the particle system a random, fully opaque start color each time the object is enabled.
 */
using UnityEngine;

public class EffectExplosion : MonoBehaviour {
	void OnEnable () {
		this.GetComponent<ParticleSystem> ().startColor = new Color (Random.Range (0f, 1f), Random.Range (0f, 1f), Random.Range (0f, 1f), 1f);
	}

	void Update(){

	}
}

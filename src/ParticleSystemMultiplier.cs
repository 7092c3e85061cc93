/*
 * Scales this object's and its children's particle systems once at start, then restarts them.
 */
using UnityEngine;

public class ParticleSystemMultiplier : MonoBehaviour
{
	public float multiplier = 1;

	void Start ()
	{
		ParticleSystem[] systems = this.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem system in systems) {
			system.startSize *= multiplier;
			system.startSpeed *= multiplier;
			// Lifetime scales by the midpoint of the multiplier and 1, so a multiplier of 3 gives
			// 2.
			system.startLifetime *= Mathf.Lerp (multiplier, 1, 0.5f);
			system.Clear ();
			system.Play ();
		}
	}
}

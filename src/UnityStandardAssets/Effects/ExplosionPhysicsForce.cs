/*
 * One frame after spawning, pushes every rigidbody within 10 × multiplier units with an impulse
 * explosion. It reads the multiplier from a ParticleSystemMultiplier on the same object.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
	public class ExplosionPhysicsForce : MonoBehaviour
	{
		public float explosionForce = 4f;

		private IEnumerator Start()
		{
			// wait one frame because some explosions instantiate debris which should then
			// be pushed by physics force
			yield return null;

			float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
			float r = 10 * multiplier;
			var cols = Physics.OverlapSphere(transform.position, r);
			var rigidbodies = new List<Rigidbody>();
			foreach (var col in cols)
			{
				// A body with several colliders is added only once, so it receives the force only
				// once.
				if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
				{
					rigidbodies.Add(col.attachedRigidbody);
				}
			}
			foreach (var rb in rigidbodies)
			{
				rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1 * multiplier, ForceMode.Impulse);
			}
		}
	}
}

// Stand-in for Unity's UnityEngine: a plain physics and camera model, not an engine. Every collider is
// a sphere; trigger messages go to both objects once per frame; the main camera looks straight down.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody> (); } }

		internal virtual float worldRadius { get { return 0; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return radius * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z)));
			}
		}
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		/// <summary>Pushes away from position, weaker with distance, none beyond radius.</summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			float distance = Vector3.Distance (transform.position, explosionPosition);
			// With an explosionRadius of 0, any distance above 0 gets no push here. Unity applies
			// the full force at any distance when the radius is 0.
			if (distance > explosionRadius)
				return;
			// The mode argument is ignored: the push always changes velocity at once, scaled by
			// 1/mass, whereas Unity's ForceMode.Force spreads it over the physics step.
			Vector3 way = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			velocity = velocity + way * (explosionForce * (1 - distance / explosionRadius) / mass);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		static List<Collider> colliders ()
		{
			return Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<Collider> ()).ToList ();
		}

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction)
		{
			Vector3 d = direction.normalized;
			return colliders ().Where (c => {
				Vector3 oc = c.transform.position - origin;
				float t = Vector3.Dot (oc, d), r = c.worldRadius;
				// Also hits colliders whose sphere holds the origin, and layers are not checked.
				// Unity skips colliders the ray starts inside and, by default, the Ignore Raycast
				// layer.
				return (t >= 0 || oc.magnitude <= r) && oc.magnitude * oc.magnitude - t * t <= r * r;
			}).Select (c => new RaycastHit { collider = c }).ToArray ();
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return colliders ().Where (c => Vector3.Distance (c.transform.position, position) <= radius + c.worldRadius).ToArray ();
		}

		/// <summary>OnTriggerEnter, Stay and Exit for each pair that touches with at least one trigger.</summary>
		internal static void step ()
		{
			List<Collider> all = colliders ();
			var now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					// Pairs need no Rigidbody here. In Unity, trigger messages are only sent when
					// at least one of the two colliders has a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Vector3.Distance (a.transform.position, b.transform.position) <= a.worldRadius + b.worldRadius)
						now.Add (Tuple.Create (a, b));
				}
			}
			foreach (var pair in now)
				message (pair, touching.Contains (pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where (p => !now.Contains (p)).ToList ()) {
				if (pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
					message (pair, "OnTriggerExit");
			}
			touching = now;
		}

		static void message (Tuple<Collider, Collider> pair, string name)
		{
			foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Engine.send (b, name, pair.Item2);
			foreach (MonoBehaviour b in pair.Item2.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Engine.send (b, name, pair.Item1);
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers = new Dictionary<string, int> ();
		public int value;

		public static implicit operator LayerMask (int value)
		{
			return new LayerMask { value = value };
		}

		/// <summary>User layers from 8 up, one for each new name.</summary>
		public static int NameToLayer (string layerName)
		{
			int layer;
			// An unknown name gets the next free layer from 8 up. Unity's NameToLayer returns -1
			// for a name that is not defined.
			if (!layers.TryGetValue (layerName, out layer))
				layers [layerName] = layer = 8 + layers.Count;
			return layer;
		}
	}

	public class Camera : Component
	{
		/// <summary>World units for one screen pixel.</summary>
		const float unitsPerPixel = 0.1f;
		public float farClipPlane = 1000;

		public static Camera main {
			get { return Engine.objects.Where (go => go.tag == "MainCamera" && go.activeInHierarchy).Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 c = transform.position;
			return new Ray (new Vector3 (c.x + (position.x - Screen.width / 2) * unitsPerPixel, c.y, c.z + (position.y - Screen.height / 2) * unitsPerPixel), new Vector3 (0, -1, 0));
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3 ((position.x - c.x) / unitsPerPixel + Screen.width / 2, (position.z - c.z) / unitsPerPixel + Screen.height / 2, c.y - position.y);
		}
	}
}

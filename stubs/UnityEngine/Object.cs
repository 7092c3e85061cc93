// Stand-in for Unity's UnityEngine (not the engine): objects, components and the transform hierarchy,
// with the scene behaviour that the level's scripts rely on (see Engine.cs).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool gone (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed || o is Component && ((Component)o).gameObject.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return gone (a) ? gone (b) : !gone (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return !gone (o);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object o)
		{
			Engine.destroyQueue.Add (o);
		}

		/// <summary>Keeps a root object through scene loads.</summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).keep = true;
		}

		/// <summary>Copies a whole hierarchy into the scene; references inside it point into the copy.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			// Only a GameObject can be cloned here, since a Component original fails this cast.
			// Unity also accepts a Component, cloning its GameObject and returning the copied
			// component.
			GameObject copy = ((GameObject)original).copy (map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Value is Component)
					((Component)pair.Value).remap (map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.sync (copy);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool inScene = true, keep;
		bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.attach (this);
			Engine.objects.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			// Logs each show or hide of an object in the scene that has a RectTransform. Unity's
			// SetActive writes nothing to the log.
			if (inScene && GetComponent<RectTransform> () != null)
				Debug.Log (name + (value ? " shown" : " hidden"));
			Engine.sync (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.attach (this);
			Engine.sync (this);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			// Compares whole names only, so a path such as "Parent/Child" matches nothing here.
			// Unity's Find walks the hierarchy for a name containing '/'.
			return Engine.objects.FirstOrDefault (x => x.inScene && x.name == name && x.activeInHierarchy);
		}

		internal GameObject copy (Dictionary<Object, Object> map)
		{
			var go = new GameObject (name);
			go.layer = layer;
			go.tag = tag;
			go.active = active;
			map [this] = go;
			foreach (Component c in components) {
				Component twin = c == transform ? go.transform : c.copy ();
				if (twin != go.transform)
					twin.attach (go);
				map [c] = twin;
			}
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Transform child in transform) {
				GameObject twin = child.gameObject.copy (map);
				twin.transform.setParent (go.transform);
			}
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal void attach (GameObject go)
		{
			gameObject = go;
			go.components.Add (this);
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			var found = new List<T> ();
			collect (transform, found, includeInactive);
			return found.ToArray ();
		}

		static void collect<T> (Transform t, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			found.AddRange (t.gameObject.components.OfType<T> ());
			foreach (Transform child in t)
				collect (child, found, includeInactive);
		}

		internal virtual Component copy ()
		{
			// Every field is copied as it stands, so lists and arrays stay shared with the
			// original and remap does not reach references inside them. Unity gives the clone its
			// own copies of serialized collections.
			return (Component)MemberwiseClone ();
		}

		/// <summary>Points the copy's references to objects of the copied hierarchy at their copies.</summary>
		internal void remap (Dictionary<Object, Object> map)
		{
			for (var type = GetType (); type != typeof(Component); type = type.BaseType) {
				foreach (var field in type.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					Object twin;
					var value = field.GetValue (this) as Object;
					if (value != null && map.TryGetValue (value, out twin))
						field.SetValue (this, twin);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, enabledSent, started;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				Engine.sync (gameObject);
			}
		}

		internal override Component copy ()
		{
			var c = (Behaviour)base.copy ();
			c.awoken = c.enabledSent = c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			// Runs the routine's first step even when the object is inactive. Unity refuses to
			// start a coroutine on an inactive GameObject and logs an error.
			if (c.step ())
				Engine.coroutines.Add (c);
			return c;
		}

		/// <summary>Calls the named method after time seconds of game time, whether or not the object stays active.</summary>
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Call { owner = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (x => x.owner == this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 v = Quaternion.Inverse (parent.rotation) * (value - parent.position), s = parent.lossyScale;
					localPosition = new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z);
				}
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		/// <summary>Setting it keeps the world position and rotation, as Unity does.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				setParent (value);
				position = p;
				rotation = r;
				Engine.sync (gameObject);
			}
		}

		internal void setParent (Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToList ().GetEnumerator ();
		}
	}

	public sealed class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}

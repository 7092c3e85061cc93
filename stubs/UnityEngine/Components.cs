// Stand-in for Unity's UnityEngine, UnityEngine.UI and UnityEngine.EventSystems: the parts of
// rendering, sound and UI that the level's scripts touch. Nothing is drawn or heard: the console
// stands for the screen and the speaker.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startSize = 1, startSpeed = 1, startLifetime = 1;

		public void Clear ()
		{
		}

		public void Play ()
		{
		}
	}

	public class Animator : Behaviour
	{
		public string state;

		public void Play (string stateName, int layer, float normalizedTime)
		{
			state = stateName;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		void OnEnable ()
		{
			if (playOnAwake)
				Play ();
		}

		void OnDisable ()
		{
			Stop ();
		}

		public void Play ()
		{
			if (!isPlaying)
				Debug.Log ("sound: " + clip.name);
			isPlaying = true;
		}

		public void Stop ()
		{
			if (isPlaying)
				Debug.Log ("sound stopped: " + clip.name);
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			Debug.Log ("sound: " + clip.name);
		}
	}

	public class LineRenderer : Component
	{
		public bool enabled;
		public Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position)
		{
			positions [index] = position;
		}
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Sprite : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string value = "";

		/// <summary>A change is shown as a line on the console.</summary>
		public string text {
			get { return value; }
			set {
				if (this.value != value && gameObject.inScene)
					Debug.Log (name + ": " + value.Replace ("\n", " | "));
				this.value = value;
			}
		}
	}

	/// <summary>A change of colour or sprite is shown as a line on the console; the scene's own values are not.</summary>
	public class Image : Behaviour
	{
		Sprite shownSprite;
		Color shownColor = Color.white;

		public Sprite sprite {
			get { return shownSprite; }
			set {
				if (!ReferenceEquals (shownSprite, value))
					show (value == null ? "none" : value.name);
				shownSprite = value;
			}
		}

		public Color color {
			get { return shownColor; }
			set {
				if (!shownColor.Equals (value))
					show (value.Equals (Color.white) ? "white" : value.Equals (Color.black) ? "black" : value.Equals (Color.yellow) ? "yellow" : string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", value.r, value.g, value.b, value.a));
				shownColor = value;
			}
		}

		void show (string value)
		{
			if (gameObject.inScene && !Engine.building)
				Debug.Log (name + ": " + value);
		}
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			List<Action> calls = new List<Action> ();

			public void AddListener (Action call)
			{
				calls.Add (call);
			}

			public void Invoke ()
			{
				foreach (Action call in calls)
					call ();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public GameObject selectedObject;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}

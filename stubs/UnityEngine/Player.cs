// Stand-in for the Unity player on a phone: reads the player's commands, turns them into touches, keys
// and frames, and keeps PlayerPrefs in a text file between runs.
using System;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Loads the prefs and the scene, runs each command until quit or the end of input, then saves the prefs.</summary>
		public static void Run (string scene, TextReader input, string prefsPath)
		{
			PlayerPrefs.Load (prefsPath);
			Engine.LoadLevel (scene);
			string line;
			do {
				// No command acts before a loaded scene's first frame.
				if (Engine.loaded)
					Engine.Frame ();
			} while ((line = input.ReadLine ()) != null && Do (line));
			PlayerPrefs.Save (prefsPath);
		}

		/// <summary>Carries out one command; false for quit.</summary>
		public static bool Do (string line)
		{
			string[] word = line.Trim ().Split (new[] { ' ' }, 2);
			string arg = word.Length > 1 ? word [1].Trim () : "";
			float x, y;
			GameObject go;
			switch (word [0]) {
			case "tap":
				string[] xy = arg.Split (' ');
				if (xy.Length == 2 && float.TryParse (xy [0], out x) && float.TryParse (xy [1], out y)) {
					Tap (new Vector3 (x, y, 0));
				} else if ((go = find (arg)) != null) {
					Tap (Camera.main.WorldToScreenPoint (go.transform.position));
				}
				break;
			case "press":
				if ((go = find (arg)) != null)
					Press (go);
				break;
			case "key":
				KeyCode key;
				if (Enum.TryParse (arg, out key)) {
					Input.keyDown = key;
					Engine.Frame ();
				} else {
					Debug.Log ("no such key: " + arg);
				}
				break;
			case "wait":
				float seconds;
				if (float.TryParse (arg, out seconds))
					Wait (seconds);
				break;
			case "look":
				if ((go = find (arg)) != null)
					look (go.transform, "");
				break;
			case "quit":
				return false;
			case "":
				break;
			default:
				Debug.Log ("commands: tap NAME | tap X Y | press NAME | key Escape | wait S | look NAME | quit");
				break;
			}
			return true;
		}

		static GameObject find (string name)
		{
			GameObject go = GameObject.Find (name);
			if (go == null)
				Debug.Log ("nothing named " + name + " is shown");
			return go;
		}

		/// <summary>Touches the screen at a point for one frame.</summary>
		public static void Tap (Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.mouseDown = true;
			Engine.Frame ();
		}

		/// <summary>
		/// Touches a UI object as a finger does: pointer down, a frame in which the screen is touched at
		/// the object, pointer up and its button's onClick, then a frame. Only a Button is selected.
		/// </summary>
		public static void Press (GameObject go)
		{
			Button button = go.GetComponent<Button> ();
			var data = new PointerEventData { selectedObject = button != null ? go : null };
			foreach (var h in go.components.OfType<IPointerDownHandler> ().ToList ())
				h.OnPointerDown (data);
			Tap (go.transform.position);
			foreach (var h in go.components.OfType<IPointerUpHandler> ().ToList ())
				h.OnPointerUp (data);
			if (button != null)
				button.onClick.Invoke ();
			Engine.Frame ();
		}

		/// <summary>Runs the frames of the given real seconds; game time follows Time.timeScale.</summary>
		public static void Wait (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Engine.frameTime); i > 0; i--)
				Engine.Frame ();
		}

		static void look (Transform t, string indent)
		{
			Debug.Log (indent + t.name + (t.gameObject.activeSelf ? "" : " (hidden)") + " " + t.position);
			foreach (Transform child in t)
				look (child, indent + "  ");
		}
	}
}

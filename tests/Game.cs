using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Scene Main as the example registers it, driven with the player's commands.</summary>
static class Game
{
	public static StringWriter Log;
	static readonly float[][] damages = Global.sTowerDamages.ToArray ();
	static readonly float[] heath = Global.sEnemyHeath.ToArray ();
	static readonly int[] price = Global.sEnemyPrice.ToArray ();
	static readonly float[] speed = Global.sEnemySpeed.ToArray ();

	static Game ()
	{
		MainScene.Register ();
	}

	/// <summary>Starts the level with these PlayerPrefs; the statics that waves raise are put back first.</summary>
	public static void Start (string save = null, params (string key, int value)[] prefs)
	{
		global::Global.sTowerDamages = damages.ToArray ();
		global::Global.sEnemyHeath = heath.ToArray ();
		global::Global.sEnemyPrice = price.ToArray ();
		global::Global.sEnemySpeed = speed.ToArray ();
		global::Global.sBonusDefault = 5;
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("Guild", 7);
		foreach (var p in prefs)
			PlayerPrefs.SetInt (p.key, p.value);
		if (save != null)
			PlayerPrefs.SetString ("KEY_SAVE1", save);
		Engine.Out = Log = new StringWriter ();
		Engine.LoadLevel ("Main");
		Engine.Frame ();
	}

	public static void Do (params string[] commands)
	{
		foreach (string c in commands)
			Player.Do (c);
	}

	public static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	/// <summary>The text of a UI object, shown or hidden.</summary>
	public static string Text (string name)
	{
		return Ui (name).GetComponent<Text> ().text;
	}

	public static GameObject Ui (string name)
	{
		return Ui (Find ("Canvas").transform, name).gameObject;
	}

	static Transform Ui (Transform t, string name)
	{
		if (t.name == name)
			return t;
		foreach (Transform child in t) {
			Transform found = Ui (child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static InitCanvas Canvas { get { return Find ("Script").GetComponent<InitCanvas> (); } }

	public static Enemy[] Enemies {
		get { return ValriroUtil.Listchild (Find ("Enemies")).Select (x => x.GetComponent<Enemy> ()).ToArray (); }
	}

	public static Transform Base (int i)
	{
		return Find ("Base" + i).transform;
	}

	/// <summary>A saved level: wave, health and coins, one tower, one enemy of level 1.</summary>
	public static string Save (int wave, int heath, int coins, string tower = "", string enemy = "")
	{
		return wave + "_" + heath + "_" + coins + "@" + tower + "@" + enemy + "@0_50_0_0";
	}
}

// The start: registers scene Main and runs the stand-in player on the console. PlayerPrefs are kept
// in the file named by the first argument, playerprefs.txt in the current folder by default.
using System;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		MainScene.Register ();
		Player.Run ("Main", Console.In, args.Length > 0 ? args [0] : "playerprefs.txt");
	}
}

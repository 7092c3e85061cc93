/*
 * Holds game-wide static state and tuning tables read by other scripts: tower prices and per-level
 * damages, enemy speed, health and value, and PlayerPrefs key names. Static fields keep their
 * values across scene loads, while Awake resets isPressed and isWin and registers the instance.
 * getTowerState converts between two numberings of the ten tower kinds.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
	public static Vector2 camSize;
	public static Vector3 playerPos = new Vector3 (151f, 2f, 155.2f);

	public static Global instance = null;

	/// <summary>
	/// Only bit 0 is set, so the mask matches layer 0 alone.
	/// </summary>
	public static LayerMask hitMask = 1 << 0;

	internal static bool isPressed;
	internal static bool isWin;
	internal static int map;

	public static int sCurWave;
	public static bool sIsWin;
	public static bool sIsLastEnemy;
	public static int sMap;
	public static int sPrice;
	public static int sHeath;

	#region method
	void Awake ()
	{
		isPressed = false;
		instance = this;
		isWin = false;
	}

	internal static bool zoom{ get; set; }

	#endregion
	#region PlayerPref key
	internal static string KEY_COIN = "COIN";
	internal static string KEY_LEVEL = "KEY_LEVEL";
	internal static string KEY_EQUIT1 = "KEY_EQUIT1";
	internal static string KEY_EQUIT2 = "KEY_EQUIT2";
	internal static string KEY_QUALITY = "KEY_QUALITY";
	internal static int PRICE_SAVEME = 1000;
	internal static int PRICE_WIN = 100;

	internal static string[] SKU = new string[]{
		"com.valriro.death.the.hunter.1",
		"com.valriro.death.the.hunter.5",
		"com.valriro.death.the.hunter.20",
		"com.valriro.death.the.hunter.50"
	};

	public static int sBonusDefault = 5;
	public static int sQuality;
	public static string KEY_DIAMOND = "KEY_DIAMOND";
	public static string KEY_MAP = "KEY_MAP";
	public static string KEY_SAVE = "KEY_SAVE";
	public static string KEY_WAVE = "KEY_WAVE";

	#endregion
	internal static float rateScreen;

	public static float[] sFrezeTime = {
		0.7f,
		0.65f,
		0.6f,
		0.6f,
		0.5f,
		0.4f
	};

	public static float[] sAcidDamage = {
		1, 2, 3, 4, 5, 6
	};

	/// <summary>
	/// The three enemy tables are parallel, with eight entries indexed by enemy type. Index 0 moves
	/// at 2.25, has 40 health and is worth 2.
	/// </summary>
	public static float[] sEnemySpeed = { 
		2.25f, 3.5f, 2.25f, 3f, 4.5f, 2.25f, 4.5f, 2.5f
	};

	public static float[] sEnemyHeath = {
		40, 80, 500, 2000, 2000, 10000, 20000, 150000
	};

	public static int[] sEnemyPrice = {
		2, 2, 12, 30, 30, 80, 200, 1000
	};

	/// <summary>
	/// The outer index is tower kind and the inner index is level. Rows have six or three entries,
	/// the same lengths as the matching rows of sTowerDamagesMax and sTowerPrice.
	/// </summary>
	public static float[][] sTowerDamages = {
		//air
		new float[] {
			4,
			4,
			5,
			5,
			6,
			7
		},
		//flasma
		new float[] {
			50f,
			100f,
			200f
		},
		//thunder
		new float[] {
			4,
			8,
			32f,
		},
		//fire
		new float[] {
			8,
			10,
			12,
			15,
			20,
			25
		},
		//ice
		new float[] {
			8,
			10,
			12,
			15,
			18,
			20
		},
		//wind
		new float[] {
			6,
			10,
			20,
		},
		//amp
		new float[] {
			1000f,
			2000f,
			5000f,
		},
		//bomb
		new float[] {
			4,
			8,
			12,
		},
		//LIGHT
		new float[] {
			0,
			0,
			0,
			0,
			0,
			0,
		},
		//gun
		new float[] {
			30f,
			60f,
			120f,
		},
	};

	public static float[][] sTowerDamagesMax = {
		//air
		new float[] {
			1000f,
			1000f,
			1200f,
			1200f,
			1500f,
			2000f
		},
		//flasma
		new float[] {
			250000f,
			500000,
			1000000,
		},
		//thunder
		new float[] {
			800,
			1600,
			6400f,
		},
		//fire
		new float[] {
			8000f,
			10000,
			12000,
			30000,
			40000,
			50000,
		},
		//ice
		new float[] {
			1600f,
			2000,
			2400,
			5000,
			70000,
			10000,
		},
		//wind
		new float[] {
			6,
			10,
			20,
		},
		//amp
		new float[] {
			3000000,
			6000000,
			15000000,
		},
		//bomb
		new float[] {
			1600f,
			3200,
			4800,
		},
		//LIGTH
		new float[] {
			0,
			0,
			0,
			0,
			0,
			0,
		},
		//gun
		new float[] {
			15000f,
			30000f,
			60000f,
		},
	};

	/// <summary>
	/// Rows are read by tower state − 1 and columns by level, so a row's length sets that tower's
	/// maximum level.
	/// </summary>
	public static int[][] sTowerPrice = { 
		new int[]{10, 20, 40, 60, 80, 80}, //AIR
		new int[]{160, 200, 500}, //FLASMA
		new int[]{150, 150, 500}, //THUNDER
		new int[]{10, 20, 40, 40, 40, 40}, //FIRE
		new int[]{30, 45, 45, 60, 60, 60}, //ICE
		new int[]{80, 120, 150}, //WIND
		new int[]{600, 800, 2400}, //AMP
		new int[]{200, 200, 200}, //BOMB
		new int[]{5, 10, 20, 100, 100, 200}, //LIGHT
		new int[]{100, 120, 240}//GUN
	};


	/// <summary>
	/// With isPos true, maps 1 to 10 through a fixed permutation and returns 1 for anything else.
	/// With isPos false, it inverts that mapping into a 0-based index and returns 0 for unknown
	/// values. The two compose to the input minus one: 3 gives 9, and 9 gives back 2.
	/// </summary>
	public static int getTowerState (int state, bool isPos)
	{
		if (isPos) {
			switch (state)
			{
			case 1:
				return 1;

			case 2:
				return 4;

			case 3:
				return 9;

			case 4:
				return 6;

			case 5:
				return 5;

			case 6:
				return 3;

			case 7:
				return 10;

			case 8:
				return 2;

			case 9:
				return 8;

			case 10:
				return 7;
			}

			return 1;
		} else {
			switch (state)
			{
			case 1:
				return 0;

			case 4:
				return 1;

			case 9:
				return 2;

			case 6:
				return 3;

			case 5:
				return 4;

			case 3:
				return 5;

			case 10:
				return 6;

			case 2:
				return 7;

			case 8:
				return 8;

			case 7:
				return 9;
			}

			return 0;
		}
	}
}

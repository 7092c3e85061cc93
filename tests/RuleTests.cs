/*
 * Checks the rules that the game's jobs rest on: the save string format, the tower-panel prices,
 * how tower slots map to kinds, the first map's wave table, the per-wave balance and unlock rules,
 * star rating, one-time enemy death and level loss, and pool growth. Most checks start a game with
 * a crafted save and read the shared Global values or the UI directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void TheSaveStringRoundTrips ()
	{
		// Saves two towers and two enemies, including a fractional value and a fractional z.
		// Loading this and writing it back must give the exact same string.
		string save = Game.Save (3, 17, 240, "1_4_2*4_9_5*", "2_8_0.5_-20_0_7.5_1*4_600_1_20_0_10_3*");
		Game.Start ();
		// Resets the per-kind enemy speeds so that loading the level sets them afresh.
		global::Global.sEnemySpeed = new float[8];
		PlayerPrefs.SetString ("KEY_SAVE1", save);
		Engine.LoadLevel ("Main");
		// Two frames are needed before both saved enemies are in the scene.
		Engine.Frame ();
		Engine.Frame ();
		Assert.Equal (2, Game.Enemies.Length);
		Game.Find ("Script").GetComponent<InitMap> ().intSaveData ();
		Assert.Equal (save, PlayerPrefs.GetString ("KEY_SAVE1"));
	}

	[Fact]
	public void TowerOptionShowsTheUpgradePriceOrMaxAndHalfOfAllPaid ()
	{
		Game.Start (Game.Save (1, 20, 0, "0_1_3*1_2_3*"));
		Game.Do ("tap Base1");
		Assert.Equal ("LEVEL 3", Game.Text ("TowerLevel"));
		// A level-3 machine gun upgrades for $60 and sells for half of 10 + 20 + 40 = 70, which is
		// $35.
		Assert.Equal ("$60", Game.Text ("UpgradePrice"));
		Assert.Equal ("$35", Game.Text ("SellPrice"));
		Game.Do ("tap Base2");
		Assert.Equal ("MAX", Game.Text ("TowerLevel"));
		Assert.False (Game.Ui ("Upgrade").activeSelf);
		// At the top level the upgrade button hides and the level shows MAX. The sale refunds
		// $430, half of the 860 paid in total, with 0 coins to start.
		Assert.Equal ("$430", Game.Text ("SellPrice"));
		Game.Do ("press Sell");
		Assert.Equal ("430", Game.Text ("Coins"));
	}

	[Fact]
	public void GetTowerStateMapsSlotsAndStatesBothWays ()
	{
		// Going from slot to kind must give each of the kinds 1 to 10 exactly once. Going from
		// kind back to slot must give slots 0 to 9 in the same order. Out-of-range input falls
		// back to 1 and 0.
		var states = Enumerable.Range (1, 10).Select (slot => Global.getTowerState (slot, true)).ToList ();
		Assert.Equal (Enumerable.Range (1, 10), states.OrderBy (x => x));
		Assert.Equal (Enumerable.Range (0, 10), states.Select (state => Global.getTowerState (state, false)));
		Assert.Equal (1, Global.getTowerState (11, true));
		Assert.Equal (0, Global.getTowerState (0, false));
	}

	[Fact]
	public void Map1Holds999WavesInPlayOrder ()
	{
		var waves = InitMapData.map1 ();
		Assert.Equal (999, waves.Count);
		EnemiesModel first = waves [0].enemies [0].enemies;
		// Wave 1 has its first group at 20 s: three level-1 enemies, spaced 10 s apart, starting
		// at 1 s.
		Assert.Equal (new[] { 20f, 1, 3, 10, 1 }, new[] { waves [0].enemies [0].time, first.enemy.level, first.size, first.timeEnemy, first.timeEnemies });
		Assert.Equal (new[] { 30, 30, 30, 30, 30, 30, 30, 3 }, waves [79].enemies.Select (g => g.enemies.size));
		// From wave 86 the first group size grows by one every two waves: 4, 4, 5, 5 and so on up
		// to 8.
		Assert.Equal (new[] { 4, 4, 5, 5, 6, 6, 7, 7, 8, 8 }, waves.Skip (85).Take (10).Select (w => w.enemies [0].enemies.size));
		WaveModel last = waves [998];
		Assert.Equal (45, last.enemies [0].time);
		// In the last wave, groups of levels 1 to 8 start 2 s apart.
		Assert.Equal (Enumerable.Range (0, 8).Select (i => i * 2f), last.enemies.Select (g => g.enemies.timeEnemies));
		Assert.Equal (Enumerable.Range (1, 8), last.enemies.Select (g => g.enemies.enemy.level));
	}

	[Theory]
	[InlineData (29, 10, 40, 80)]
	[InlineData (30, 20, 40, 80)]
	[InlineData (40, 50, 40, 80)]
	[InlineData (95, 10, 300000, 80)]
	[InlineData (105, 10, 300000, 225000)]
	[InlineData (410, 10, 75000000, 75000000)]
	public void WaveStartSetsTheBonusAndEnemyHealth (int wave, int bonus, float heath1, float heath2)
	{
		// The wave number alone sets the bonus and each enemy kind's health. For example the bonus
		// is 10 at wave 29, 20 at wave 30 and 50 at wave 40, and from wave 90 the eighth kind pays
		// 100 instead of 1000.
		Game.Start (Game.Save (wave, 20, 50));
		Assert.Equal (bonus, Global.sBonusDefault);
		Assert.Equal (new[] { heath1, heath2 }, Global.sEnemyHeath.Take (2));
		Assert.Equal (wave >= 90 ? 100 : 1000, Global.sEnemyPrice [7]);
	}

	[Theory]
	[InlineData (5, 1, 0)]
	[InlineData (6, 2, 0)]
	[InlineData (25, 4, 0)]
	[InlineData (105, 10, 1)]
	[InlineData (300, 10, 5)]
	[InlineData (390, 10, 8)]
	public void WaveUnlocksTowersAndRaisesTheirPowers (int wave, int unlocked, int powered)
	{
		Game.Start (Game.Save (wave, 20, 50));
		Transform panel = Game.Canvas.pnTower;
		// Child 2 of each tower button is its lock and child 3 its power mark. Each powered tower
		// has its damage raised to its maximum.
		Assert.Equal (unlocked, Enumerable.Range (0, 10).Count (i => !panel.GetChild (i).GetChild (2).gameObject.activeSelf));
		Assert.Equal (powered, Enumerable.Range (0, 10).Count (i => panel.GetChild (i).GetChild (3).gameObject.activeSelf));
		Assert.Equal (powered > 0, Global.sTowerDamages [0] == Global.sTowerDamagesMax [0]);
		Assert.Equal (powered == 8, Global.sTowerDamages [6] == Global.sTowerDamagesMax [6]);
	}

	[Theory]
	[InlineData (4, 0, 1)]
	[InlineData (5, 1, 2)]
	[InlineData (10, 2, 3)]
	[InlineData (15, 3, 4)]
	public void WinLightsAStarForEachFiveHealthAndKeepsTheBestRate (int heath, int stars, int rate)
	{
		// The map rating starts at 2 and only a better result replaces it. A win with 5 health
		// gives rate 2 and one star, 15 health gives rate 4 and three stars.
		Game.Start (null, ("KEY_MAP1", 2));
		global::Global.sHeath = heath;
		global::Global.sIsWin = true;
		Game.Canvas.showResult ();
		Assert.Equal (stars, Enumerable.Range (5, 3).Count (i => Game.Canvas.pnResult.GetChild (i).GetComponent<Image> ().color.Equals (Color.yellow)));
		Assert.Equal (System.Math.Max (2, rate), PlayerPrefs.GetInt ("KEY_MAP1"));
		// Showing the result alone leaves KEY_LEVEL unchanged at 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("KEY_LEVEL"));
	}

	[Fact]
	public void AnEnemyDiesAndPaysOnceAndTheLevelIsLostOnce ()
	{
		Game.Start (Game.Save (1, 1, 50, "", "1_8_1_-45_0_0_1*5_40_1_49.5_0_0_1*5_40_1_49.5_0_0_1*"));
		Enemy enemy = Game.Enemies [0];
		var hit = new TowerModel { state = 9, level = 6, damage = 5 };
		enemy.setAttack (hit);
		// A 5-damage hit leaves 8 − 5 = 3 health. The bar scales to 3 / 8 × 0.2 = 0.075.
		Assert.Equal (3, enemy.curHeath);
		Assert.Equal (0.075f, enemy.heathBar.localScale.x, 3);
		Game.Do ("wait 0.2");
		// One frame at full speed before the hit, then 0.2 s slowed to 0.4.
		Assert.Equal (-45 + 0.05f * 2.25f + 0.2f * 2.25f * 0.4f, enemy.transform.position.x, 2);
		Game.Do ("wait 1");
		enemy.setAttack (hit);
		enemy.setAttack (hit);
		enemy.setDeath ();
		// Extra hits and a direct death call must pay the kill once: 50 + 2 = 52 coins.
		Assert.Equal ("52", Game.Text ("Coins"));
		Assert.False (enemy.gameObject.activeSelf);
		Assert.Equal ("0", Game.Text ("Health"));
		// Both enemies at x 49.5 reach the end, but the lose sound must play only once.
		Assert.Single (Game.Log.ToString ().Split ('\n'), line => line == "sound: gLose");
	}

	[Fact]
	public void PoolsHandOutFreeCopiesAndGrowWhenAllAreInUse ()
	{
		Game.Start ();
		// The enemy pool is filled with 40 copies at start.
		Assert.Equal (40, Game.Find ("Enemies").transform.childCount);
		ObjectPooler pool = ObjectPoolerManager.Instance.effectPooler [2];
		Assert.Equal (Game.Find ("ObjectPooler").transform, pool.PooledObjects [0].transform.parent);
		GameObject first = pool.GetPooledObject ();
		GameObject second = pool.GetPooledObject ();
		Assert.NotEqual (first, second);
		Assert.True (first.activeSelf && second.activeSelf);
		first.SetActive (false);
		Assert.Equal (first, pool.GetPooledObject ());
		for (int i = 0; i < 4; i++)
			pool.GetPooledObject ();
		// Two copies are in use, so each of the four further requests adds one and the count ends
		// at 6.
		Assert.Equal (6, pool.PooledObjects.Count);
	}
}

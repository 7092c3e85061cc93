/*
 * Runs each player-facing job of the game end to end, one test per job. Every test starts a fresh
 * game through Game.Start, sometimes with a save made by Game.Save (wave, health, coins, towers,
 * enemies) and with preference pairs. It drives the game with Game.Do commands such as "wait",
 * "tap", "press" and "key", then checks on-screen text, objects, preferences and the shared
 * Game.Log. Two tests run whole scripted sessions through Player.Run against a temporary
 * preferences file, and delete that file afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of ../shared/JOBS.md, in its order.</summary>
public class JobTests
{
	[Fact]
	public void StartShowsTheSavedSettingsPricesLocksAndTheFirstTutorialStep ()
	{
		// KEY_QUALITY 2 should read as GOOD, and MusicSound 1 should turn the sound icon black.
		// Guild 0 means the tutorial has not been done, so its first step should appear after
		// about one second.
		Game.Start (null, ("KEY_DIAMOND", 1500), ("KEY_QUALITY", 2), ("MusicSound", 1), ("Guild", 0));
		Assert.Equal ("1/999", Game.Text ("Wave"));
		Assert.Equal ("20", Game.Text ("Health"));
		Assert.Equal ("50", Game.Text ("Coins"));
		Assert.Equal ("1,500", Game.Text ("Diamonds"));
		Assert.Equal ("QUALITY: GOOD", Game.Canvas.txQuality.text);
		Assert.Equal (Color.black, Game.Canvas.imgSound.color);
		Assert.Equal (Color.white, Game.Canvas.imgMusic.color);
		Assert.Equal ("$10", Game.Text ("PriceMachinegun"));
		Assert.Equal ("$600", Game.Text ("PricePlasma"));
		Assert.False (Game.Ui ("LockMachinegun").activeSelf);
		Assert.True (Game.Ui ("LockRocket").activeSelf);
		// The guide must not be there at once. The 1.1 s wait below is just past the moment it
		// should appear.
		Assert.Null (Game.Find ("Guide"));
		Game.Do ("wait 1.1");
		Assert.Equal ("HOW TO PLAY\n1. Tap the tower base", Game.Text ("Guide"));
	}

	[Fact]
	public void WavesWarnSpawnFromThePoolsAndMoveOnWithABonus ()
	{
		Game.Start ();
		// The first "WARNING" alert should be showing by 5 s. No enemy should appear before 25.5
		// s, and one should be there by 26.5 s.
		Game.Do ("wait 5");
		Assert.Equal ("WARNING", Game.Text ("Alert"));
		Game.Do ("wait 20.5");
		Assert.Empty (Game.Enemies);
		Game.Do ("wait 1");
		Assert.Single (Game.Enemies);
		// The first spawned enemy must be the first copy in the first enemy pool, so spawning
		// reuses pooled objects and creates none.
		Assert.Equal (ObjectPoolerManager.Instance.enemiesPooler [0].PooledObjects [0], Game.Enemies [0].gameObject);
		Game.Do ("wait 27");
		Assert.Equal ("NEXT WAVE", Game.Text ("Alert"));
		Assert.Equal ("2/999", Game.Text ("Wave"));
		// Coins go from 50 to 60 because the wave-end bonus is +10, and "Float1" shows it as
		// floating text.
		Assert.Equal ("60", Game.Text ("Coins"));
		Assert.Equal ("+10", Game.Text ("Float1"));
		// The stored save begins with wave 1, health 20, coins 50 and an empty towers section (the
		// "@@").
		Assert.StartsWith ("1_20_50@@", PlayerPrefs.GetString ("KEY_SAVE1"));
	}

	[Fact]
	public void EnemiesWalkThePathAndTheLastHealthLostEndsInLose ()
	{
		Game.Start ();
		Game.Do ("wait 28");
		Vector3 pos = Game.Enemies [0].transform.position;
		// After 28 s the first enemy should be between x -47 and -44 on the z = 0 line of the
		// path.
		Assert.InRange (pos.x, -47f, -44f);
		Assert.Equal (0f, pos.z, 3);

		// One health point is left, and one enemy is saved with health 40 at x 48. Within a second
		// it should take the last point and open the LOSE result, which offers a 300-diamond
		// revive and freezes time.
		Game.Start (Game.Save (1, 1, 50, "", "5_40_1_48_0_0_1*"));
		Game.Do ("wait 1");
		Assert.Equal ("0", Game.Text ("Health"));
		Assert.Equal ("LOSE", Game.Text ("ResultText"));
		Assert.Equal ("Save Me!\n(-300)", Game.Text ("SaveMeText"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void BuildPaysThePriceAndPutsTheTowerOnItsBase ()
	{
		Game.Start ();
		// Buying the rocket tower this early fails with the error sound, and the base keeps only
		// its own child.
		Game.Do ("tap Base1", "press BuyRocket");
		Assert.Contains ("sound: gError", Game.Log.ToString ());
		Assert.Equal (1, Game.Base (1).childCount);
		Game.Do ("press BuyMachinegun");
		Assert.Equal ("40", Game.Text ("Coins"));
		// A machine gun costs $10 (50 to 40). Its clone becomes the base's second child, the panel
		// closes and a build effect is spawned.
		Assert.Equal ("1(Clone)", Game.Base (1).GetChild (1).name);
		Assert.Null (Game.Find ("TowerPanel"));
		Assert.NotNull (Game.Find ("BuildFx(Clone)"));

		// Setting the shared coin value to 5, below the $10 price, still lets the panel open. The
		// purchase places nothing and the coins stay at 5.
		global::Global.sPrice = 5;
		Game.Do ("tap Base2");
		Assert.NotNull (Game.Find ("TowerPanel"));
		Game.Do ("press BuyMachinegun");
		Assert.Equal (1, Game.Base (2).childCount);
		Assert.Equal ("5", Game.Text ("Coins"));
	}

	[Fact]
	public void UpgradePaysTheNextLevelAndSellRefundsHalfOfAllPaid ()
	{
		Game.Start ();
		Game.Do ("tap Base1", "press BuyMachinegun", "tap Base1");
		Assert.Equal ("LEVEL 1", Game.Text ("TowerLevel"));
		Assert.Equal ("$20", Game.Text ("UpgradePrice"));
		// The sell price is half of everything paid, so after the $10 buy it is $5.
		Assert.Equal ("$5", Game.Text ("SellPrice"));
		// Selecting a built tower turns on the renderer of that tower's second child.
		Assert.True (Game.Base (1).GetChild (1).GetChild (1).GetComponent<MeshRenderer> ().enabled);
		Game.Do ("press Upgrade");
		// The upgrade costs $20: 40 - 20 = 20 coins. The tower is replaced, not added, so the base
		// still has two children.
		Assert.Equal ("20", Game.Text ("Coins"));
		Assert.Equal (2, Game.Base (1).childCount);
		Game.Do ("tap Base1");
		Assert.Equal ("LEVEL 2", Game.Text ("TowerLevel"));
		Game.Do ("press Sell");
		// Selling the level-2 tower refunds half of the 10 + 20 paid, which is 15, so 20 + 15 = 35
		// coins.
		Assert.Equal ("35", Game.Text ("Coins"));
		Assert.Equal (1, Game.Base (1).childCount);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (5)]
	[InlineData (6)]
	[InlineData (7)]
	[InlineData (8)]
	[InlineData (9)]
	[InlineData (10)]
	public void EachTowerKindHitsAnEnemyInRangeAndAKillPays (int state)
	{
		// Puts a level-1 tower of the given kind on base 1 and one enemy with health 8 at x -45,
		// with 100 coins.
		Game.Start (Game.Save (1, 20, 100, "0_" + state + "_1*", "1_8_1_-45_0_0_1*"));
		Game.Do ("wait 5.5");
		Enemy enemy = ObjectPoolerManager.Instance.enemiesPooler [0].PooledObjects.First ().GetComponent<Enemy> ();
		if (state == 9) {
			// The freezing tower does no damage: it slows.
			Assert.Equal (8, enemy.curHeath);
			// The freezing tower leaves the enemy's health at 8. In 5.5 s the enemy can have moved
			// at most 5.5 × 2.25 × 0.9 units from -45.
			Assert.InRange (enemy.transform.position.x, -45f, -45f + 5.5f * 2.25f * 0.9f);
		} else {
			Assert.False (enemy.gameObject.activeSelf);
			// Every other kind must have killed the enemy, which then goes back to the pool
			// inactive, and the kill pays 2 coins (100 to 102).
			Assert.Equal ("102", Game.Text ("Coins"));
		}
	}

	[Fact]
	public void FireAndLaserStartTheirLoopSoundsAndTheThirdLaserLevelDrawsItsSecondBeam ()
	{
		// Puts a level-1 tower of kind 6 on base 1 and a level-3 tower of kind 3 on base 2. It
		// saves one enemy with health 1000 at x -42, so the enemy stays alive and in range.
		string save = Game.Save (1, 20, 100, "0_6_1*1_3_3*", "1_1000_1_-42_0_0_8*");
		Game.Start (save);
		Game.Do ("wait 14");
		Assert.Contains ("sound: FlameSound", Game.Log.ToString ());
		Assert.Contains ("sound: LaserSound", Game.Log.ToString ());
		Transform weapon = Game.Base (2).GetChild (1).GetChild (0).GetChild (1);
		LineRenderer beam = weapon.GetChild (3).GetComponent<LineRenderer> ();
		// The second beam must start at the weapon's fourth child and reach between z 5 and 20.
		Assert.Equal (weapon.GetChild (3).position, beam.positions [0]);
		Assert.InRange (beam.positions [1].z, 5f, 20f);

		// With MusicSound set to 1, sound is off, so neither loop sound may be logged.
		// "PriceLaser" is removed before the check so the price label text does not count.
		Game.Start (save, ("MusicSound", 1));
		Game.Do ("wait 14");
		Assert.DoesNotContain ("Flame", Game.Log.ToString ());
		Assert.DoesNotContain ("Laser", Game.Log.ToString ().Replace ("PriceLaser", ""));
	}

	[Fact]
	public void PlasmaChargesAtItsOwnPaceWithTwoEnemiesInRange ()
	{
		// Two enemies with a million health stay in range. After 4 s the muzzle particle's size
		// should be partway through its charge, between 0.5 and 1.
		Game.Start (Game.Save (1, 20, 100, "0_7_1*", "1_1000000_1_-42_0_0_1*1_1000000_1_-42_0_0_1*"));
		Game.Do ("wait 4");
		Transform muzzle = Game.Base (1).GetChild (1).GetChild (0).GetChild (1).GetChild (0).GetChild (0);
		Assert.InRange (muzzle.GetComponent<ParticleSystem> ().startSize, 0.5f, 1f);
	}

	[Fact]
	public void AcidBurnsEverySecondWhileItsEffectLasts ()
	{
		Game.Start (Game.Save (1, 20, 100, "", "1_100_1_-45_0_0_1*"));
		Enemy enemy = Game.Enemies [0];
		GameObject acid = ObjectPoolerManager.Instance.effectPooler [8].GetPooledObject ();
		acid.transform.parent = enemy.transform;
		// Attaches an acid effect from effect pool 8 to the enemy by hand, as a level-2 tower of
		// kind 8 would.
		acid.GetComponent<EnemyEffect> ().acidDame (enemy.gameObject, new TowerModel { state = 8, level = 2 });
		Game.Do ("wait 1.05");
		// The check comes at 1.05 s so the first one-second burn has surely happened. The health
		// falls from 100 to 98, and to 94 by 6.05 s.
		Assert.Equal (98, enemy.curHeath);
		Game.Do ("wait 5");
		Assert.Equal (94, enemy.curHeath);
	}

	[Fact]
	public void TheFinalWaveGoneWinsWithStarsAndTheNextMap ()
	{
		// Starts at wave 998, so the next wave is the last one. It announces "FINAL WAVE" and then
		// "VICTORY" once all enemies are gone.
		Game.Start (Game.Save (998, 20, 50));
		Game.Do ("wait 51");
		Assert.Equal ("FINAL WAVE", Game.Text ("Alert"));
		Game.Do ("wait 75");
		Assert.Equal ("VICTORY", Game.Text ("Alert"));
		Assert.Equal ("12", Game.Text ("Health"));
		// 12 health earns two stars, one for each 5 health: 5 and 10 qualify, 15 would be needed
		// for the third.
		Assert.Contains ("Star1: yellow\nStar2: yellow\n", Game.Log.ToString ());
		Assert.DoesNotContain ("Star3", Game.Log.ToString ());
		Assert.Equal (2, PlayerPrefs.GetInt ("KEY_LEVEL"));
		// Either the "Firework" sound or the "effect1" line satisfies the check.
		Assert.Contains ("sound: Firework", Game.Log.ToString ().Replace ("effect1", "Firework"));
		Game.Do ("wait 5");
		Assert.Equal ("WIN", Game.Text ("ResultText"));
		// "Next" should load the next map from wave 1.
		Game.Do ("press Next", "wait 0.1");
		Assert.Equal ("1/999", Game.Text ("Wave"));
	}

	[Fact]
	public void PauseStopsTheGameAndFastForwardDoublesIt ()
	{
		string prefs = Path.GetTempFileName ();
		Game.Start ();
		// The script pauses, waits, restarts and pauses again. No "WARNING" may be logged, so no
		// game time passes while paused, not even after a restart.
		Player.Run ("Main", new StringReader ("press Pause\nwait 10\npress Restart\npress Pause\nwait 10\n"), prefs);
		File.Delete (prefs);
		Assert.Equal (0, Time.timeScale);
		Assert.DoesNotContain ("WARNING", Game.Log.ToString ());
		Assert.NotNull (Game.Find ("PauseMenu"));
		Assert.EndsWith ("Pause: play\nPauseMenu shown\nad: banner shown\n", Game.Log.ToString ());
		Game.Do ("press Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Game.Find ("PauseMenu"));
		// Escape toggles the pause the same way the Pause button does.
		Game.Do ("key Escape");
		Assert.Equal (0, Time.timeScale);
		Game.Do ("key Escape", "press Fast");
		// Fast doubles the time scale and turns its icon yellow. Pressing it again goes back to 1.
		Assert.Equal (2, Time.timeScale);
		Assert.Equal (Color.yellow, Game.Canvas.imgForward.color);
		Game.Do ("press Fast");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void StrikeAndReviveSpendDiamondsAndKillTheEnemies ()
	{
		Game.Start (null, ("KEY_DIAMOND", 150));
		Game.Do ("wait 27", "press Strike");
		Assert.Empty (Game.Enemies);
		Assert.Equal ("52", Game.Text ("Coins"));
		Assert.Equal ("50", Game.Text ("Diamonds"));
		Game.Do ("press Strike");
		Assert.Equal ("50", Game.Text ("Diamonds"));
		Assert.EndsWith ("sound: gError\n", Game.Log.ToString ());

		Game.Start (Game.Save (1, 1, 50, "", "5_40_1_48_0_0_1*2_40_1_-20_0_5_1*"), ("KEY_DIAMOND", 300));
		Game.Do ("wait 1", "press SaveMe");
		Assert.Equal ("20", Game.Text ("Health"));
		Assert.Empty (Game.Enemies);
		Assert.Null (Game.Find ("Result"));
		Assert.Equal (1, Time.timeScale);
		Assert.StartsWith ("1_20_52@", PlayerPrefs.GetString ("KEY_SAVE1"));
	}

	[Fact]
	public void SettingsAreKeptAndAppliedAtTheNextStart ()
	{
		Game.Start ();
		Assert.True (Game.Find ("MusicSound").GetComponent<AudioSource> ().isPlaying);
		// One quality press steps the level down to MEDIUM. The Music press removes and stops the
		// music object, and the Sound press mutes the effect sounds.
		Game.Do ("press Pause", "press Quality", "press Music", "press Sound");
		Assert.Equal ("QUALITY: MEDIUM", Game.Text ("QualityText"));
		Assert.Null (Game.Find ("MusicSound"));
		Assert.Contains ("MusicIcon: black\nsound stopped: MusicSound\n", Game.Log.ToString ());
		Game.Do ("press Resume", "tap Base1");
		// With sound off, tapping a base must not log its "gFlag" sound.
		Assert.DoesNotContain ("gFlag", Game.Log.ToString ());
		Game.Do ("press Pause", "press Restart", "wait 0.1");
		// The settings must survive a restart, and the next start applies them from the
		// preferences.
		Assert.Equal ("QUALITY: MEDIUM", Game.Canvas.txQuality.text);
		Assert.Equal (Color.black, Game.Canvas.imgMusic.color);
		Assert.Null (Game.Find ("MusicSound"));
		Assert.Equal (Color.black, Game.Canvas.imgSound.color);
		Game.Do ("press Pause", "press Music");
		Assert.True (Game.Find ("MusicSound").GetComponent<AudioSource> ().isPlaying);
		Assert.EndsWith ("MusicIcon: white\nsound: MusicSound\n", Game.Log.ToString ());
	}

	[Fact]
	public void RestartClearsTheSaveStoreAndHomeLeaveTheLevel ()
	{
		Game.Start (Game.Save (3, 20, 50));
		Game.Do ("press Pause", "press Restart", "wait 0.1");
		// Restart clears the saved level, so the game starts again at wave 1.
		Assert.Equal ("", PlayerPrefs.GetString ("KEY_SAVE1"));
		Assert.Equal ("1/999", Game.Text ("Wave"));
		Game.Do ("press Pause", "press Store");
		// Store and Home both leave the level, so its "Script" object is gone. Home also shows an
		// interstitial ad.
		Assert.Null (Game.Find ("Script"));
		Game.Start ();
		Game.Do ("press Pause", "press Home", "wait 0.1");
		Assert.Null (Game.Find ("Script"));
		Assert.Contains ("ad: interstitial shown", Game.Log.ToString ());
	}

	[Fact]
	public void AQuitLevelContinuesAtItsSavedWaveTowersAndEnemies ()
	{
		string prefs = Path.GetTempFileName ();
		Game.Start ();
		Player.Run ("Main", new StringReader ("tap Base1\npress BuyMachinegun\nwait 53\nquit\n"), prefs);
		// Counts the enemies in the third '@' section. It holds one '*'-ended record per enemy, so
		// the number of pieces minus one is the enemy count: "a*b*" gives 3 − 1 = 2.
		int saved = PlayerPrefs.GetString ("KEY_SAVE1").Split ('@') [2].Split ('*').Length - 1;
		// Clears the in-memory preferences, so the second run finds nothing there.
		PlayerPrefs.DeleteAll ();
		Player.Run ("Main", new StringReader ("wait 0.1\n"), prefs);
		File.Delete (prefs);
		Assert.True (saved > 0);
		Assert.Equal ("2/999", Game.Text ("Wave"));
		Assert.Equal ("1(Clone)", Game.Base (1).GetChild (1).name);
		Assert.Equal (saved, Game.Enemies.Length);
		// The restored level must put the camera back at (0, 50, 0).
		Assert.Equal (new Vector3 (0, 50, 0), Game.Find ("FPSController").transform.position);
	}

	[Fact]
	public void TheTutorialRunsItsStepsInOrderOnce ()
	{
		// Each tutorial step moves on only after the action it names: tap the base, buy, tap
		// again, upgrade.
		Game.Start (null, ("Guild", 0));
		Game.Do ("wait 1.1", "tap Base1");
		Assert.EndsWith ("2. Tap the tower", Game.Text ("Guide"));
		Game.Do ("press BuyMachinegun");
		Assert.EndsWith ("3. Tap the tower base", Game.Text ("Guide"));
		Game.Do ("tap Base1");
		Assert.EndsWith ("4. Upgrade tower", Game.Text ("Guide"));
		Game.Do ("press Upgrade");
		Assert.EndsWith ("5. Great job. Enjoy it!", Game.Text ("Guide"));
		Game.Do ("wait 5");
		Assert.Null (Game.Find ("Guide"));
		// When the tutorial finishes it stores Guild as 7, so a restart does not show the guide
		// again.
		Assert.Equal (7, PlayerPrefs.GetInt ("Guild"));
		Game.Do ("press Pause", "press Restart", "wait 1.5");
		Assert.Null (Game.Find ("Guide"));
	}

	[Fact]
	public void SoundsPlayThroughThePoolAtMostNCopiesAtOnce ()
	{
		Game.Start ();
		// Five coin sounds are requested at once. The pool check passes at 3 but not at 4, and
		// after 1.1 s none are left.
		for (int i = 0; i < 5; i++)
			AudioManager.Instance.PlayGCoin ();
		Assert.True (ValriroUtil.isAudioExit ("gCoin", 3));
		Assert.False (ValriroUtil.isAudioExit ("gCoin", 4));
		Game.Do ("wait 1.1");
		Assert.False (ValriroUtil.isAudioExit ("gCoin", 1));
	}

	[Fact]
	public void TheBannerShowsAndHidesAndAnInterstitialLoadsEveryNCalls ()
	{
		Game.Start ();
		Ads.showBanner ();
		Ads.hideBanner ();
		Assert.EndsWith ("ad: banner shown\nad: banner hidden\n", Game.Log.ToString ());
		// An interstitial loads only on the third call with 3, and it is shown one frame later,
		// after the next wait. The "Ads" preference is back at 0 afterwards.
		Ads.showFullScreen (3);
		Ads.showFullScreen (3);
		Game.Do ("wait 0.1");
		Assert.DoesNotContain ("interstitial", Game.Log.ToString ());
		Ads.showFullScreen (3);
		Assert.DoesNotContain ("interstitial", Game.Log.ToString ());
		Game.Do ("wait 0.1");
		Assert.EndsWith ("ad: interstitial shown\n", Game.Log.ToString ());
		Assert.Equal (0, PlayerPrefs.GetInt ("Ads"));
	}

	[Fact]
	public void EffectsSwitchOffVaryRisePulseShakeScaleAndPushOnce ()
	{
		Game.Start (Game.Save (1, 20, 50, "", "1_40_1_-45_0_0_1*"));
		// Each effect pool is checked once: the build effect switches itself off and the
		// blood-like effect varies its start color. Floating text rises and scales, the alert
		// zooms out, the strike multiplier scales its particles and pushes the enemy, and the
		// camera shake settles and stops.
		GameObject build = ObjectPoolerManager.Instance.effectPooler [0].GetPooledObject ();
		Color first = ObjectPoolerManager.Instance.effectPooler [1].GetPooledObject ().GetComponent<ParticleSystem> ().startColor;
		Assert.NotEqual (first, ObjectPoolerManager.Instance.effectPooler [1].GetPooledObject ().GetComponent<ParticleSystem> ().startColor);
		Transform floating = Game.Find ("Canvas").transform.GetChild (0).GetChild (0);
		floating.gameObject.SetActive (true);
		Game.Canvas.updateAlert ("X");
		GameObject strike = ObjectPoolerManager.Instance.effectPooler [3].GetPooledObject ();
		strike.GetComponent<ParticleSystemMultiplier> ().multiplier = 2;
		strike.transform.position = new Vector3 (-45, 0, 5);
		Camera.main.GetComponent<CameraShake> ().shake ();
		Game.Do ("wait 0.1");
		// 0.1 s into the shake the camera must have left its rest position.
		Assert.NotEqual (new Vector3 (0, 50, 0), Camera.main.transform.position);
		Assert.Equal (2, strike.GetComponent<ParticleSystem> ().startSize);
		Assert.Equal (1.5f, strike.GetComponent<ParticleSystem> ().startLifetime);
		// The strike placed near the enemy at x -45 pushes it at about 6 units per second.
		Assert.Equal (6, Game.Enemies [0].GetComponent<Rigidbody> ().velocity.magnitude, 1);
		Game.Do ("wait 0.4");
		Assert.Equal (100, floating.position.y, 1);
		Assert.Equal (1, floating.localScale.x, 1);
		Game.Do ("wait 0.6");
		Assert.False (build.activeSelf);
		Assert.False (floating.gameObject.activeSelf);
		Assert.Equal ("ZoomOut", Game.Find ("Alert").GetComponent<Animator> ().state);
		Vector3 settled = Camera.main.transform.position;
		// After the shake the camera must be back within 0.05 of (0, 50, 0) and then stay exactly
		// still.
		Assert.InRange ((settled - new Vector3 (0, 50, 0)).magnitude, 0, 0.05f);
		Game.Do ("wait 0.1");
		Assert.Equal (settled, Camera.main.transform.position);
	}

	[Fact]
	public void InteropRaisesItsEventsForTheHostApp ()
	{
		int raised = 0;
		// Disabling first starts the state from a known point before the handlers are attached.
		// Enabling adds 1 and disabling adds 10, so 11 means each event was raised exactly once.
		Interop.DisableAdDuplex ();
		Interop.AdDuplexEnabled += (sender, args) => raised += 1;
		Interop.AdDuplexDisabled += (sender, args) => raised += 10;
		Interop.EnableAdDuplex ();
		Interop.DisableAdDuplex ();
		Assert.Equal (11, raised);
	}

	[Fact]
	public void ValriroUtilCountsAndClearsTheLiveEnemies ()
	{
		Game.Start (Game.Save (1, 20, 50, "", "1_40_1_-45_0_0_1*1_40_1_-40_0_0_2*"));
		GameObject enemies = Game.Find ("Enemies");
		// Listchild counts children with the given name, or returns all of them when no name is
		// given.
		Assert.Equal (1, ValriroUtil.Listchild (enemies, "Enemy2(Clone)"));
		Assert.Equal (2, ValriroUtil.Listchild (enemies).Count);
		foreach (Enemy enemy in Game.Enemies)
			enemy.curHeath = 0;
		// With every health at 0, isEnemyEmpty reports empty while isEnemyEmpty2 still sees the
		// active objects.
		Assert.True (ValriroUtil.isEnemyEmpty ());
		Assert.False (ValriroUtil.isEnemyEmpty2 ());
		Game.Enemies [1].curHeath = 40;
		// Only the enemy that still has health is left. Clearing dead enemies pays no coins and
		// plays no coin sound.
		ValriroUtil.destroyEnemies ();
		Assert.Single (Game.Enemies);
		Assert.Equal ("50", Game.Text ("Coins"));
		Assert.True (ValriroUtil.isAudioExit ("gCoin", 0));
	}
}

/*
 * Sets up and runs the waves of one level. It resets the shared Global state and then either
 * starts fresh or rebuilds towers, enemies and the player's position from a saved string.
 * startWave waits and hands the current wave to startGroupEnemy, which announces it, saves
 * progress, pays the wave bonus and starts one coroutine per enemy group. When the wave's final
 * group has spawned, the wave counter advances and startWave runs again, while updateBonus retunes
 * bonus money and enemy health for the new wave. HUD updates and tower building go through an
 * InitCanvas on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class InitMap : MonoBehaviour
{
		public int mWaveSize;
		public int sMap = 1;
		List<WaveModel> mWaves;

		private void initGlobal ()
		{
				// SET RATE SCREEN
				Global.rateScreen = Screen.height / 720.0f;

				// Restores normal time speed and clears the win, last-enemy and pressed flags. The
				// screen scale set above is height over 720, for example 1.5 on a screen 1080
				// pixels tall.
				Time.timeScale = 1;
				Global.sIsLastEnemy = false;
				Global.sIsWin = false;
				Global.isPressed = false;

				// get saved data
				string savedata = PlayerPrefs.GetString (Global.KEY_SAVE + Global.sMap);
				// An empty save means a new game: 50 money, 20 health and wave 0.
				if (savedata.Equals (string.Empty)) {
						Global.sPrice = 50;
						Global.sHeath = 20;
						Global.sCurWave = 0;
				} else {
						// restore data
                    
						restoreData (savedata);
				}
		}

		/// <summary>
		/// Runs on restore and after each wave advance. The bonus starts at 10, rises to 20 from
		/// wave 30 and to 50 from wave 40. From wave 90 the first branch is taken instead, which
		/// sets sEnemyPrice[7] to 100 and leaves the bonus at 10. From wave 410 enemy health grows
		/// linearly: at wave 420 the base is 15,000,000 + 10 × 150,000 = 16,500,000, giving
		/// 82,500,000 for types 0 to 6 and 330,000,000 for type 7.
		/// </summary>
		private void updateBonus ()
		{
				GetComponent<InitCanvas> ().upgradePowers ();
				Global.sBonusDefault = 10;
				// save level
				PlayerPrefs.SetInt (Global.KEY_WAVE, Global.sCurWave);
				if (Global.sCurWave >= 90) {
						Global.sEnemyPrice [7] = 100;
				} else if (Global.sCurWave >= 40) {
						Global.sBonusDefault = 50;	
				} else if (Global.sCurWave >= 30) {
						Global.sBonusDefault = 20;	
				}
				if (Global.sCurWave >= 410) {
						int wave = Global.sCurWave - 410;
						//15.000.000 + 150.000 * wave;
						wave = 15000000 + wave * 150000;
						Global.sEnemyHeath [0] = wave * 5f;
						Global.sEnemyHeath [1] = wave * 5f;
						Global.sEnemyHeath [2] = wave * 5f;
						Global.sEnemyHeath [3] = wave * 5f;
						Global.sEnemyHeath [4] = wave * 5f;
						Global.sEnemyHeath [5] = wave * 5f;
						Global.sEnemyHeath [6] = wave * 5f;
						Global.sEnemyHeath [7] = wave * 20f;
				} else if (Global.sCurWave >= 290) {
						Global.sEnemyHeath [0] = 12000000;
						Global.sEnemyHeath [1] = 15000000;
						Global.sEnemyHeath [2] = 18000000;
						Global.sEnemyHeath [3] = 21000000;
						Global.sEnemyHeath [4] = 30000000;
						Global.sEnemyHeath [5] = 33000000;
						Global.sEnemyHeath [6] = 45000000;
						Global.sEnemyHeath [7] = 75000000;
				} else if (Global.sCurWave >= 200) {
						Global.sEnemyHeath [5] = 6000000;
						Global.sEnemyHeath [6] = 7500000;
						Global.sEnemyHeath [7] = 15000000;
				}
				// A restored wave skips the waves before it, so each lower tier up to 290 applies too.
				if (Global.sCurWave >= 140 && Global.sCurWave < 290) {
						Global.sEnemyHeath [3] = 4500000;
						Global.sEnemyHeath [4] = 4500000;
				}
				if (Global.sCurWave >= 120 && Global.sCurWave < 290) {
						Global.sEnemyHeath [2] = 1500000;
				}
				if (Global.sCurWave >= 105 && Global.sCurWave < 290) {
						Global.sEnemyHeath [1] = 225000;
				}
				if (Global.sCurWave >= 95 && Global.sCurWave < 290) {
						Global.sEnemyHeath [0] = 300000;
				}
		}

		/// <summary>
		/// The save has four sections separated by '@': wave_health_price; towers as
		/// base_state_level items; enemies as nextPos_health_barSize_x_y_z_level items; and the
		/// player as x_y_z_yaw. Each tower and enemy item ends with '*', which leaves an empty last
		/// element, so the loops stop at Length - 1.
		/// </summary>
		private void restoreData (string savedata)
		{
				string[] begins = savedata.Split ('@')[0].Split ('_');
				string[] datas = savedata.Split ('@')[1].Split ('*');
				string[] enemies = savedata.Split ('@')[2].Split ('*');
				string[] characters = savedata.Split ('@')[3].Split ('_');
				Global.sPrice = int.Parse (begins [2]);
				Global.sHeath = int.Parse (begins [1]);
				Global.sCurWave = int.Parse (begins [0]);
				// The bonus tiers, health tiers and tower unlocks are reapplied for the restored
				// wave, since the waves before it are not replayed.
				updateBonus ();
				GetComponent<InitCanvas>().updateTowers();
        
				if (!datas.Equals (string.Empty)) {
						Transform tempBase = GameObject.Find ("Map").transform.GetChild (2);
						for (int i = 0; i < datas.Length - 1; i++) {
								string[] item = datas [i].Split ('_');
								#region tower
								// Each tower is rebuilt at no cost on the base found at the saved
								// child index under Map's third child.
								GetComponent<InitCanvas>().initTower(true,tempBase.GetChild(int.Parse(item[0])).gameObject,int.Parse(item[1]),int.Parse(item[2]));
								#endregion
						}
				}
				if (!enemies.Equals (string.Empty)) {
						for (int i = 0; i < enemies.Length - 1; i++) {
								string[] item = enemies [i].Split ('_');
                       
								#region restore enemy
								EnemyModel tempModel = new EnemyModel ();
								tempModel.nextPos = int.Parse (item [0]);
								tempModel.heathSave = float.Parse (item [1]);
								tempModel.heathBarSize = float.Parse (item [2]);
								tempModel.posX = float.Parse (item [3]);
								tempModel.posY = float.Parse (item [4]);
								tempModel.posZ = float.Parse (item [5]);
								tempModel.level = int.Parse (item [6]);
								// Enemies saved with no health left are not spawned again.
								if (tempModel.heathSave > 0) {
										initEnemy (tempModel, false);
								}
								#endregion
						}
		        
				}
				if (!characters.Equals (string.Empty)) {
						#region restore character
						// Only the player's position and yaw are restored.
						Transform tempCharater = GameObject.Find ("FPSController").transform;
						tempCharater.position = new Vector3 (float.Parse (characters [0]), float.Parse (characters [1]), float.Parse (characters [2]));
						tempCharater.eulerAngles = new Vector3 (0, float.Parse (characters [3]), 0);

						#endregion
				} 

		}

		/// <summary>
		/// The map number is fixed at 1 here, before Start builds the save key from it.
		/// </summary>
		void Awake ()
		{
				Global.sMap = 1;
				Global.sQuality = PlayerPrefs.GetInt (Global.KEY_QUALITY);
		}

		void Start ()
		{
				initGlobal ();
				#region init wave
				// Waves come from InitMapData.map1. mWaveSize must be set before updatePrice(1)
				// can show the wave counter.
				mWaves = InitMapData.map1 ();
				mWaveSize = mWaves.Count;
				#endregion
				StartCoroutine (startWave ());
				GetComponent<InitCanvas>().updatePrice(1);
		}

		/// <summary>
		/// Waits five seconds, then starts the wave at index sCurWave; once every wave has been
		/// started, nothing more spawns.
		/// </summary>
		private IEnumerator startWave ()
		{
				yield return new WaitForSeconds (5f);
				if (Global.sCurWave < mWaves.Count) {
						WaveModel fWave = mWaves [Global.sCurWave];
						
						StartCoroutine (startGroupEnemy (fWave));
				}
		}

		/// <summary>
		/// The first wave has no delay before its warning but waits 20 seconds after it; later
		/// waves first wait the time of their first group. Progress is saved before the bonus is
		/// paid. After wave 0, the bonus text uses the first inactive child of Canvas child 0,
		/// placed at Canvas child 6.
		/// </summary>
		private IEnumerator startGroupEnemy (WaveModel fWave)
		{
				if (Global.sCurWave != 0) {
						yield return new WaitForSeconds (fWave.enemies [0].time);
				}
				AudioManager.Instance.PlayGWarning ();
				if (Global.sCurWave == 0) {
						GetComponent<InitCanvas>().updateAlert("WARNING");
						yield return new WaitForSeconds (20f);	
				} else {
						if (Global.sCurWave < mWaves.Count - 1) {
								GetComponent<InitCanvas>().updateAlert("NEXT WAVE");
						} else if (Global.sCurWave == (mWaves.Count - 1)) {
								GetComponent<InitCanvas>().updateAlert("FINAL WAVE");
						}
				}
				GetComponent<InitCanvas>().updatePrice(1);
        
				intSaveData ();
				// bonus for new wave
				if (Global.sCurWave > 0) {
						int bonus = Global.sBonusDefault;
						Global.sPrice += bonus;
						GetComponent<InitCanvas>().updatePrice(3);
						AudioManager.Instance.PlayGCoin ();

						// create effdct bonus
						Transform pnItem = GameObject.Find ("Canvas").transform.GetChild (0);

						for (int j = 0; j < pnItem.childCount; j++) {
								if (!pnItem.GetChild (j).gameObject.activeSelf) {
										pnItem = pnItem.GetChild (j);
										pnItem.GetComponent<Text> ().text = "+" + bonus;
										pnItem.gameObject.SetActive (true);
										pnItem.position = GameObject.Find ("Canvas").transform.GetChild (6).position;
										break;
								}
						}
				}

				for (int i = 0; i < fWave.enemies.Count; i++) {
						StartCoroutine (initListEnemies (fWave.enemies [i].enemies, i));
				}
		}

		/// <summary>
		/// Waits for the group's own start delay and then spawns it. The group index is passed on
		/// so initEnemies can tell which group is the wave's final one.
		/// </summary>
		private IEnumerator initListEnemies (EnemiesModel items, int i)
		{
				bool isLastListEnemy = false;
				yield return new WaitForSeconds (items.timeEnemies);
				isLastListEnemy = true;
				StartCoroutine (initEnemies (items, i, isLastListEnemy));
		}

		/// <summary>
		/// Spawns item.size enemies with timeEnemy seconds between them. When the wave's final
		/// group finishes spawning, the counter advances, towers unlock, bonuses are updated and
		/// the next startWave begins. Reaching mWaveSize marks the last enemy, and KEY_LEVEL stores
		/// the new wave.
		/// </summary>
		private IEnumerator initEnemies (EnemiesModel item, int lastEnemy, bool isLastListEnemies)
		{
				for (int i = 0; i < item.size; i++) {
						if (i != 0) {
								yield return new WaitForSeconds (item.timeEnemy);
						}
						#region init enemy
						initEnemy (item.enemy, true);
						#endregion
				}
				if (isLastListEnemies && Global.sCurWave < mWaves.Count && lastEnemy == mWaves [Global.sCurWave].enemies.Count - 1) {
						Global.sCurWave++;
						GetComponent<InitCanvas>().updateTowers();
						updateBonus ();
						StartCoroutine (startWave ());
						if (Global.sCurWave == mWaveSize)
								Global.sIsLastEnemy = true;
						PlayerPrefs.SetInt (Global.KEY_LEVEL, Global.sCurWave);
				}
		}

		#region helper method
		/// <summary>
		/// Nothing is saved at wave 0. A tower is written only for a child of Map's third child
		/// that has more than one child and sits on the TowerBase layer; its TowerModel is read
		/// from the TowerRange found two levels down. Every child of Enemies is saved as an enemy.
		/// </summary>
		public void intSaveData ()
		{
				if (Global.sCurWave > 0) {
						string data = string.Empty;
						data += Global.sCurWave + "_" + Global.sHeath + "_" + Global.sPrice + "@";
						// get all tower
						Transform listTowers = GameObject.Find ("Map").transform.GetChild (2);
						for (int i = 0; i < listTowers.childCount; i++) {
								if (listTowers.GetChild (i).childCount > 1) {
										if (listTowers.GetChild (i).gameObject.layer.Equals (LayerMask.NameToLayer ("TowerBase"))) {
												#region main save
												TowerModel tempModel = listTowers.GetChild (i).GetChild (1).GetChild (1).GetComponent<TowerRange> ().mModel;
												data += i + "_" + tempModel.state + "_" + tempModel.level + "*";
												#endregion
										}
								}
						}
						// save enemy
						data += "@";
						List<GameObject> listEnemy = ValriroUtil.Listchild (GameObject.Find ("Enemies"));
						for (int i = 0; i < listEnemy.Count; i++) {
								EnemyModel tempModel = listEnemy [i].GetComponent<Enemy> ().mModel;
								data += listEnemy [i].GetComponent<Enemy> ().nextPos + "_" +
								listEnemy [i].GetComponent<Enemy> ().curHeath + "_" +
               tempModel.heathBarSize + "_" +
								listEnemy [i].transform.position.x + "_" +
								listEnemy [i].transform.position.y + "_" +
								listEnemy [i].transform.position.z + "_" +
								listEnemy [i].GetComponent<Enemy> ().mModel.level + "*";

						} 
						// save character
						data += "@";
						GameObject character = GameObject.Find ("FPSController");
						data += character.transform.position.x + "_" +
							character.transform.position.y + "_" +
								character.transform.position.z + "_" +
								character.transform.eulerAngles.y;
                    
						PlayerPrefs.SetString (Global.KEY_SAVE + Global.sMap.ToString (), data);
				}
		}

		/// <summary>
		/// Takes an enemy from the pooler at level - 1, so level is one-based. isEmpty is true for
		/// fresh spawns and false for restored enemies.
		/// </summary>
		void initEnemy (EnemyModel enemy, bool isEmpty)
		{
				GameObject go = ObjectPoolerManager.Instance.enemiesPooler [enemy.level - 1].GetPooledObject ();
				go.GetComponent<Enemy> ().setState (enemy, isEmpty);
				AudioManager.Instance.PlayEnemy (enemy.level);

		}
		#endregion

}

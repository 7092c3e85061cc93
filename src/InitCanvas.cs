/*
 * Builds and drives the in-game HUD for a tower-defense level: it applies the saved quality and
 * sound settings, shows the wave, health, money and diamond counters, and unlocks tower buttons as
 * waves advance. Building, upgrading and selling towers go through clickTower, initTower and
 * subPriceTower, which spend or refund Global.sPrice and then refresh the money counter. The
 * counter in stateGuild moves a first-play tutorial forward only when the matching step is
 * reported. showResult ends the level, clears its save and scores stars on a win, while Update
 * toggles pause with the Escape key.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class InitCanvas : MonoBehaviour
{
		public Text txtAlert;
		public Transform pnTop;
		public Transform pnTower;
		public Transform pnResult;
		public Text txQuality;
		public Image imgMusic;
		public Image imgSound;
		public Image imgPause;
		public Image imgForward;
		public Sprite sPause;
		public Sprite sPlay;
		public Text txtGuild;
		public Image imgGuild;
		public GameObject lines;
		/// <summary>
		/// Tutorial step expected next: 1 to 6 are steps that can be shown, and 7 means the
		/// tutorial is finished.
		/// </summary>
		int stateGuild;

		public Transform mPosGuild;

		void Awake ()
		{
				// Collects the world positions of the children of lines that are tagged "Line".
				// The loop walks from the last child to the first, so the list holds them in
				// reverse child order. This runs in Awake so Map.mLinePoses is filled before any
				// Start method reads it.
				Map.mLinePoses = new List<Vector3> ();
				for (int i = lines.transform.childCount - 1; i >= 0; i--) {
						if (lines.transform.GetChild (i).tag.Equals ("Line")) {
								Map.mLinePoses.Add (lines.transform.GetChild (i).position);
						}
				}
		}

		void Start ()
		{
				stateGuild = 1;
				// A stored level from 0 to 3 sets Unity's quality level and picks the camera's far
				// clip distance below. Level 0 also hides the first child of "Root". Any other
				// value changes neither the label nor the clip distance.
				QualitySettings.SetQualityLevel (PlayerPrefs.GetInt (Global.KEY_QUALITY));
				switch (PlayerPrefs.GetInt (Global.KEY_QUALITY)) {
				case 0:
						txQuality.GetComponent<Text> ().text = "QUALITY: LOW";
						GameObject.Find ("Root").transform.GetChild (0).gameObject.SetActive (false);
						Camera.main.farClipPlane = 150;
						break;
				case 1:
						txQuality.GetComponent<Text> ().text = "QUALITY: MEDIUM";
						Camera.main.farClipPlane = 250;
						break;
				case 2:
						txQuality.text = "QUALITY: GOOD";
						Camera.main.farClipPlane = 500;
						break;
				case 3:
						txQuality.text = "QUALITY: HIGH";
						Camera.main.farClipPlane = 1000;
						break;
				}

				// init sound settings
				if (PlayerPrefs.GetInt ("MusicSound") == 0) {
						// A stored 0 paints the icon white and a 1 paints it black. Any other
						// value leaves the color as it was authored.
						imgSound.GetComponent<Image> ().color = Color.white;
				} else if (PlayerPrefs.GetInt ("MusicSound") == 1) {
						imgSound.GetComponent<Image> ().color = Color.black;
				}

				// Music uses the same 0-white, 1-black mapping, under the "MusicMusic" key.
				if (PlayerPrefs.GetInt ("MusicMusic") == 0) {
						imgMusic.GetComponent<Image> ().color = Color.white;
				} else if (PlayerPrefs.GetInt ("MusicMusic") == 1) {
						imgMusic.GetComponent<Image> ().color = Color.black;
				}

				// Fills the health, money and diamond counters. The wave counter is filled by
				// InitMap once it knows how many waves there are.
				updatePrice (2);

				updatePrice (3);

				updatePrice (4);

				// The tutorial starts one second later, and only while the "Guild" preference is
				// still 0; a finished tutorial stores 7 there.
				Invoke ("startUpdateGuild", 1.0f);

				for (int i = 0; i < pnTower.childCount; i++) {
						// Each tower button shows its level-1 price. getTowerState(i + 1, true) is
						// used as a one-based type, hence the minus one before indexing
						// sTowerPrice.
						pnTower.GetChild (i).GetChild (1).GetChild (0).GetComponent<Text> ().text = string.Format ("{0:C0}", Global.sTowerPrice [(Global.getTowerState (i + 1, true) - 1)] [0]);
				}

				updateTowers ();

				Ads.hideBanner ();
		}

		

		/// <summary>
		/// The thresholds nest, so reaching a wave applies every earlier tier as well. At wave 200
		/// the 105, 160 and 190 tiers run: they reveal child 3 on panel entries 0, 4 and 5 and set
		/// damages 0, 4 and 2 to their maxima. Panel entry and damage index differ per tier, so
		/// change them together as pairs.
		/// </summary>
		public void upgradePowers ()
		{
				if (Global.sCurWave >= 105) {
						pnTower.GetChild (0).GetChild (3).gameObject.SetActive (true);
						Global.sTowerDamages [0] = Global.sTowerDamagesMax [0];
						if (Global.sCurWave >= 160) {
								pnTower.GetChild (4).GetChild (3).gameObject.SetActive (true);
								Global.sTowerDamages [4] = Global.sTowerDamagesMax [4];
								if (Global.sCurWave >= 190) {
										pnTower.GetChild (5).GetChild (3).gameObject.SetActive (true);
										Global.sTowerDamages [2] = Global.sTowerDamagesMax [2];
										if (Global.sCurWave >= 260) {
												pnTower.GetChild (6).GetChild (3).gameObject.SetActive (true);
												Global.sTowerDamages [9] = Global.sTowerDamagesMax [9];
												if (Global.sCurWave >= 300) {
														pnTower.GetChild (1).GetChild (3).gameObject.SetActive (true);
														Global.sTowerDamages [3] = Global.sTowerDamagesMax [3];
														if (Global.sCurWave >= 330) {
																pnTower.GetChild (8).GetChild (3).gameObject.SetActive (true);
																Global.sTowerDamages [7] = Global.sTowerDamagesMax [7];
																if (Global.sCurWave >= 390) {
																		pnTower.GetChild (7).GetChild (3).gameObject.SetActive (true);
																		pnTower.GetChild (9).GetChild (3).gameObject.SetActive (true);
																		Global.sTowerDamages [1] = Global.sTowerDamagesMax [1];
																		Global.sTowerDamages [6] = Global.sTowerDamagesMax [6];
																}
														}

												}
										}
								}
						}
				}
		}

		void startUpdateGuild ()
		{
				if (PlayerPrefs.GetInt ("Guild") == 0) {
						updateGuild (1);
				}
		}

		/// <summary>
		/// Unlocks tower buttons by hiding their lock child at index 2. The cutoff is wave / 10 +
		/// 1, forced to 0 below wave 6 and capped at 10, and every entry up to and including the
		/// cutoff unlocks. At wave 25 the cutoff is 3, so entries 0 to 3 unlock. Locks are only
		/// hidden here, never shown again.
		/// </summary>
		public void updateTowers ()
		{
				int index = (Global.sCurWave / 10) + 1;
				if (Global.sCurWave < 6) {
						index = 0;
				}
				if (index > 10) {
						index = 10;
				}
				for (int i = 0; i < pnTower.childCount; i++) {
						if (i <= index) {
								pnTower.GetChild (i).GetChild (2).gameObject.SetActive (false);
						}
				}
		}

		/// <summary>
		/// A tower can be built only when its button's lock child is hidden. It goes onto the base
		/// that DrapDropController has selected, at level 1.
		/// </summary>
		public void clickTower (int state)
		{
				if (!pnTower.GetChild (Global.getTowerState (state, false)).GetChild (2).gameObject.activeSelf) {
						AudioManager.Instance.PlayGClick ();
						initTower (false, GetComponent<DrapDropController> ().mTowerBase, state, 1);
				} else {
						AudioManager.Instance.PlayGError ();
				}
		}

		/// <summary>
		/// isFree skips the price check, the payment, the sounds and the clearing of the base; this
		/// lets saved towers be rebuilt at no cost. state is the one-based tower type and level the
		/// one-based upgrade, and both index sTowerPrice.
		/// </summary>
		public void initTower (bool isFree, GameObject parent, int state, int level)
		{
				if (isFree || Global.sTowerPrice [state - 1] [level - 1] <= Global.sPrice) {
						// mua board
						if (!isFree) {
								if (level == 1) {
										AudioManager.Instance.PlayGBuildSuccess ();
								} else {
										AudioManager.Instance.PlayGUpgrade ();
								}
								Global.sPrice -= Global.sTowerPrice [state - 1] [level - 1];
								// Removes whatever tower already sits on the base while keeping
								// the base's first child, so an upgrade replaces the tower instead
								// of stacking a second one.
								for (int i = 1; i < parent.transform.childCount; i++) {
										Destroy (parent.transform.GetChild (i).gameObject);
								}
						}

						// The Resources path is the type folder plus the level; for example, state
						// 3 at level 2 loads "Prefab/Tower/Laser/2". A state outside 1 to 10 adds
						// no folder to the path.
						string path = "Prefab/Tower/";
						switch (state) {
						case 1:
								path += "Machinegun/";
								break;
						case 2:
								path += "Testla/";
								// Building this type turns on the first child of MainSound, but
								// only when the sound setting is 0.
								if (PlayerPrefs.GetInt ("MusicSound") == 0) {
										GameObject.Find ("MainSound").transform.GetChild (0).gameObject.SetActive (true);
								}
								break;
						case 3:
								path += "Laser/";
								break;
						case 4:
								path += "Rocket/";								
								break;
						case 5:
								path += "Cannon/";
								break;
						case 6:
								path += "Fire/";
								break;
						case 7:
								path += "Plasma/";
								break;
						case 8:
								path += "Acid/";
								break;
						case 9:
								path += "Crystal/";
								break;
						case 10:
								path += "Radar/";
								break;
						}

						path += level;
						Vector3 pos = parent.transform.position;
						// The tower spawns 2.7 units above the base and is parented to it;
						// InitMap.intSaveData later finds towers under their bases.
						pos.y += 2.7f;
						GameObject go = Instantiate (Resources.Load (path, typeof(GameObject)), pos, Quaternion.identity) as GameObject;
						go.transform.parent = parent.transform;
						// create effect build
						ObjectPoolerManager.Instance.effectPooler [0].GetPooledObject ().transform.position = pos;

						GetComponent<DrapDropController> ().pnTower.SetActive (false);
						// On map 1 a successful build reports tutorial step 3; if the tutorial is
						// at any other step, the call is ignored.
						if (Global.sMap == 1) {
								updateGuild (3);
						}
				} else {
						AudioManager.Instance.PlayGError ();
				}
				// Runs on success and on failure alike, so the money counter is refreshed either
				// way.
				updatePrice (3);
		}

		/// <summary>
		/// Refunds half of everything paid for the tower up to its level, using integer division.
		/// Prices of 10, 20 and 40 at level 3 total 70, so 35 is returned.
		/// </summary>
		public void subPriceTower (int state, int level)
		{
				int totalPrice = 0;
				for (int i = 0; i < level; i++) {
						totalPrice += Global.sTowerPrice [state - 1] [i];
				}
				totalPrice /= 2;
				Global.sPrice += totalPrice;
				updatePrice (3);
		}

		public void updateAlert (string text)
		{
				txtAlert.gameObject.SetActive (true);
				txtAlert.text = text;
		}

		/// <summary>
		/// state picks the counter: 1 wave, 2 health, 3 money, 4 diamonds; any other value does
		/// nothing. Each update replays "ZoomOut" from its start. The wave shows sCurWave + 1 over
		/// InitMap.mWaveSize, so the first wave reads 1/N. {0:C0} formats the number as currency
		/// with no decimals, and the "$" is then removed.
		/// </summary>
		public void updatePrice (int state)
		{

				if (state == 1) {// wave
						pnTop.GetChild (0).GetChild (1).GetComponent<Text> ().text = (Global.sCurWave + 1) + "/" + GetComponent<InitMap> ().mWaveSize;
						pnTop.GetChild (0).GetChild (1).GetComponent<Animator> ().Play ("ZoomOut", 0, 0);
				} else if (state == 2) {// heath
						pnTop.GetChild (1).GetChild (1).GetComponent<Text> ().text = string.Format ("{0:C0}", Global.sHeath).Replace ("$", string.Empty);
						pnTop.GetChild (1).GetChild (1).GetComponent<Animator> ().Play ("ZoomOut", 0, 0);
				} else if (state == 3) {// price
						pnTop.GetChild (2).GetChild (1).GetComponent<Text> ().text = string.Format ("{0:C0}", Global.sPrice).Replace ("$", string.Empty);
						pnTop.GetChild (2).GetChild (1).GetComponent<Animator> ().Play ("ZoomOut", 0, 0);
				} else if (state == 4) {// diamond
						pnTop.GetChild (3).GetChild (1).GetComponent<Text> ().text = string.Format ("{0:C0}", PlayerPrefs.GetInt (Global.KEY_DIAMOND)).Replace ("$", string.Empty);
						pnTop.GetChild (3).GetChild (1).GetComponent<Animator> ().Play ("ZoomOut", 0, 0);
				}
		}

		/// <summary>
		/// Clears this map's save so the level restarts fresh. A loss stops time at once and shows
		/// result child 1 with the save-me button. A win keeps time running for the fireworks and
		/// shows the panel five seconds later through showWin.
		/// </summary>
		public void showResult ()
		{

				Ads.showBanner ();
				Ads.showFullScreen (1);
				// reset save data
				PlayerPrefs.SetString (Global.KEY_SAVE + Global.sMap.ToString (), string.Empty);
				
				Global.isPressed = true;
				if (!Global.sIsWin) {
						AudioManager.Instance.PlayGGameOver ();
						pnResult.gameObject.SetActive (true);
						Time.timeScale = 0;
						pnResult.GetChild (2).GetChild (0).GetComponent<Text> ().text = "LOSE";
						pnResult.GetChild (4).GetChild (0).GetComponent<Text> ().text = "Save Me!\n(-300)";
						pnResult.GetChild (0).gameObject.SetActive (false);
						pnResult.GetChild (1).gameObject.SetActive (true);
				} else {
						
						int curlevel = PlayerPrefs.GetInt (Global.KEY_MAP + Global.sMap);
						int rate = 1;
						
						// A first win on any map other than 27 unlocks the next map.
						if (curlevel == 0 && Global.sMap != 27) {
								PlayerPrefs.SetInt (Global.KEY_LEVEL, Global.sMap + 1);
						}
						
						// Stars follow the remaining health: below 5 gives rate 1, 5 to 9 gives 2,
						// 10 to 14 gives 3, and 15 or more gives 4. For example, health 12 lights
						// children 5 and 6 and scores 3. The stored rate is only ever raised,
						// never lowered.
						if (Global.sHeath >= 5) {
								pnResult.GetChild (5).gameObject.GetComponent<Image> ().color = Color.yellow;
								rate = 2;
								if (Global.sHeath >= 10) {
										pnResult.GetChild (6).gameObject.GetComponent<Image> ().color = Color.yellow;
										rate = 3;
										if (Global.sHeath >= 15) {
												pnResult.GetChild (7).gameObject.GetComponent<Image> ().color = Color.yellow;
												rate = 4;
										}
								}
						}
						
						if (curlevel < rate) {
								PlayerPrefs.SetInt (Global.KEY_MAP + Global.sMap, rate);
						}
						AudioManager.Instance.PlayGVictory ();
						StartCoroutine (victoryEffect ());
						updateAlert ("VICTORY");
						Invoke ("showWin", 5.0f);
				}
		}

		/// <summary>
		/// Places a pooled firework effect at a random spot around the camera every 0.2 seconds.
		/// The loop ends once showWin activates the result panel.
		/// </summary>
		private IEnumerator victoryEffect ()
		{
				yield return new WaitForSeconds (0.2f);
				Vector3 fPos = Camera.main.transform.position;
				while (!pnResult.gameObject.activeSelf) {
						fPos = Camera.main.transform.position;
						fPos.x += Random.Range (-10, 10);
						fPos.z += Random.Range (-5, 5);
						fPos.y = Random.Range (12, 18);
						GameObject go = ObjectPoolerManager.Instance.effectPooler [1].GetPooledObject ();
						go.transform.position = fPos;
						AudioManager.Instance.PlayEffect (1);
						yield return new WaitForSeconds (0.2f);
				}
		}

		/// <summary>
		/// Swaps to the win layout, showing child 0 instead of child 1 and hiding the save-me
		/// button at child 4.
		/// </summary>
		private void showWin ()
		{
				pnResult.gameObject.SetActive (true);
				pnResult.GetChild (0).gameObject.SetActive (true);
				pnResult.GetChild (1).gameObject.SetActive (false);
				pnResult.GetChild (2).GetChild (0).GetComponent<Text> ().text = "WIN";
				pnResult.GetChild (4).gameObject.SetActive (false);
		}

		// update temporary guild
		public void updateGuild (int state)
		{
				if (state == stateGuild) {
						txtGuild.gameObject.SetActive (true);
						imgGuild.gameObject.SetActive (true);
						string content = "HOW TO PLAY\n";
						Vector3 imgpos = Vector3.zero;
						Vector3 imgangle = Vector3.zero;

						switch (state) {
						case 1:
								imgpos = mPosGuild.position;
								// The offsets scale with Global.rateScreen, and the result is then
								// converted from world to screen space to place the UI pointer.
								imgpos.x -= Global.rateScreen * 5;
								imgpos.y += Global.rateScreen * 2;
								imgpos = Camera.main.WorldToScreenPoint (imgpos);
								content += "1. Tap the tower base";
								stateGuild = 2;
								break;
						case 2:
								imgpos = GameObject.Find ("Canvas").transform.GetChild (2).GetChild (0).transform.position;
								imgpos.y = Global.rateScreen * 200;
								imgangle.z = -90;
								content += "2. Tap the tower";
								stateGuild = 3;
								break;
						case 3:
								imgpos = mPosGuild.position;
								imgpos.x -= Global.rateScreen * 5;
								imgpos.y += Global.rateScreen * 2;
								imgpos = Camera.main.WorldToScreenPoint (imgpos);
								imgangle.z = 0;
								content += "3. Tap the tower base";
								stateGuild = 4;
								break;
						case 4:
								imgpos = GameObject.Find ("Canvas").transform.GetChild (1).GetChild (1).transform.position;
								imgangle.z = 180;
								content += "4. Upgrade tower";
								stateGuild = 5;
								break;
						case 5:
								imgGuild.gameObject.SetActive (false);
								content += "5. Great job. Enjoy it!";
								stateGuild = 6;
								break;
						case 6:
								imgGuild.gameObject.SetActive (false);
								txtGuild.gameObject.SetActive (false);
								stateGuild = 7;
								PlayerPrefs.SetInt ("Guild", stateGuild);
								break;
						}
						
						txtGuild.text = content;
						imgGuild.transform.position = imgpos;
						imgGuild.transform.eulerAngles = imgangle;
				}
		}

		// Update is called once per frame
		void Update ()
		{
				// Escape toggles pause unless the result panel is open. The paused state is read
				// from Time.timeScale being 0, and Canvas child 3 is shown while paused. Pausing
				// also resets imgForward to white.
				if (Input.GetKeyDown (KeyCode.Escape) && !pnResult.gameObject.activeSelf) {
						if (Time.timeScale == 0) {
								imgPause.sprite = sPause;
								Global.isPressed = false;
								Time.timeScale = 1;
								GameObject.Find ("Canvas").transform.GetChild (3).gameObject.SetActive (false);
								Ads.hideBanner ();
						} else {
								imgPause.sprite = sPlay;
								Global.isPressed = true;
								imgForward.color = Color.white;
								Time.timeScale = 0;
								GameObject.Find ("Canvas").transform.GetChild (3).gameObject.SetActive (true);
								Ads.showBanner ();
						}
				}
		}
}

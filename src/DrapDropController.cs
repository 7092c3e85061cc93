/*
 * Handles left clicks on tower bases in the 3D scene, unless Global.isPressed is set. Each click
 * first hides the selection on the previously chosen built tower. It then raycasts through every
 * collider under the cursor and takes the first one on the TowerBase layer. A base with a single
 * child is empty and gets the build banner and tower panel. A base with more children shows its
 * tower's range mesh and a positioned, filled-in option panel. A click that selects nothing hides
 * the banner, and also hides the build panel if the click is above the panel area.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrapDropController : MonoBehaviour
{
	public List<Sprite> mTowerSprite;
	public GameObject pnTower;
	public GameObject pnTowerOption;
	public GameObject bannerPre;
	GameObject bannerGo = null;

	public GameObject mTowerBase = null;

	void Start ()
	{
		bannerGo = Instantiate (bannerPre, Vector3.zero, Quaternion.identity) as GameObject;
		bannerGo.SetActive (false);
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0) && !Global.isPressed) {
			
			//tower already build
			if (mTowerBase != null && mTowerBase.transform.childCount > 1) {
				// Child 1 of a built base is the tower, and its child 1 carries both the
				// MeshRenderer toggled here and the TowerRange read in initTowerOption.
				mTowerBase.transform.GetChild (1).transform.GetChild (1).GetComponent <MeshRenderer> ().enabled = false;
				pnTowerOption.SetActive (false);
			}

			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit[] hits;
			hits = Physics.RaycastAll (ray.origin, ray.direction);

			bool isAcceptHit = false;
			for (var i = 0; i < hits.Length; i++) {  
				// While the banner is showing, no base can be selected, so the click falls through
				// to the branch that hides the banner.
				if (!bannerGo.activeSelf) {
					if (hits [i].collider.gameObject.layer == LayerMask.NameToLayer ("TowerBase")) {
						mTowerBase = hits [i].collider.gameObject;
						if (mTowerBase.transform.childCount == 1) {
							initBanner ();
						} else {
							mTowerBase.transform.GetChild (1).transform.GetChild (1).GetComponent <MeshRenderer> ().enabled = true;
							pnTowerOption.SetActive (true);
							initTowerOption ();
						}
						isAcceptHit = true;
						break;
					}
				}
			}

			if (!isAcceptHit) {
				// The threshold is rateScreen × (panel height + 50). With rateScreen 1 and a
				// 200-pixel panel, only clicks above y = 250 hide the build panel.
				float yHeigt = Global.rateScreen * pnTower.GetComponent <RectTransform> ().sizeDelta.y + Global.rateScreen * 50;
				if (Input.mousePosition.y > yHeigt) {
					pnTower.SetActive (false);
				}

				bannerGo.SetActive (false);
			}
		}      

	}

	void initBanner ()
	{       
		if (Global.sMap == 1)
			GameObject.Find ("Script").GetComponent <InitCanvas> ().updateGuild (2);
		
		pnTower.SetActive (true);
		bannerGo.SetActive (true);

		//set banner pos
		Vector3 k = mTowerBase.transform.position;
		k.y = k.y + 3;
		bannerGo.transform.position = k;

		AudioManager.Instance.PlayGFlag ();
	}

	void initTowerOption ()
	{
		AudioManager.Instance.PlayGClick2 ();

		//set position
		Vector3 k = Input.mousePosition;
		// Clamps x into [150, width − 150], scaled by rateScreen. At rateScreen 1 and width 1280,
		// a click at x = 1200 places the panel at 1130.
		if (k.x < Global.rateScreen * 150) {
			k.x = Global.rateScreen * 150;
		} else if (k.x > Screen.width - Global.rateScreen * 150) {
			k.x = Screen.width - Global.rateScreen * 150;
		}

		pnTowerOption.transform.position = k;

		//setInfo
		TowerModel m = mTowerBase.transform.GetChild (1).transform.GetChild (1).GetComponent<TowerRange> ().mModel;

		pnTowerOption.transform.GetChild (1).GetComponent <Image> ().sprite = mTowerSprite [m.state - 1];

		// Towers of states 1, 4, 5 and 9 top out at level 6 and the rest at level 3, matching the
		// six- and three-entry rows of sTowerPrice.
		string name = "LEVEL " + m.level;
		switch (m.state) {
		case 1://air
			if (m.level == 6) {
				name = "MAX";
			}
			break;
		case 2://thuder
			if (m.level == 3) {
				name = "MAX";
			}
			break;
		case 3://flasma
			if (m.level == 3) {
				name = "MAX";
			}
			break;
		case 4://fire
			if (m.level == 6) {
				name = "MAX";
			}
			break;
		case 5://ice
			if (m.level == 6) {
				name = "MAX";
			}
			break;
		case 6://wind
			if (m.level == 3) {
				name = "MAX";
			}
			break;
		case 7://amp
			if (m.level == 3) {
				name = "MAX";
			}
			break;
		case 8://Bomb
			if (m.level == 3) {
				name = "MAX";
			}
			break;
		case 9://light
			if (m.level == 6) {
				name = "MAX";
			}
			break;
		case 10://gun
			if (m.level == 3) {
				name = "MAX";
			}
			break;
		}

		pnTowerOption.transform.GetChild (0).GetComponent <Text> ().text = name;

		if (name.Equals ("MAX")) {
			pnTowerOption.transform.GetChild (1).gameObject.SetActive (false);
		} else {
			// The level doubles as the index of the next upgrade's price, and MAX towers never
			// reach this line. {0:C0} formats the price as currency with no decimals.
			pnTowerOption.transform.GetChild (1).transform.GetChild (1).transform.GetChild (0).GetComponent <Text> ().text = string.Format("{0:C0}", Global.sTowerPrice [m.state - 1] [m.level]);
			pnTowerOption.transform.GetChild (1).gameObject.SetActive (true);
		}

		int pr = 0;
		for (int i = 0; i < m.level; i++) {
			pr += Global.sTowerPrice [m.state - 1] [i];
		}

		// Sell value is half of what was paid for levels 0 to level − 1, using integer division. A
		// level-3 tower on row {10, 20, 40, …} paid 70 and sells for 35.
		pr /= 2;
		pnTowerOption.transform.GetChild (2).transform.GetChild (1).transform.GetChild (0).GetComponent <Text> ().text = string.Format("{0:C0}",pr);

		if (Global.sMap == 1)
			GameObject.Find ("Script").GetComponent <InitCanvas> ().updateGuild (4);
	}


}

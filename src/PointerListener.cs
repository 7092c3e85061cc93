/*
 * Handles a UI button whose action is chosen by the state value. Pointer down sets
 * Global.isPressed, and pointer up plays a click, clears it, then runs the branch for state. The
 * branches spend KEY_DIAMOND, toggle speed or pause through Time.timeScale, load scenes, cycle
 * quality, flip music and sound prefs, or upgrade and sell the tower held by DrapDropController.
 * Several branches set isPressed back to true after it was cleared. Scene objects are looked up by
 * name and child index on every press.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public int state;

	public Image imgForward;

	public Sprite sPause,sPlay;
	public Image btnPause;

	public void OnPointerDown(PointerEventData eventData)
	{
		Global.isPressed = true;	
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if(AudioManager.Instance!=null)
			AudioManager.Instance.PlayGClick();
		Global.isPressed = false;

		// States 3 to 6 do nothing while the Canvas child at index 5 is active.
		if(state==3&&!GameObject.Find("Canvas").transform.GetChild(5).gameObject.activeSelf)
		{
			// Costs 100. With fewer, only the error sound plays, but updatePrice(4) runs in both
			// cases.
			if(PlayerPrefs.GetInt(Global.KEY_DIAMOND)>=100)
			{
				PlayerPrefs.SetInt(Global.KEY_DIAMOND,PlayerPrefs.GetInt(Global.KEY_DIAMOND)-100);

				disableEnemies2();
			}
			else
				AudioManager.Instance.PlayGError();
			
			GameObject.Find("Script").GetComponent<InitCanvas>().updatePrice(4);
		}
		else if(state==4&&!GameObject.Find("Canvas").transform.GetChild(5).gameObject.activeSelf)
		{
			// Any speed other than exactly 1, including 2 or 0, takes the else branch and resets
			// to 1 with a white tint.
			if(Time.timeScale==1)
			{
				imgForward.color = Color.yellow;
				Time.timeScale = 2.0f;
			}
			else
			{
				imgForward.color = Color.white;
				Time.timeScale = 1.0f;
			}
		}
		else if((state==5||state==6)&&!GameObject.Find("Canvas").transform.GetChild(5).gameObject.activeSelf)
		{
			if(Time.timeScale==0)
			{
				btnPause.sprite = sPause;
				Time.timeScale = 1.0f;

				GameObject.Find("Canvas").transform.GetChild(3).gameObject.SetActive(false);
				Ads.hideBanner();
			}
			else
			{
				// Pausing also clears the yellow forward tint, and resuming always sets speed 1,
				// so double speed does not survive a pause.
				btnPause.sprite = sPlay;
				
				Global.isPressed = true;

				imgForward.color = Color.white;
				Time.timeScale = 0.0f;

				GameObject.Find("Canvas").transform.GetChild(3).gameObject.SetActive(true);

				Ads.showBanner();
			}
		}
		else if(state==7)
		{
			// Clears the saved data for the current map. timeScale is reset because it persists
			// across scene loads, so a paused or doubled speed would carry into Main.
			PlayerPrefs.SetString(Global.KEY_SAVE+Global.sMap,string.Empty);
			Time.timeScale = 1.0f;
			Application.LoadLevel("Main");
		}
		else if(state==8)
		{
			Application.LoadLevel("Store");

		}
		else if(state==9)
		{
			Global.isPressed = true;
			// Cycles 0 to 3: q = 1 becomes 2, and q = 3 becomes 4 and wraps to 0. A stored value
			// of 4 or more also resets to 0.
			int q = PlayerPrefs.GetInt(Global.KEY_QUALITY);
			int c = 4;
			if(q<c)
				q++;
			if(q>=c)
				q = 0;
			
			
			// Only LOW hides the first child of Root. The label written is on the pressed object's
			// first child.
			switch(q)
			{
				case 0:
					if(GameObject.Find("Root")!=null)
						GameObject.Find("Root").transform.GetChild(0).gameObject.SetActive(false);
                    eventData.selectedObject.transform.GetChild(0).GetComponent<Text>().text = "QUALITY: LOW";
				break;

				case 1:
				if(GameObject.Find("Root")!=null)
					GameObject.Find("Root").transform.GetChild(0).gameObject.SetActive(true);
                eventData.selectedObject.transform.GetChild(0).GetComponent<Text>().text = "QUALITY: MEDIUM";
				break;

				case 2:
				if(GameObject.Find("Root")!=null)
					GameObject.Find("Root").transform.GetChild(0).gameObject.SetActive(true);
                eventData.selectedObject.transform.GetChild(0).GetComponent<Text>().text = "QUALITY: GOOD";
				break;

				case 3:
				if(GameObject.Find("Root")!=null)
					GameObject.Find("Root").transform.GetChild(0).gameObject.SetActive(true);
                eventData.selectedObject.transform.GetChild(0).GetComponent<Text>().text = "QUALITY: HIGH";
				break;
			}
			
			// The same index is saved, applied to QualitySettings and mirrored into
			// Global.sQuality.
			PlayerPrefs.SetInt(Global.KEY_QUALITY,q);
			QualitySettings.SetQualityLevel(q);
			Global.sQuality = PlayerPrefs.GetInt(Global.KEY_QUALITY);
		}
		else if(state==10)
		{
			Ads.showFullScreen(1);
			Time.timeScale = 1.0f;
			Application.LoadLevel("Home");
		}
		else if(state==11)
		{
			Global.isPressed = true;
			// Flips MusicMusic between 0 and 1; any other stored value leaves it unchanged.
			// Setting 1 tints the icon black and hides MainSound's child at index 3.
			if(PlayerPrefs.GetInt("MusicMusic")==0)
			{
				PlayerPrefs.SetInt("MusicMusic",1);
				eventData.selectedObject.transform.GetChild(0).GetComponent<Image>().color = Color.black;

				GameObject.Find("MainSound").transform.GetChild(3).gameObject.SetActive(false);
			}
			else if(PlayerPrefs.GetInt("MusicMusic")==1)
			{

				PlayerPrefs.SetInt("MusicMusic",0);
				eventData.selectedObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;
				GameObject.Find("MainSound").transform.GetChild(3).gameObject.SetActive(true);
			}
		}
		else if(state==12)
		{
			Global.isPressed = true;
			// Same flip for MusicSound, without touching MainSound.
			if(PlayerPrefs.GetInt("MusicSound")==0)
			{
				PlayerPrefs.SetInt("MusicSound",1);
				eventData.selectedObject.transform.GetChild(0).GetComponent<Image>().color = Color.black;
			}
			else if(PlayerPrefs.GetInt("MusicSound")==1)
			{
				PlayerPrefs.SetInt("MusicSound",0);
				eventData.selectedObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;
			}
		} else if(state==13)
		{
			// Costs 300. A purchase restores speed, sets Global.sHeath to 20, kills all enemies,
			// hides this button's parent and saves through InitMap. updatePrice(4) runs whether or
			// not the purchase went through.
			if(PlayerPrefs.GetInt(Global.KEY_DIAMOND)>=300)
			{
				Time.timeScale = 1.0f;
				PlayerPrefs.SetInt(Global.KEY_DIAMOND,PlayerPrefs.GetInt(Global.KEY_DIAMOND)-300);
				Global.sHeath = 20;
				GameObject.Find("Script").GetComponent<InitCanvas>().updatePrice(2);

				disableEnemies2();

				eventData.selectedObject.transform.parent.gameObject.SetActive(false);

				GameObject.Find("Script").GetComponent<InitMap>().intSaveData();
			}
			else
			{
				Global.isPressed = true;
				AudioManager.Instance.PlayGError();
			}

			GameObject.Find("Script").GetComponent<InitCanvas>().updatePrice(4);
		}
		else if(state==14)
		{
			Time.timeScale = 1.0f;
			Global.sMap = PlayerPrefs.GetInt(Global.KEY_LEVEL);
			Application.LoadLevel("Main");
		}
		else if(state==1||state==2)
		{
			GameObject script = GameObject.Find("Script");
			// Reads the TowerModel from child 1 of the held base, with TowerRange on that tower's
			// own child 1. GetChild throws if either child is missing.
			TowerModel tower = script.GetComponent<DrapDropController>().mTowerBase.transform.GetChild(1).GetChild(1).GetComponent<TowerRange>().mModel;
			if(state==1)
			{
				if(Global.sMap==1)
				{
					// On map 1, updateGuild(5) runs now and disableGuild calls updateGuild(6) five
					// seconds later in scaled time.
					Invoke("disableGuild",5.0f);
					GameObject.Find("Script").GetComponent<InitCanvas>().updateGuild(5);
				}

				// Rebuilds the tower at level + 1 with the same state.
				script.GetComponent<InitCanvas>().initTower(false,script.GetComponent<DrapDropController>().mTowerBase,tower.state,tower.level+1);
			}
			else if(state==2)
			{
				script.GetComponent<InitCanvas>().subPriceTower(tower.state,tower.level);

				// The effect from pool 2 takes the tower's position before the tower object is
				// destroyed.
				GameObject effect = ObjectPoolerManager.Instance.effectPooler[2].GetPooledObject();
				effect.transform.position = script.GetComponent<DrapDropController>().mTowerBase.transform.GetChild(1).position;

				Destroy(script.GetComponent<DrapDropController>().mTowerBase.transform.GetChild(1).gameObject);
				AudioManager.Instance.PlayGSell();
				AudioManager.Instance.PlayGCoin();

				// Selling a tower with state 2 also deactivates MainSound's first child.
				if(tower.state==2)
					GameObject.Find("MainSound").transform.GetChild(0).gameObject.SetActive(false);
			}
			// Both upgrade and sell close this button's parent panel.
			transform.parent.gameObject.SetActive(false);
		}
	}

	void disableGuild()
	{
		// The map is checked again when the delayed call fires, so step 6 applies only if sMap is
		// still 1.
		if(Global.sMap==1)
			GameObject.Find("Script").GetComponent<InitCanvas>().updateGuild(6);
	}
	void disableEnemies2()
	{
		AudioManager.Instance.PlayEffect(1);
		Camera.main.GetComponent<CameraShake>().shake();

		// Takes the children of "Enemies" once, then marks each one dead and places an effect from
		// pool 3 at its position.
		List<GameObject> enemies = ValriroUtil.Listchild (GameObject.Find("Enemies"));
		for(int i=0 ; i<enemies.Count ; i++)
		{
			enemies[i].GetComponent<Enemy>().setDeath();
			GameObject effect = ObjectPoolerManager.Instance.effectPooler[3].GetPooledObject();
			effect.transform.position = enemies[i].transform.position;
		}	
	}
}

/*
 * Central sound player for the game. Other scripts reach it through the static Instance set in
 * Awake and call one Play method per event. The background and ghost loops play on their own
 * AudioSources when the MusicMusic pref is 0. One-shot clips go through PlaySound, which takes an
 * object from ObjectPoolerManager's AudioPooler, plays the clip on it and deactivates it after the
 * clip's length. These clips are skipped when the MusicSound pref is nonzero, or when
 * ValriroUtil.isAudioExit returns true for the clip name and a per-call limit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance { get; private set; }

	public AudioSource background;
	public AudioSource randomGhost;
	public AudioClip click;

	public AudioClip t1;
	public AudioClip t2;
	public AudioClip t3;
	public AudioClip t3_2;
	public AudioClip t5;
	public AudioClip t7;
	public AudioClip t8;
	public AudioClip t10;
	public AudioClip t10_1;

	public AudioClip gUpgrade;
	public AudioClip gSell;
	public AudioClip gFlag;
	public AudioClip gBuildSuccess;
	public AudioClip gClick;
	public AudioClip gClick2;
	public AudioClip gEnemyDeath1;
	public AudioClip gEnemyDeath2;
	public AudioClip gError;
	public AudioClip gLose;
	public AudioClip gWarning;
	public AudioClip gWarning2;
	public AudioClip gWin;
	public AudioClip gCoin;

	public List<AudioClip> effect;
	public List<AudioClip> enemy;

	void Awake ()
	{
		// Assigned without checking for an earlier instance, so Instance refers to whichever
		// AudioManager woke last.
		Instance = this;
	}

	void Start ()
	{
		PlayBackground ();
	}

	public void PlayAttack ()
	{
	}

	public void PlayDeath ()
	{
	}

	public void PlayClick ()
	{
		StartCoroutine (PlaySound (click));
	}

	public void PlayrandomGhost ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the ghost sound plays until
		// MusicMusic is set to a nonzero value.
		if (PlayerPrefs.GetInt ("MusicMusic") == 0) {
			randomGhost.Play ();
		}

	}

	public void PlayBackground ()
	{
		if (PlayerPrefs.GetInt ("MusicMusic") == 0) {
			background.Play ();
		} else {
			// The Music button turns the music back on by activating this object.
			background.gameObject.SetActive (false);
		}
	}

	public void PlayEnemy (int state)
	{
		int limit = 1;
		// State is 1-based: state 1 plays enemy[0], so state must lie between 1 and enemy.Count.
		StartCoroutine (PlaySound (enemy [(state - 1)], limit));
	}

	public void PlayEffect (int state)
	{
		int limit = 2;
		// Only states 1 to 4 map to effect[0] to effect[3]; any other state plays nothing.
		switch (state) {
		case 1:
			StartCoroutine (PlaySound (effect [0], limit));
			break;
		case 2:
			StartCoroutine (PlaySound (effect [1], limit));
			break;
		case 3:
			StartCoroutine (PlaySound (effect [2], limit));
			break;
		case 4:
			StartCoroutine (PlaySound (effect [3], limit));
			break;
		}
	}

	public void PlayGEDeath (int state)
	{
		int limit = 2;
		// Offset of 7: state 1 plays enemy[8], so the enemy list must hold at least state + 8
		// clips.
		StartCoroutine (PlaySound (enemy [state + 7], limit));
	}

	public void PlayGCoin ()
	{
		// Coin sounds use a limit of 3, one more than the tower and effect sounds.
		StartCoroutine (PlaySound (gCoin, 3));
	}

	public void PlayGUpgrade ()
	{
		StartCoroutine (PlaySound (gUpgrade));
	}

	public void PlayGSell ()
	{
		StartCoroutine (PlaySound (gSell));
	}

	public void PlayGFlag ()
	{
		StartCoroutine (PlaySound (gFlag));
	}

	public void PlayGBuildSuccess ()
	{
		StartCoroutine (PlaySound (gBuildSuccess));
	}

	public void PlayGError ()
	{
		StartCoroutine (PlaySound (gError));
	}

	public void PlayGGameOver ()
	{
		StartCoroutine (PlaySound (gLose));
	}

	public void PlayGClick ()
	{
		StartCoroutine (PlaySound (gClick));
	}

	public void PlayGClick2 ()
	{
		StartCoroutine (PlaySound (gClick2));
	}

	public void PlayGWarning ()
	{
		StartCoroutine (PlaySound (gWarning));
	}

	public void PlayGWarning2 ()
	{
		StartCoroutine (PlaySound (gWarning2));
	}

	public void PlayGVictory ()
	{
		StartCoroutine (PlaySound (gWin));
	}

	public void PlayTowerInit (int state)
	{
		// Every case ends up with limit 2. States without a case, such as 4, 6 or 9, play nothing,
		// and 11 and 12 select the clips t3_2 and t10_1.
		int limit = 2;
		switch (state) {
		case 1:
			limit = 2;
			StartCoroutine (PlaySound (t1, limit));
			break;
		case 2:
			limit = 2;
			StartCoroutine (PlaySound (t2, limit));
			break;
		case 3:
			StartCoroutine (PlaySound (t3, limit));
			break;
		case 5:
			limit = 2;
			StartCoroutine (PlaySound (t5, limit));
			break;
		case 7:
			StartCoroutine (PlaySound (t7, limit));
			break;
		case 8:
			StartCoroutine (PlaySound (t8, limit));
			break;
		case 10:
			StartCoroutine (PlaySound (t10, limit));
			break;
	
		case 11:
			StartCoroutine (PlaySound (t3_2, limit));
			break;
		case 12:
			StartCoroutine (PlaySound (t10_1, limit));
			break;

		}
	}

	private IEnumerator PlaySound (AudioClip clip)
	{
		// Same flow as the two-argument overload below with a fixed limit of 2, except that
		// AudioPooler is not checked for null first.
		if (PlayerPrefs.GetInt ("MusicSound") == 0 && !ValriroUtil.isAudioExit (clip.name, 2)) {
			GameObject go = ObjectPoolerManager.Instance.AudioPooler.GetPooledObject ();
			go.SetActive (true);
			// The pooled object takes the clip's name, which is the same string passed to
			// isAudioExit before any clip is played.
			go.name = clip.name;
			AudioSource au = go.GetComponent<AudioSource> ();
			au.PlayOneShot (clip);
			yield return new WaitForSeconds (clip.length);
			go.SetActive (false);
		}
	}

	private IEnumerator PlaySound (AudioClip clip, int limit)
	{
		// Short-circuit order keeps GetPooledObject from being reached when AudioPooler is null.
		if (PlayerPrefs.GetInt ("MusicSound") == 0 && ObjectPoolerManager.Instance.AudioPooler != null && !ValriroUtil.isAudioExit (clip.name, limit)) {           
			GameObject go = ObjectPoolerManager.Instance.AudioPooler.GetPooledObject ();
			go.SetActive (true);
			go.name = clip.name;
			AudioSource au = go.GetComponent<AudioSource> ();
			au.PlayOneShot (clip);
			yield return new WaitForSeconds (clip.length);
			go.SetActive (false);
		}
	}


}

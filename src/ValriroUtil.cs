/*
 * Static LINQ helpers that query the scene. They filter the direct children of the Enemies object,
 * or of a given object, by active state, name or Enemy health, and count active pooled copies of a
 * sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ValriroUtil {

	public static bool isEnemyEmpty() {
		List<GameObject> listGO = GameObject.Find ("Enemies").transform.Cast<Transform> ().Select (x => x.gameObject).Where (x => x.activeSelf && x.GetComponent<Enemy> ().curHeath > 0).ToList ();
		return listGO.Count () == 0 ? true : false;
	}

	/// <summary>
	/// Unlike isEnemyEmpty, this counts active enemies with zero health too.
	/// </summary>
	public static bool isEnemyEmpty2() {
		List<GameObject> listGO = GameObject.Find ("Enemies").transform.Cast<Transform> ().Select (x => x.gameObject).Where (x => x.activeSelf).ToList ();
		return listGO.Count () == 0 ? true : false;
	}

	public static void destroyEnemies() {
		// The list is built before the loop, so disabling enemies does not change what is
		// iterated.
		List<GameObject> listGO = GameObject.Find ("Enemies").transform.Cast<Transform> ().Select (x => x.gameObject).Where (x => x.activeSelf && x.GetComponent<Enemy> ().curHeath > 0).ToList ();
		for (int i = 0; i < listGO.Count; i++) {
			listGO [i].GetComponent<Enemy> ().disable ();
		}
	}

	public static bool isAudioExit(string soundName, int limit) {
		// A limit of 0 always returns true.
		var listGO = ObjectPoolerManager.Instance.AudioPooler.PooledObjects.Where (x => x.activeSelf && x.name.Equals (soundName)).ToList ();
		if (listGO.Count >= limit) {
			return true;
		}
		return false;
	}

	public static int Listchild(GameObject go, string name) {
		List<GameObject> listGO = go.transform.Cast<Transform> ().Select (x => x.gameObject).Where (x => x.activeSelf && x.name.Equals(name)).ToList ();
		return listGO.Count ();
	}

	public static List<GameObject> Listchild(GameObject go) {
		List<GameObject> listGO = go.transform.Cast<Transform> ().Select (x => x.gameObject).Where (x => x.activeSelf).ToList ();
		return listGO;
	}
}

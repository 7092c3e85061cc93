using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive copies of one prefab under a parent and hands them out active; when every copy is
/// in use the pool grows by one.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
	public GameObject PooledObject;
	public List<GameObject> PooledObjects;
	Transform parent;

	public void Initialize (Transform parent)
	{
		this.parent = parent;
		PooledObjects = new List<GameObject> ();
		for (int i = 0; i < 5; i++) {
			addPooledObject ();
		}
	}

	public GameObject GetPooledObject ()
	{
		GameObject go = PooledObjects.Find (x => !x.activeSelf);
		if (go == null) {
			go = addPooledObject ();
		}
		go.SetActive (true);
		return go;
	}

	GameObject addPooledObject ()
	{
		GameObject go = Instantiate (PooledObject, Vector3.zero, Quaternion.identity) as GameObject;
		go.SetActive (false);
		go.transform.parent = parent;
		PooledObjects.Add (go);
		return go;
	}
}

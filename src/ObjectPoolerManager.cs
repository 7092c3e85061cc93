/*
 * Creates the object pools at startup and publishes this component as the static Instance. Awake
 * finds the "ObjectPooler" scene object first, because initData parents every new pool under it.
 * initData then builds an audio pool, one pool per enemy slot and one per effect slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolerManager : MonoBehaviour {

	public List<ObjectPooler> enemiesPooler;
	public List<GameObject> enemiesPrefab;
		
	public List<ObjectPooler> effectPooler;
	public List<GameObject> effectPrefab;

	public ObjectPooler AudioPooler;
	public GameObject AudioPrefab;

	public static ObjectPoolerManager Instance{get;private set;}

	private Transform parent;
	void Awake()
	{
		parent = GameObject.Find("ObjectPooler").transform;
		Instance = this;
		initData();
	}

	public void initData()
	{
		GameObject item = null;	

		item = new GameObject("AudioBooler");
		AudioPooler = item.AddComponent<ObjectPooler>();
		AudioPooler.PooledObject = AudioPrefab;
		item.transform.parent = parent;
		AudioPooler.Initialize(parent);

		// List slots are replaced with new components, so each prefab list needs at least as many
		// entries as its pooler list. Enemy pools receive the "Enemies" transform instead of
		// parent.
		for(int i=0;i<enemiesPooler.Count;i++)
		{
			item = new GameObject("enemiesPooler"+i);
			enemiesPooler[i] = item.AddComponent<ObjectPooler>();
			enemiesPooler[i].PooledObject = enemiesPrefab[i];
			item.transform.parent = parent;
			enemiesPooler[i].Initialize(GameObject.Find("Enemies").transform);
		}

		for(int i=0;i<effectPooler.Count;i++)
		{
			item = new GameObject("effectPooler"+i);
			effectPooler[i] = item.AddComponent<ObjectPooler>();
			effectPooler[i].PooledObject = effectPrefab[i];
			item.transform.parent = parent;
			effectPooler[i].Initialize(parent);
		}
	}

}

/*
 * Applies a tower's hit to each Enemy-tagged collider that enters this trigger, choosing the
 * behavior by this object's name. Before calling Enemy.setAttack, most cases attach a pooled hit
 * effect to the enemy, but only when the enemy would survive the hit. The Radar and ExplosionIce
 * cases take their TowerModel from mTower's TowerRange instead of mModel.
 */
using UnityEngine;

public class EffectAria : MonoBehaviour
{
	public GameObject mTower;
	public TowerModel mModel;

	void OnTriggerEnter (Collider col)
	{
		if (col.tag.Equals ("Enemy")) {
			Vector3 explosionPosition = col.transform.position;
			GameObject go = null;

			switch (transform.name) {
			case "Thuder(Clone)":
				// The effect check runs before setAttack, so it compares the enemy's health before
				// this hit. Effects are also skipped when sQuality is 0.
				if (Global.sQuality > 0 && !isEnemyDeath (col.gameObject, mModel)) {
					go = ObjectPoolerManager.Instance.effectPooler [6].GetPooledObject ();
					go.transform.parent = col.transform;
					go.transform.position = explosionPosition;
				}
				col.GetComponent<Enemy> ().setAttack (mModel);
				break;
			case "Fire(Clone)":
				if (Global.sQuality > 0 && !isEnemyDeath (col.gameObject, mModel)) {
					go = ObjectPoolerManager.Instance.effectPooler [7].GetPooledObject ();
					go.transform.parent = col.transform;
					go.transform.position = explosionPosition;
				}
				col.GetComponent<Enemy> ().setAttack (mModel);
				break;
			case "Acid(Clone)":
				// Acid ignores sQuality and passes the enemy and model to EnemyEffect.acidDame on
				// the spawned effect.
				if (!isEnemyDeath (col.gameObject, mModel)) {
					go = ObjectPoolerManager.Instance.effectPooler [8].GetPooledObject ();
					go.transform.parent = col.transform;
					go.transform.position = explosionPosition;
				
					EnemyEffect e = go.GetComponent<EnemyEffect> ();
					e.acidDame (col.gameObject, mModel);
				}
				col.GetComponent<Enemy> ().setAttack (mModel);
				break;
			case "Radar _signal2":
				if (Global.sQuality > 0 && !isEnemyDeath (col.gameObject, mTower.GetComponent<TowerRange> ().mModel)) {
					go = ObjectPoolerManager.Instance.effectPooler [9].GetPooledObject ();
					go.transform.parent = col.transform;
					go.transform.position = explosionPosition;
				}
				col.GetComponent<Enemy> ().setAttack (mTower.GetComponent<TowerRange> ().mModel);
				break;
			case "ExplosionIce":
				if (Global.sQuality > 0 && !isEnemyDeath (col.gameObject, mTower.GetComponent<TowerRange> ().mModel)) {
					go = ObjectPoolerManager.Instance.effectPooler [5].GetPooledObject ();
					go.transform.parent = col.transform;
					go.transform.position = explosionPosition;
				}
				col.GetComponent<Enemy> ().setAttack (mTower.GetComponent<TowerRange> ().mModel);
				break;
			case "Canon(Clone)":
				col.GetComponent<Enemy> ().setAttack (mModel);
				break;
			case "Flasma(Clone)":
				col.GetComponent<Enemy> ().setAttack (mModel);
				break;
			}
		}
	}

	static bool isEnemyDeath (GameObject go, TowerModel model)
	{
		// An enemy counts as dead when model is null or when its curHeath does not exceed
		// model.damage. For example, curHeath 10 against damage 10 returns true.
		if (model != null && go.GetComponent<Enemy> ().curHeath > model.damage) {
			return false;
		}

		return true;
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// The acid effect on an enemy: while the effect stays active the enemy loses the acid damage of the
/// tower's level every second.
/// </summary>
public class EnemyEffect : MonoBehaviour
{
	public void acidDame (GameObject enemy, TowerModel model)
	{
		TowerModel acid = new TowerModel ();
		acid.state = model.state;
		acid.level = model.level;
		acid.damage = Global.sAcidDamage [model.level - 1];
		StartCoroutine (burn (enemy.GetComponent<Enemy> (), acid));
	}

	// Deactivating this effect, or the enemy it hangs on, stops the coroutine.
	IEnumerator burn (Enemy enemy, TowerModel acid)
	{
		yield return new WaitForSeconds (1f);
		while (enemy.gameObject.activeSelf && enemy.curHeath > 0) {
			enemy.setAttack (acid);
			yield return new WaitForSeconds (1f);
		}
	}
}

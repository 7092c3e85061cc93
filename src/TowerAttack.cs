using UnityEngine;

/// <summary>
/// One shot of a tower. An attack part that carries an EffectAria is copied and the copy flies to the
/// enemy, where the EffectAria deals the hit; any other attack part hits at once.
/// </summary>
public class TowerAttack : MonoBehaviour
{
	float speed = 30;
	GameObject enemy;

	public static void InitAttack (TowerModel model, GameObject attack, GameObject enemy)
	{
		AudioManager.Instance.PlayTowerInit (model.state);
		// Fire and acid loop FlameSound, the laser LaserSound, until TowerRange.turnOffWeapon stops them.
		if (PlayerPrefs.GetInt ("MusicSound") == 0 && (model.state == 3 || model.state == 6 || model.state == 8)) {
			GameObject.Find ("MainSound").transform.GetChild (model.state == 3 ? 2 : 1).gameObject.SetActive (true);
		}
		if (attack.GetComponent<EffectAria> () != null) {
			GameObject go = Instantiate (attack, attack.transform.position, attack.transform.rotation) as GameObject;
			go.GetComponent<EffectAria> ().mModel = model;
			go.AddComponent<TowerAttack> ().enemy = enemy;
		} else {
			enemy.GetComponent<Enemy> ().setAttack (model);
			showBeam (attack.transform, enemy);
			// The level-3 laser has a second beam on weapon child 3.
			if (model.state == 3 && model.level == 3) {
				showBeam (attack.transform.parent.GetChild (3), enemy);
			}
		}
	}

	static void showBeam (Transform from, GameObject enemy)
	{
		LineRenderer line = from.GetComponent<LineRenderer> ();
		if (line != null) {
			line.enabled = true;
			line.SetPosition (0, from.position);
			line.SetPosition (1, enemy.transform.position);
		}
	}

	void Update ()
	{
		if (!enemy.activeSelf || enemy.GetComponent<Enemy> ().curHeath <= 0) {
			Destroy (gameObject);
		} else {
			transform.position = Vector3.MoveTowards (transform.position, enemy.transform.position, speed * Time.deltaTime);
		}
	}

	// The EffectAria beside this script deals the hit; the shot is removed at the end of the frame.
	void OnTriggerEnter (Collider col)
	{
		if (col.tag.Equals ("Enemy")) {
			Destroy (gameObject);
		}
	}
}

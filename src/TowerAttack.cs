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
		if (attack.GetComponent<EffectAria> () != null) {
			GameObject go = Instantiate (attack, attack.transform.position, attack.transform.rotation) as GameObject;
			go.GetComponent<EffectAria> ().mModel = model;
			go.AddComponent<TowerAttack> ().enemy = enemy;
		} else {
			enemy.GetComponent<Enemy> ().setAttack (model);
			LineRenderer line = attack.GetComponent<LineRenderer> ();
			if (line != null) {
				line.enabled = true;
				line.SetPosition (0, attack.transform.position);
				line.SetPosition (1, enemy.transform.position);
			}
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

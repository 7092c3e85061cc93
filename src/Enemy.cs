using UnityEngine;

/// <summary>
/// One enemy on the path: walks Map.mLinePoses, loses health to tower hits and pays its price when
/// killed; one that gets through costs 1 health. Its leaving play can end the level.
/// </summary>
public class Enemy : MonoBehaviour
{
	public Transform heathBar;
	public float curHeath;
	public int nextPos;
	public EnemyModel mModel;
	float speed;
	float heathMax;
	float barSize;
	float frezeRate = 1;
	float frezeEnd;

	void Awake ()
	{
		barSize = heathBar.localScale.x;
	}

	/// <summary>
	/// isEmpty true starts a new enemy of the model's level at the start of the path; false puts back
	/// a saved enemy.
	/// </summary>
	public void setState (EnemyModel model, bool isEmpty)
	{
		mModel = new EnemyModel ();
		mModel.level = model.level;
		heathMax = Global.sEnemyHeath [model.level - 1];
		speed = Global.sEnemySpeed [model.level - 1];
		frezeEnd = 0;
		if (isEmpty) {
			curHeath = heathMax;
			nextPos = 1;
			transform.position = Map.mLinePoses [0];
			updateBar (barSize);
		} else {
			curHeath = model.heathSave;
			nextPos = model.nextPos;
			transform.position = new Vector3 (model.posX, model.posY, model.posZ);
			updateBar (model.heathBarSize);
		}
	}

	void Update ()
	{
		Vector3 target = Map.mLinePoses [nextPos];
		Vector3 way = target - transform.position;
		float distance = way.magnitude;
		float step = speed * Time.deltaTime;
		if (Time.time < frezeEnd) {
			step *= frezeRate;
		}
		if (distance > 0) {
			transform.rotation = Quaternion.LookRotation (way);
		}
		transform.position = Vector3.MoveTowards (transform.position, target, step);
		if (distance <= step) {
			nextPos++;
			if (nextPos >= Map.mLinePoses.Count) {
				escape ();
			}
		}
	}

	public void setAttack (TowerModel model)
	{
		if (curHeath <= 0) {
			return;
		}
		curHeath -= model.damage;
		// Only the freezing tower (state 9) slows.
		if (model.state == 9) {
			frezeRate = Global.sFrezeTime [model.level - 1];
			frezeEnd = Time.time + 2f;
		}
		if (curHeath <= 0) {
			death ();
		} else {
			updateBar (barSize * curHeath / heathMax);
		}
	}

	public void setDeath ()
	{
		if (curHeath > 0) {
			death ();
		}
	}

	public void disable ()
	{
		leave ();
	}

	void updateBar (float size)
	{
		mModel.heathBarSize = size;
		Vector3 scale = heathBar.localScale;
		scale.x = size;
		heathBar.localScale = scale;
	}

	void death ()
	{
		curHeath = 0;
		Global.sPrice += Global.sEnemyPrice [mModel.level - 1];
		GameObject.Find ("Script").GetComponent<InitCanvas> ().updatePrice (3);
		AudioManager.Instance.PlayGEDeath (mModel.level);
		ObjectPoolerManager.Instance.effectPooler [4].GetPooledObject ().transform.position = transform.position;
		leave ();
	}

	void escape ()
	{
		if (Global.sHeath > 0) {
			Global.sHeath--;
			GameObject.Find ("Script").GetComponent<InitCanvas> ().updatePrice (2);
			if (Global.sHeath == 0) {
				Global.sIsWin = false;
				GameObject.Find ("Script").GetComponent<InitCanvas> ().showResult ();
			}
		}
		leave ();
	}

	void leave ()
	{
		gameObject.SetActive (false);
		if (!Global.sIsWin && Global.sIsLastEnemy && Global.sHeath > 0 && ValriroUtil.isEnemyEmpty ()) {
			Global.sIsWin = true;
			GameObject.Find ("Script").GetComponent<InitCanvas> ().showResult ();
		}
	}
}

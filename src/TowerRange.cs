/*
 * Drives a tower's targeting from physics trigger callbacks. The first live Enemy-tagged collider
 * staying in range becomes the target, and the weapon turns toward it. Shots are fired through
 * TowerAttack.InitAttack, no sooner than timeAttack seconds apart. The integer state picks the
 * tower type, which decides which weapon child objects are toggled, aimed and fired. Update and
 * OnTriggerExit drop the target, and TurretShutdown resets per-type visuals. The TowerModel built
 * in Start carries the level, state, speed and the damage looked up from Global.sTowerDamages.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TowerRange : MonoBehaviour {

	public int state;
	public int level = 1;
	public GameObject weapon;
	private GameObject enemy;
	public float timeAttack = 0;
	private float curTime = 0;

	public TowerModel mModel;

	void Start() {
		curTime = Time.time;
		mModel = new TowerModel ();
		mModel.level = level;
		mModel.state = state;
		mModel.speed = timeAttack;
		// state and level are 1-based here, so both must be at least 1 to index the table.
		mModel.damage = Global.sTowerDamages [state - 1][level-1];

		// Doubles whatever scale the object has when Start runs.
		transform.localScale = transform.localScale * 2;
	}

	void Update() {
		if (enemy != null) {
			// Catches a target that is deactivated or dies without ever leaving the trigger.
			if (!enemy.activeSelf || enemy.GetComponent<Enemy> ().curHeath <= 0) {
				TurretShutdown ();
			}
		}
	}

	void DetectTarget(Collider col) {
		// The current target is kept until it is cleared or deactivated; only then can another
		// collider take over.
		if (enemy == null || !enemy.activeSelf) {
			enemy = col.gameObject;
			// For state 7, the sound plays on acquiring a target only while the charge particle is
			// below the firing size of 5.
			if (mModel != null && mModel.state == 7) {
				if (weapon.transform.GetChild (0).GetChild (0).GetComponent<ParticleSystem> ().startSize < 5) {
					AudioManager.Instance.PlayTowerInit (12);
				}
			}
		}
	}

	void MoveToTarget() {
		// State 10 towers never rotate their weapon.
		if (enemy && state != 10) {
			var targetPoint = enemy.transform.position;
			Quaternion currentRot = weapon.transform.rotation;
			Quaternion rot = Quaternion.LookRotation ((targetPoint - weapon.transform.position).normalized);
			// The factor deltaTime*10 eases a tenth of the remaining turn per step when deltaTime
			// is 0.01.
			currentRot = Quaternion.Slerp (currentRot, rot, Time.deltaTime * 10f);
			// State 5 copies the x and z quaternion components from the tower's own rotation into
			// the eased one.
			if (state == 5) {
				currentRot.x = transform.rotation.x;
				currentRot.z = transform.rotation.z;
				weapon.transform.rotation = currentRot;
			} else {
				weapon.transform.rotation = currentRot;
			}
		}
	}

	void TurretShutdown() {
		enemy = null;
		// State 2 re-shows the parent's first child, states 3, 6 and 8 switch their effects off,
		// and state 7 re-shows the charge particle object.
		if (state == 2) {
			weapon.transform.parent.GetChild (0).gameObject.SetActive (true);
		} else if (state == 3) {
			turnOffWeapon ();
		} else if (state == 6 || state == 8) {
			turnOffWeapon ();
		} else if (state == 7) {
			weapon.transform.GetChild(0).GetChild(0).gameObject.SetActive (true);
		}
	}

	void turnOffWeapon() {
		if (state == 6 || state == 8) {
			// Needs an active scene object named MainSound, because Find returns null when none
			// exists.
			GameObject.Find ("MainSound").transform.GetChild(1).gameObject.SetActive (false);
			weapon.transform.GetChild (1).gameObject.SetActive (false);
		} else if (state == 3) {
			GameObject.Find ("MainSound").transform.GetChild(2).gameObject.SetActive (false);
			weapon.transform.GetChild (2).gameObject.SetActive (false);
			weapon.transform.GetChild (0).GetComponent<LineRenderer>().enabled = false;
			// Level-3 state-3 towers have a second beam at children 3 and 4, which is switched off
			// as well.
			if (level == 3) {
				weapon.transform.GetChild (4).gameObject.SetActive (false);
				weapon.transform.GetChild (3).GetComponent <LineRenderer> ().enabled = false;
			}
		}
	}

	void OnTriggerStay(Collider col) {
		if (col.tag.Equals ("Enemy")) {
			if (col.GetComponent<Enemy> ().curHeath > 0) {
				DetectTarget (col);
				// Only the target's stay aims and fires, so more enemies in range change neither pace.
				if (col.gameObject == enemy) {
					MoveToTarget ();
					UpdateWeapon ();
				}
			}
		}
	}

	void OnTriggerExit(Collider col) {
		// Only the current target leaving causes a shutdown; other enemies exiting are ignored.
		if (col.tag.Equals ("Enemy") && col.gameObject == enemy) {
			TurretShutdown ();
		}
	}

	void UpdateWeapon() {
		// timeAttack is the number of seconds between shots. With 0, it fires on each of the
		// target's trigger-stay calls.
		if (Time.time - curTime >= timeAttack) {
			// Each branch picks the transform the attack starts from; state 9 moves from the
			// nested child to child 0 once level reaches 4.
			Transform attack = null;
			if (state == 2) {
				attack = weapon.transform;
				// State 2 schedules its shot effects to turn off 0.2 seconds after firing.
				StartCoroutine (turnoffWeapon (0.2f));
			} else if (state == 3) {
				attack = weapon.transform.GetChild(0);
				weapon.transform.GetChild (2).gameObject.SetActive (true);
				if (level == 3) {
					weapon.transform.GetChild (4).gameObject.SetActive (true);
				}
				var targetPoint = enemy.transform.position;
				// State 3 moves its impact objects onto the target on every shot.
				weapon.transform.GetChild (2).position = targetPoint;
				if (level == 3) {
					weapon.transform.GetChild (4).position = targetPoint;
				}
			} else if (state == 4) {
				attack = weapon.transform;
			} else if (state == 5 || (state == 9 && level <= 3) ) {
				attack = weapon.transform.GetChild (0).GetChild (0);
			} else if (state == 6 || state == 8 || (state == 9 && level >= 4)  || state == 10) {
				weapon.transform.GetChild (1).gameObject.SetActive (true);
				attack = weapon.transform.GetChild(0);
				if (state == 10) {
					// State 10 keeps child 1 active for 4.75 seconds after each shot.
					StartCoroutine (turnoffWeapon (4.75f));
				}
			} else {
				attack = weapon.transform.GetChild(0);
			}
			// State 7 fires only once its charge has grown to 5, then resets it to 0. At 0.25 per
			// second, that takes about 20 seconds with the target in range.
			if (state != 7 || (state == 7 && attack.GetChild(0).GetComponent<ParticleSystem> ().startSize >= 5)) {
				TowerAttack.InitAttack (mModel, attack.gameObject, enemy);
				if (state == 7) {
					attack.GetChild (0).GetComponent<ParticleSystem> ().startSize = 0;
				}
			}
			// The timer restarts after every elapsed interval, even when state 7 held its shot for
			// lack of charge.
			curTime = Time.time;
		}
		// With timeAttack 2, this re-shows the parent's first child one second after each shot.
		if (state == 2 && Time.time - curTime >= timeAttack/2) {
			var attack = weapon.transform;
			attack.parent.GetChild (0).gameObject.SetActive (true);
		} else if (state == 7) {
			if (weapon.transform.GetChild (0).GetChild (0).GetComponent<ParticleSystem> ().startSize < 7) {
				weapon.transform.GetChild (0).GetChild (0).GetComponent<ParticleSystem> ().startSize += Time.deltaTime * 0.25f;
			}
		}
	}

	IEnumerator turnoffWeapon(float time) {
		yield return new WaitForSeconds (time);
		// The state is read when the delay ends, not when the coroutine was started.
		if (state == 2) {
			weapon.transform.parent.GetChild (0).gameObject.SetActive (false);
			weapon.GetComponent <LineRenderer>().enabled = false;
		} else if (state == 10) {
			weapon.transform.GetChild (1).gameObject.SetActive (false);
		}
	}
}

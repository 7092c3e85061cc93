// The host's part for scene "Main": in Unity the scene and its prefabs are asset files; here they are
// built in code and handed to the stand-in. Layout and field values only, no game logic. Art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

public static class MainScene
{
	public static readonly string[] towerNames = { "Machinegun", "Testla", "Laser", "Rocket", "Cannon", "Fire", "Plasma", "Acid", "Crystal", "Radar" };
	static readonly float[] timeAttack = { 0.3f, 1f, 0.5f, 1.5f, 2f, 0.5f, 1f, 1f, 1f, 5f };
	static readonly string[] effectNames = { "BuildFx", "Firework", "SellFx", "StrikeFx", "DeathFx", "IceHit", "ThunderHit", "FireHit", "AcidFx", "RadarHit" };
	/// <summary>The path in walking order.</summary>
	public static readonly Vector3[] path = {
		new Vector3 (-50, 0, 0), new Vector3 (-20, 0, 0), new Vector3 (-20, 0, 20),
		new Vector3 (20, 0, 20), new Vector3 (20, 0, 0), new Vector3 (50, 0, 0)
	};
	public static readonly Vector3[] bases = {
		new Vector3 (-35, 0, 8), new Vector3 (-10, 0, 10), new Vector3 (0, 0, 28),
		new Vector3 (10, 0, 10), new Vector3 (30, 0, 8), new Vector3 (35, 0, -8)
	};

	public static void Register ()
	{
		Engine.RegisterScene ("Main", build);
	}

	static GameObject node (string name, GameObject parent, bool active = true)
	{
		var go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		go.SetActive (active);
		return go;
	}

	static GameObject ui (string name, GameObject parent, bool active = true)
	{
		GameObject go = node (name, parent, active);
		go.AddComponent<RectTransform> ();
		return go;
	}

	static Text text (string name, GameObject parent, bool active = true)
	{
		GameObject go = ui (name, parent, active);
		go.AddComponent<Animator> ();
		return go.AddComponent<Text> ();
	}

	static PointerListener button (string name, GameObject parent, int state)
	{
		GameObject go = ui (name, parent);
		go.AddComponent<Image> ();
		go.AddComponent<Button> ();
		var listener = go.AddComponent<PointerListener> ();
		listener.state = state;
		return listener;
	}

	static AudioSource source (string name, GameObject parent, bool active)
	{
		var audio = node (name, parent, active).AddComponent<AudioSource> ();
		audio.clip = AudioClip.Create (name, 44100, 1, 44100, false);
		audio.playOnAwake = true;
		return audio;
	}

	static Sprite sprite (string name)
	{
		return new Sprite { name = name };
	}

	static void build ()
	{
		var script = new GameObject ("Script");
		script.AddComponent<Global> ();
		script.AddComponent<Init> ();
		script.AddComponent<InitMap> ();
		var canvas = script.AddComponent<InitCanvas> ();
		var drag = script.AddComponent<DrapDropController> ();

		var fps = new GameObject ("FPSController");
		fps.transform.position = new Vector3 (0, 50, 0);
		GameObject cam = node ("Main Camera", fps);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraShake> ();

		// InitCanvas reads the markers from the last child to the first.
		var lines = new GameObject ("Path");
		for (int i = path.Length - 1; i >= 0; i--) {
			GameObject point = node ("Line" + i, lines);
			point.tag = "Line";
			point.transform.position = path [i];
		}

		var map = new GameObject ("Map");
		node ("Ground", map);
		node ("Props", map);
		GameObject baseList = node ("Bases", map);
		for (int i = 0; i < bases.Length; i++) {
			GameObject towerBase = node ("Base" + (i + 1), baseList);
			towerBase.layer = LayerMask.NameToLayer ("TowerBase");
			towerBase.transform.position = bases [i];
			towerBase.AddComponent<SphereCollider> ().radius = 2;
			node ("BaseModel", towerBase);
		}
		node ("Details", new GameObject ("Root"));
		new GameObject ("Enemies");

		var mainSound = new GameObject ("MainSound");
		source ("TeslaSound", mainSound, false);
		source ("FlameSound", mainSound, false);
		source ("LaserSound", mainSound, false);
		AudioSource music = source ("MusicSound", mainSound, true);

		var audio = new GameObject ("AudioManager").AddComponent<AudioManager> ();
		foreach (var field in typeof(AudioManager).GetFields ()) {
			if (field.FieldType == typeof(AudioClip))
				field.SetValue (audio, AudioClip.Create (field.Name, 22050, 1, 44100, false));
		}
		audio.effect = new List<AudioClip> ();
		for (int i = 1; i <= 4; i++)
			audio.effect.Add (AudioClip.Create ("effect" + i, 44100, 1, 44100, false));
		audio.enemy = new List<AudioClip> ();
		for (int i = 0; i < 16; i++)
			audio.enemy.Add (AudioClip.Create ((i < 8 ? "enemy" : "enemyDeath") + (i % 8 + 1), 44100, 1, 44100, false));
		audio.background = music;
		audio.randomGhost = source ("Ghost", audio.gameObject, true);
		audio.randomGhost.playOnAwake = false;

		var pooler = new GameObject ("ObjectPooler").AddComponent<ObjectPoolerManager> ();
		pooler.AudioPrefab = Engine.Prefab (new GameObject ("Audio"));
		pooler.AudioPrefab.AddComponent<AudioSource> ();
		pooler.enemiesPrefab = new List<GameObject> ();
		pooler.enemiesPooler = new List<ObjectPooler> ();
		for (int i = 1; i <= 8; i++) {
			var enemy = new GameObject ("Enemy" + i);
			enemy.tag = "Enemy";
			enemy.AddComponent<SphereCollider> ().radius = 1;
			enemy.AddComponent<Rigidbody> ();
			enemy.AddComponent<Enemy> ().heathBar = node ("HealthBar", enemy).transform;
			pooler.enemiesPrefab.Add (Engine.Prefab (enemy));
			pooler.enemiesPooler.Add (null);
		}
		pooler.effectPrefab = new List<GameObject> ();
		pooler.effectPooler = new List<ObjectPooler> ();
		foreach (string name in effectNames) {
			var effect = new GameObject (name);
			effect.AddComponent<ParticleSystem> ();
			effect.AddComponent<AutoDisable> ().time = name == "AcidFx" ? 3.5f : 1;
			pooler.effectPrefab.Add (Engine.Prefab (effect));
			pooler.effectPooler.Add (null);
		}
		pooler.effectPrefab [1].AddComponent<EffectExplosion> ();
		pooler.effectPrefab [3].AddComponent<ParticleSystemMultiplier> ();
		pooler.effectPrefab [3].AddComponent<ExplosionPhysicsForce> ();
		pooler.effectPrefab [8].AddComponent<EnemyEffect> ();

		for (int state = 1; state <= 10; state++) {
			for (int level = 1; level <= Global.sTowerPrice [state - 1].Length; level++)
				Engine.AddResource ("Prefab/Tower/" + towerNames [state - 1] + "/" + level, tower (state, level));
		}

		var screen = new GameObject ("Canvas");
		screen.AddComponent<RectTransform> ();
		GameObject floats = ui ("Floats", screen);
		for (int i = 1; i <= 3; i++) {
			Text floating = text ("Float" + i, floats, false);
			floating.gameObject.AddComponent<AnimationDynamic> ();
			floating.gameObject.AddComponent<AutoDisable> ().time = 1;
		}

		GameObject option = ui ("TowerOption", screen, false);
		text ("TowerLevel", option);
		foreach (string name in new[] { "Upgrade", "Sell" }) {
			PointerListener b = button (name, option, name == "Upgrade" ? 1 : 2);
			ui (name + "Icon", b.gameObject);
			text (name + "Price", ui (name + "Box", b.gameObject));
		}

		GameObject towerPanel = ui ("TowerPanel", screen, false);
		towerPanel.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width, 150);
		drag.mTowerSprite = new List<Sprite> ();
		for (int i = 0; i < 10; i++) {
			int state = Global.getTowerState (i + 1, true);
			string kind = towerNames [state - 1];
			GameObject b = ui ("Buy" + kind, towerPanel);
			b.transform.position = new Vector3 (64 + i * 128, 75, 0);
			b.AddComponent<Image> ();
			b.AddComponent<Button> ().onClick.AddListener (() => canvas.clickTower (state));
			ui ("Icon" + kind, b);
			text ("Price" + kind, ui ("PriceBox" + kind, b));
			ui ("Lock" + kind, b);
			ui ("Power" + kind, b, false);
			drag.mTowerSprite.Add (sprite (towerNames [i]));
		}

		GameObject pause = ui ("PauseMenu", screen, false);
		button ("Resume", pause, 6);
		button ("Restart", pause, 7);
		button ("Store", pause, 8);
		canvas.txQuality = text ("QualityText", button ("Quality", pause, 9).gameObject);
		button ("Home", pause, 10);
		canvas.imgMusic = ui ("MusicIcon", button ("Music", pause, 11).gameObject).AddComponent<Image> ();
		canvas.imgSound = ui ("SoundIcon", button ("Sound", pause, 12).gameObject).AddComponent<Image> ();

		GameObject hud = ui ("HUD", screen);
		GameObject top = ui ("Top", hud);
		foreach (string name in new[] { "Wave", "Health", "Coins", "Diamonds" }) {
			GameObject box = ui (name + "Box", top);
			ui (name + "Icon", box);
			text (name, box);
		}
		button ("Strike", hud, 3);
		canvas.imgForward = button ("Fast", hud, 4).GetComponent<Image> ();
		canvas.imgPause = button ("Pause", hud, 5).GetComponent<Image> ();

		GameObject result = ui ("Result", screen, false);
		button ("Next", ui ("WinButtons", result), 14);
		button ("Retry", ui ("LoseButtons", result), 7);
		text ("ResultText", ui ("Title", result));
		ui ("Frame", result);
		text ("SaveMeText", button ("SaveMe", result, 13).gameObject);
		for (int i = 1; i <= 3; i++)
			ui ("Star" + i, result).AddComponent<Image> ().color = Color.black;
		ui ("BonusAnchor", screen).transform.position = new Vector3 (640, 600, 0);

		canvas.txtAlert = text ("Alert", screen, false);
		canvas.txtAlert.gameObject.AddComponent<ALertText> ();
		canvas.txtAlert.gameObject.AddComponent<AutoDisable> ();
		canvas.txtGuild = text ("Guide", screen, false);
		canvas.imgGuild = ui ("GuideHand", screen, false).AddComponent<Image> ();

		canvas.pnTop = top.transform;
		canvas.pnTower = towerPanel.transform;
		canvas.pnResult = result.transform;
		canvas.sPause = sprite ("pause");
		canvas.sPlay = sprite ("play");
		canvas.lines = lines;
		canvas.mPosGuild = baseList.transform.GetChild (0);
		foreach (PointerListener b in screen.transform.GetComponentsInChildren<PointerListener> (true)) {
			b.imgForward = canvas.imgForward;
			b.btnPause = canvas.imgPause;
			b.sPause = canvas.sPause;
			b.sPlay = canvas.sPlay;
		}
		drag.pnTower = towerPanel;
		drag.pnTowerOption = option;
		drag.bannerPre = Engine.Prefab (new GameObject ("Flag"));
	}

	/// <summary>
	/// [0] model holding the weapon, [1] range. The weapon's children are the parts that TowerRange
	/// switches for each state; parts that fly to the enemy carry an EffectAria and a trigger.
	/// </summary>
	static GameObject tower (int state, int level)
	{
		var root = new GameObject (level.ToString ());
		GameObject model = node ("Model", root);
		node ("Head", model);
		GameObject weapon = node (state == 4 ? "Thuder" : "Weapon", model);
		GameObject range = node ("Range", root);
		var towerRange = range.AddComponent<TowerRange> ();
		towerRange.state = state;
		towerRange.level = level;
		towerRange.timeAttack = timeAttack [state - 1];
		towerRange.weapon = weapon;
		range.AddComponent<MeshRenderer> ().enabled = false;
		var trigger = range.AddComponent<SphereCollider> ();
		trigger.radius = 5;
		trigger.isTrigger = true;

		GameObject gun = node (state == 6 ? "Fire" : state == 8 ? "Acid" : state == 7 ? "Flasma" : "Gun", weapon);
		GameObject muzzle = node (state == 5 ? "Canon" : "Muzzle", gun);
		GameObject fx = node (state == 9 ? "ExplosionIce" : state == 10 ? "Radar _signal2" : "Fx", weapon, false);
		node ("Hit", weapon, false);
		node ("Beam2", weapon).AddComponent<LineRenderer> ();
		node ("Hit2", weapon, false);
		if (state == 2)
			weapon.AddComponent<LineRenderer> ();
		if (state == 3)
			gun.AddComponent<LineRenderer> ();
		if (state == 7)
			muzzle.AddComponent<ParticleSystem> ().startSize = 5;
		GameObject shot = state == 4 ? weapon : state == 5 ? muzzle : state >= 6 && state <= 8 ? gun : state >= 9 ? fx : null;
		if (shot != null) {
			shot.AddComponent<EffectAria> ().mTower = range;
			var collider = shot.AddComponent<SphereCollider> ();
			collider.isTrigger = true;
			collider.radius = state >= 9 ? 10 : 0.5f;
		}
		return root;
	}
}

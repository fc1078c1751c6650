// Builds each level's objects in code, as Unity's scenes would hold them. Textures, clips and
// styles are blank placeholders named after the fields they fill.
using System;
using System.Reflection;
using UnityEngine;

public static class Levels {
	static readonly Type[] art = { typeof(Texture), typeof(GUIStyle), typeof(AudioClip), typeof(AnimationClip), typeof(Material) };

	// In build order: the menu is level 0.
	public static void Register() {
		// The list index is the level number that Application.LoadLevel(int) takes, so the order
		// of these Adds is the build order. Clearing first keeps a second call from doubling the
		// list.
		Engine.levels.Clear();
		Engine.levels.Add(("menu", Menu));
		// The game level is registered under the name "4", so LoadLevel("4") and LoadLevel(1) both
		// build it.
		Engine.levels.Add(("4", Game));
		Engine.levels.Add(("flight", Flight));
		Engine.levels.Add(("fx", Effects));
	}

	static GameObject Obj(string name, Vector3 at, GameObject parent = null) {
		var go = new GameObject(name);
		// The parent is set before localPosition, so `at` is relative to the parent. For example,
		// a parent at (0, 50, 0) with no rotation or scale and `at` (0, 2, 0) puts the child at
		// (0, 52, 0).
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = at;
		return go;
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) => Obj(name, new Vector3(x, y, z), parent);

	// Adds the component and fills its empty art fields with placeholders.
	static T Add<T>(GameObject go) where T : Component, new() {
		var c = go.AddComponent<T>();
		foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			// Only null fields are filled, so a value the component's own initializer set is kept.
			// A blank takes the field's name, so a null `clip` becomes a blank named "clip".
			if (f.GetValue(c) == null && Array.IndexOf(art, f.FieldType) >= 0) f.SetValue(c, Blank(f.FieldType, f.Name));
			// Only an array that already exists is filled; a null array fails the `is` test and
			// stays null. Its empty slots get the field name plus the index, for example "shots0"
			// and "shots1".
			if (f.GetValue(c) is AudioClip[] clips)
				for (int i = 0; i < clips.Length; i++) clips[i] ??= (AudioClip)Blank(typeof(AudioClip), f.Name + i);
		}
		return c;
	}

	static object Blank(Type type, string name) {
		var v = Activator.CreateInstance(type);
		// Every type in `art` except GUIStyle derives from UnityEngine.Object, so the else branch
		// only ever sees a GUIStyle.
		if (v is UnityEngine.Object o) o.name = name; else ((GUIStyle)v).name = name;
		return v;
	}

	/// <summary>
	/// The tag lets FindGameObjectWithTag("ishtehaar") reach the ads object.
	/// </summary>
	static void Ads() => Add<ads>(Obj("ads")).gameObject.tag = "ishtehaar";

	static void Menu() {
		var cam = Obj("Main Camera", 0, 1, -10);
		// Camera.main looks up the object tagged "MainCamera", so this tag is what makes the
		// camera found.
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<audio_controller>(cam);
		Ads();
		var m = Add<menu>(Obj("menu"));
		m.ppCanvas = Obj("ppCanvas", 0, 0, 0, m.gameObject);
		m.ppCanvas.SetActive(false);
		var show = Add<menu_control>(Obj("showcase"));
		show.one = Model("model_one");
		show.two = Model("model_two");
		show.three = Model("model_three");
		show.four = Model("model_four");
	}

	static GameObject Model(string name) {
		var go = Obj(name);
		Add<par_rotate>(go);
		Add<roro>(Obj(name + "_rotor", 0, 2, 0, go));
		// Prefab takes the model and its rotor child out of the scene list, so neither runs nor is
		// found by Find until a copy is instantiated.
		return Engine.Prefab(go);
	}

	/// <summary>
	/// The box is centred at y = -0.5 and is 1 high, so its top face is at -0.5 + 0.5 = 0. Having
	/// no Rigidbody, the ground only reports contacts with bodies.
	/// </summary>
	static void Ground() => Add<Collider>(Obj("ground", 0, -0.5f, 0)).size = new Vector3(4000, 1, 4000);

	static Rigidbody Body(GameObject go, bool gravity) {
		var body = Add<Rigidbody>(go);
		body.useGravity = gravity;
		return body;
	}

	static Collider Box<T>(GameObject go, float x, float y, float z) where T : Collider, new() {
		var box = Add<T>(go);
		box.size = new Vector3(x, y, z);
		return box;
	}

	static GameObject Explosion() {
		var go = Obj("explosion");
		Add<explosion_fix>(go);
		return Engine.Prefab(go);
	}

	static GameObject Bullet(string name) {
		var go = Obj(name);
		Add<bullet_sript>(go);
		Add<AudioSource>(go);
		Body(go, true);
		Box<Collider>(go, 1, 1, 2);
		return Engine.Prefab(go);
	}

	// An enemy helicopter with its body and rotor; the player seeks it by this name.
	static GameObject Enemy(Vector3 at, GameObject explosion, GameObject parent = null) {
		var e = Obj("dushman_ka_jahaz", at, parent);
		Add<dushman_helicopter>(e).exp = explosion;
		// Add has already filled `clip` with a blank named "clip"; this replaces it with a clip
		// named "dushman_hover".
		Add<Animation>(e).clip = new AnimationClip { name = "dushman_hover" };
		Box<CapsuleCollider>(e, 40, 10, 20);
		// With no gravity, the enemy stays at the height it was placed.
		Body(e, false);
		Add<roro>(Obj("dushman_rotor", 0, 2, 0, Obj("dushman_body", 0, 0, 0, e)));
		return e;
	}

	// The player with its body and two guns; controller or controller1 joins it.
	static T Player<T>(GameObject parent = null) where T : MonoBehaviour, new() {
		// The player starts 50 above the ground and is tagged "myc".
		var player = Obj("player", 0, 50, 0, parent);
		player.tag = "myc";
		var c = Add<T>(player);
		Add<AudioSource>(player);
		Body(player, false);
		Box<Collider>(player, 4, 3, 8);
		var body = Obj("body", 0, 0, 0, player);
		Obj("rite_gun", 2, 0, 2, body);
		Obj("left_gun", -2, 0, 2, body);
		return c;
	}

	static void Game() {
		Ads();
		Ground();
		var c = Player<controller>();
		Add<Animation>(c.gameObject);
		// Find succeeds here because the player was just built into the scene and is active. It
		// returns null for an object that is not.
		c.rite_gun = Find("rite_gun");
		c.left_gun = Find("left_gun");
		c.cams = Obj("cams", 0, 1, 0, c.gameObject);
		Add<Camera>(c.cams);
		var clamp = Add<clamp_angle>(c.cams);
		(clamp.min_x, clamp.max_x, clamp.min_y, clamp.max_y) = (-20, 20, -45, 45);
		Add<audio_controller>(c.cams);
		c.pointer = Obj("pointer");
		foreach (var part in new[] { "pointer_bar", "pointer_frame", "lock_mark" }) Obj(part, 0, 0, 0, c.pointer);
		c.helap = Obj("helap");
		c.time_txt = Add<UnityEngine.UI.Text>(Obj("time_txt"));
		c.wave_txt = Add<UnityEngine.UI.Text>(Obj("wave_txt"));
		c.mfire = Bullet("bullet_normal");
		c.rfire = Bullet("bullet_rocket_Low");
		// One explosion prefab is shared by all three fields.
		c.ex1 = c.ex2 = c.ex3 = Explosion();
		// Four routes, each with the enemy straight ahead at its own distance.
		for (int i = 0; i < 4; i++) {
			var route = Obj("route" + (i + 1));
			// For i from 0 to 3 the enemy sits at z = 150, 200, 250 and 300. Each route is at the
			// origin, so these local positions are also world positions.
			Enemy(new Vector3(0, 50, 150 + 50 * i), c.ex1, route);
			// c.aic needs at least four slots or this line throws. Each route becomes a prefab, so
			// its enemy only runs once it is copied.
			c.aic[i] = Engine.Prefab(route);
		}
	}

	static GameObject Find(string name) => GameObject.Find(name);

	static GameObject Path(string name, params Vector3[] points) {
		var path = Obj(name);
		// The points are named after the path plus an index, "enemy_path_0", "enemy_path_1" and so
		// on. The parent is at the origin, so each point's local position is also its world
		// position.
		for (int i = 0; i < points.Length; i++) Obj(name + "_" + i, points[i], path);
		return path;
	}

	static void Flight() {
		Ground();
		var c = Player<controller1>();
		Obj("model", 0, 0, 0, c.gameObject);
		Obj("wreck", 0, 0, 0, c.gameObject).SetActive(false);
		c.rite_gun = Find("rite_gun");
		c.left_gun = Find("left_gun");
		c.mfire = Bullet("bullet_normal");
		c.rfire = Bullet("bullet_rocket_Low");
		c.ex1 = c.ex2 = c.ex3 = Explosion();
		var top = Obj("topcam", 0, 300, 0);
		Add<Camera>(top);
		Add<topcam_fix>(top).myc = c.gameObject;
		// The enemy flies to and fro across the player's line, 150 ahead.
		var enemy = Add<waypoint>(Enemy(new Vector3(-60, 50, 150), c.ex1));
		// The path starts where the enemy stands and runs from x = -60 to x = 60 at z = 150.
		enemy.waypoint_parent = Path("enemy_path", new Vector3(-60, 50, 150), new Vector3(60, 50, 150));
		enemy.loop = true;
		var ship = Add<asli_wp>(Obj("ship", 1000, 0, 0));
		ship.waypoint_parent = Path("ship_path1", new Vector3(1000, 0, 800), new Vector3(1400, 0, 1600));
		Path("ship_path2", new Vector3(600, 0, 800), new Vector3(200, 0, 1600));
		ship.speed = 130;
		var cyrovel = Add<cyrovel_scene>(Obj("cyrovel", -160, 600, 0));
		(cyrovel.fac1, cyrovel.fac2) = (0.5f, 0.3f);
		Obj("cyrovel_child", 0, 0, 0, cyrovel.gameObject).SetActive(false);
		Add<starting_chawal>(Obj("starting_chawal", 0, 0, -2900));
		var jet = Obj("jet", 300, 100, -1000);
		Add<copter_striaght>(jet);
		Add<uper_jao>(jet);
		Body(jet, false);
		Box<Collider>(jet, 10, 4, 10);
		// The trigger spans x 275 to 325, y 0 to 200 and z -25 to 25. The jet has a Rigidbody, so
		// a jet entering this box gets OnTriggerEnter.
		Box<Collider>(Obj("uper", 300, 100, 0), 50, 200, 50).isTrigger = true;
		var gunner = Add<full_taiz>(Obj("gunner", -300, 10, 0));
		Add<AudioSource>(gunner.gameObject);
		// The gunner fires the same bullet prefab as the player.
		gunner.blt = c.mfire;
		gunner.blt1 = Obj("blt1", 1, 0, 1, gunner.gameObject);
		gunner.blt2 = Obj("blt2", -1, 0, 1, gunner.gameObject);
		Add<ah>(Obj("radar", -100, 0, 300)).y = 2;
	}

	// A camera looking 20 degrees down on the ground; the top of the screen shows the sky.
	static void Effects() {
		Ground();
		var cam = Obj("camera", 0, 30, -60);
		// A positive rotation about x pitches the camera down.
		cam.transform.localEulerAngles = new Vector3(20, 0, 0);
		Add<Camera>(cam);
		var explosion = Explosion().transform;
		var rubble = Obj("rubble");
		var dust = Add<DestroyRubble>(rubble);
		(dust.time, dust.particleEmitters) = (1, new[] { Add<ParticleEmitter>(rubble) });
		Add<ExplosionAtPoint>(cam).explosionPrefab = explosion;
		// The rubble is made a prefab only after its components are set, so copies carry the
		// DestroyRubble settings.
		Add<GUIEffectPicker>(cam).FX = new[] { explosion, Engine.Prefab(rubble).transform };
		Add<audio_controller>(cam);
	}
}

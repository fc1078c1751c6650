// Builds each level's objects in code, as Unity's scenes would hold them. Textures, clips and
// styles are blank placeholders named after the fields they fill.
using System;
using System.Reflection;
using UnityEngine;

public static class Levels {
	static readonly Type[] art = { typeof(Texture), typeof(GUIStyle), typeof(AudioClip), typeof(AnimationClip), typeof(Material) };

	// In build order: the menu is level 0.
	public static void Register() {
		Engine.levels.Clear();
		Engine.levels.Add(("menu", Menu));
	}

	static GameObject Obj(string name, Vector3 at, GameObject parent = null) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = at;
		return go;
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) => Obj(name, new Vector3(x, y, z), parent);

	// Adds the component and fills its empty art fields with placeholders.
	static T Add<T>(GameObject go) where T : Component, new() {
		var c = go.AddComponent<T>();
		foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.GetValue(c) == null && Array.IndexOf(art, f.FieldType) >= 0) f.SetValue(c, Blank(f.FieldType, f.Name));
			if (f.GetValue(c) is AudioClip[] clips)
				for (int i = 0; i < clips.Length; i++) clips[i] ??= (AudioClip)Blank(typeof(AudioClip), f.Name + i);
		}
		return c;
	}

	static object Blank(Type type, string name) {
		var v = Activator.CreateInstance(type);
		if (v is UnityEngine.Object o) o.name = name; else ((GUIStyle)v).name = name;
		return v;
	}

	static void Ads() => Add<ads>(Obj("ads")).gameObject.tag = "ishtehaar";

	static void Menu() {
		var cam = Obj("Main Camera", 0, 1, -10);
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
		return Engine.Prefab(go);
	}
}

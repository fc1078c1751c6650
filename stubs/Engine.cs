// Stand-in for the Unity engine (the game's engine cannot run here): objects, frames, messages,
// coroutines, level loads, a box physics, input, IMGUI, sound and animation calls that print.
// Only the members that src/, the ad stand-in and example/ call, written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int count;
		internal readonly int id = ++count;
		public string name;
		internal virtual bool Alive => true;
		// A destroyed object compares equal to null, as the scripts expect.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || !a.Alive, bNull = (object)b == null || !b.Alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		internal Object Copy() => (Object)MemberwiseClone();
		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
		/// <summary>
		/// Only GameObjects are killed at the frame's end, so destroying a component leaves it in
		/// place, and no OnDestroy is sent. Unity removes the component and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o) => Engine.doomed.Add(o);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed, inScene = true;
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}
		internal override bool Alive => !destroyed;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity; turning an object on only gives
		/// Awake to components that have not had it yet.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value) Engine.Wake(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			// No Awake is sent when the component is added. Here it comes only when a level
			// finishes building, a copy is made or SetActive(true) runs, whereas Unity calls Awake
			// at once on an active object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
		public void SendMessage(string method, object value = null) => Engine.Send(this, method, value, true);
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Alive => !gameObject.destroyed;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
		public void StartCoroutine(string method) => Engine.Call(this, method, null);
		public void Invoke(string method, float time) => StartCoroutine(Later(method, time, -1));
		public void InvokeRepeating(string method, float time, float rate) => StartCoroutine(Later(method, time, rate));
		IEnumerator Later(string method, float time, float rate) {
			yield return new WaitForSeconds(time);
			do {
				Engine.Call(this, method, null);
				yield return new WaitForSeconds(rate);
			} while (rate >= 0);
		}
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => up;
			set {
				var p = position; var r = rotation;
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
				position = p; rotation = r;
			}
		}
		internal Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);
		public Vector3 position {
			get => up == null ? localPosition : up.rotation * Vector3.Scale(up.lossyScale, localPosition) + up.position;
			set {
				if (up == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(up.rotation) * (value - up.position), s = up.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}
		public Quaternion rotation {
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public Transform GetChild(int index) => children[index];
		public int GetChildCount() => children.Count;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time, timeSinceLevelLoad, deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	// Frames, messages, coroutines, destroys, level loads and the physics step.
	public static class Engine {
		public const float Step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		public static readonly List<string> log = new List<string>(), draws = new List<string>();
		public static bool echo, quit;
		internal static readonly List<Object> doomed = new List<Object>();
		internal static object pending;
		class Routine { public MonoBehaviour owner; public IEnumerator it; public float until; public int frame; }
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		static float fixedTime;

		public static void Log(string message) {
			message = $"[{Time.time:0.00}] {message}";
			log.Add(message);
			if (echo) Console.WriteLine(message);
		}

		// A new run: nothing of the last one is kept, then the level is loaded.
		public static void Start(string level) {
			doomed.Clear(); log.Clear(); PlayerPrefs.values.Clear();
			Input.up.Clear(); Input.down.Clear(); Input.axes.Clear();
			Input.acceleration = Input.mousePosition = Vector3.zero;
			Time.time = 0; Time.timeScale = 1; AudioListener.volume = 1;
			quit = Application.isEditor = SystemInfo.supportsGyroscope = false;
			Load(level);
		}

		// Takes an object and its children out of the level: a prefab that only copies of it run.
		public static GameObject Prefab(GameObject go) {
			go.inScene = false;
			objects.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void Frame() {
			frame++;
			Time.unscaledDeltaTime = Step;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			for (fixedTime += Time.deltaTime; fixedTime >= Step - 1e-5f; fixedTime -= Step) {
				Each("FixedUpdate");
				Physics.Step(Step);
			}
			Each("Start");
			Each("Update");
			foreach (var r in routines.ToArray()) {
				if (!r.owner.Alive || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && Time.time + 1e-4f >= r.until) Advance(r);
			}
			Each("LateUpdate");
			draws.Clear();
			Each("OnGUI");
			GUI.click = null;
			foreach (var o in doomed.ToArray()) if (o is GameObject go) Kill(go);
			doomed.Clear();
			if (pending != null) Load(pending);
			Input.up.Clear(); Input.down.Clear();
		}

		static void Each(string message) {
			foreach (var go in objects.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour m && m.enabled && go.activeInHierarchy && !go.destroyed && m.started != (message == "Start")) {
						m.started = true;
						if (message == "OnGUI") GUI.matrix = Matrix4x4.identity;
						Call(m, message, null);
					}
		}

		internal static void Wake(GameObject go) {
			if (!go.inScene || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour m && !m.awoken) { m.awoken = true; Call(m, "Awake", null); }
			foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		// Finds a message by name, public or not; one that returns IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour m, string name, object value) {
			var key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			try {
				if (method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine) Run(m, routine);
			} catch (TargetInvocationException e) {
				Log($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object value, bool needsReceiver) {
			bool found = false;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour m) found |= Call(m, name, value);
			if (!found && needsReceiver) Log($"SendMessage {name} has no receiver!");
		}

		internal static void Run(MonoBehaviour owner, IEnumerator it) => Advance(new Routine { owner = owner, it = it });

		static void Advance(Routine r) {
			bool more;
			try { more = r.it.MoveNext(); } catch (Exception e) { Log($"{e.GetType().Name}: {e.Message}"); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.until = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
			r.frame = frame;
			if (!routines.Contains(r)) routines.Add(r);
		}

		// Copies the object with its children and components; references inside the copied
		// hierarchy are pointed at the copies.
		internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object {
			var map = new Dictionary<Object, Object>();
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = Copy(source.transform, null, map).gameObject;
			copy.name = source.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
						else if (f.GetValue(c) is Object[] array) {
							array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++) if (array[i] is Object e && map.TryGetValue(e, out mapped)) array[i] = mapped;
							f.SetValue(c, array);
						}
					}
			if (position != null) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			Wake(copy);
			return (T)map[original];
		}

		static Transform Copy(Transform t, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(t.gameObject.name) { tag = t.gameObject.tag, activeSelf = t.gameObject.activeSelf };
			map[t.gameObject] = go;
			map[t] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = t.localPosition;
			go.transform.localRotation = t.localRotation;
			go.transform.localScale = t.localScale;
			foreach (var c in t.gameObject.components) {
				var k = (Component)c.Copy();
				k.gameObject = go;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (var child in t.children) Copy(child, go.transform, map);
			return go.transform;
		}

		static void Kill(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.transform.parent?.children.Remove(go.transform);
		}

		static void Load(object which) {
			pending = null;
			int index = which is int i ? i : levels.FindIndex(l => l.name == (string)which);
			if (index < 0 || index >= levels.Count) {
				Log($"Level '{which}' couldn't be loaded because it is not in the build");
				return;
			}
			foreach (var go in objects.ToArray()) Kill(go);
			routines.Clear();
			Physics.touching.Clear();
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = levels[index].name;
			Log($"level {levels[index].name} loaded");
			levels[index].build();
			foreach (var go in objects.ToArray()) if (go.transform.parent == null) Wake(go);
		}
	}

	public static class Application {
		public static bool isEditor;
		public static string loadedLevelName;
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => Engine.pending = index;
		/// <summary>
		/// Unity ignores Quit in the editor; this one ends the run even when isEditor is on.
		/// </summary>
		public static void Quit() {
			Engine.Log("Application.Quit: the program ends");
			Engine.quit = true;
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed here, whereas Unity reports the real one.
		/// </summary>
		public static int width = 1280, height = 800, sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class SystemInfo {
		public static bool supportsGyroscope;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static readonly HashSet<string> up = new HashSet<string>(), down = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration, mousePosition;
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
		/// <summary>
		/// Values live only in memory and Engine.Start clears them, whereas Unity keeps PlayerPrefs
		/// across runs.
		/// </summary>
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Debug {
		public static void Log(object message) => Engine.Log(message?.ToString());
		/// <summary>
		/// Unity draws the line in the Scene view; here the call does nothing.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	// Immediate-mode GUI: each frame's draws are kept; a click goes to the first control under it.
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Vector3? click;
		static void Draw(string kind, Rect r, object what) => Engine.draws.Add($"{kind} {what} {r}");
		public static void DrawTexture(Rect r, Texture texture) => Draw("texture", r, texture?.name);
		public static void Label(Rect r, string text, GUIStyle style) => Draw("label", r, $"\"{text}\"");
		public static bool Button(Rect r, string text) => Button(r, text, null);
		public static bool Button(Rect r, string text, GUIStyle style) {
			Draw("button", r, text != "" ? text : style?.name);
			return Hit(r) != null;
		}
		public static float HorizontalSlider(Rect r, float value, float min, float max) {
			Draw("slider", r, value);
			var at = Hit(r);
			return at == null ? value : min + at.Value * (max - min);
		}
		// Where across the control the click fell, from 0 to 1, or null when it missed.
		static float? Hit(Rect r) {
			if (click == null) return null;
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height)), c = click.Value;
			if (c.x < a.x || c.x >= b.x || c.y < a.y || c.y >= b.y) return null;
			click = null;
			return (c.x - a.x) / (b.x - a.x);
		}
	}

	public class GUIStyle { public string name; }
	public class Texture : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class Material : Object { public Color color; }
	public class ParticleEmitter : Component { public bool emit = true; }

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		// A 60 degree vertical view; the screen point's origin is the bottom left.
		public Ray ScreenPointToRay(Vector3 p) {
			// The angle is fixed here, where Unity uses the camera's fieldOfView.
			float t = (float)Math.Tan(30 * Mathf.Deg2Rad);
			var d = new Vector3((p.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>
		/// mute has only a setter here and keeps no value, unlike Unity, where it can be read back.
		/// </summary>
		public bool mute { set => Engine.Log($"sound {(value ? "muted" : "unmuted")} on {gameObject.name}"); }
		public void Play() => Engine.Log($"sound {clip?.name} plays on {gameObject.name}");
		public void PlayOneShot(AudioClip shot) => Engine.Log($"sound {shot?.name} plays once on {gameObject.name}");
		public void Stop() => Engine.Log($"sound stops on {gameObject.name}");
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class AnimationState { public float speed = 1; }

	// Clips are blank art: playing one only says so.
	public class Animation : Behaviour {
		public AnimationClip clip;
		Dictionary<string, AnimationState> states;
		public AnimationState this[string name] {
			get {
				states ??= new Dictionary<string, AnimationState>();
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public void Play() => Engine.Log($"animation {clip?.name} plays on {gameObject.name}");
		public void Stop() => Engine.Log($"animation stops on {gameObject.name}");
	}

	// Physics: every collider is an axis-aligned box; rotation is ignored.
	public class Collider : Component {
		public Vector3 center, size = Vector3.one;
		public bool isTrigger;
		internal (Vector3 min, Vector3 max) Bounds() {
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center), h = Vector3.Scale(s, size) / 2;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			return (c - h, c + h);
		}
	}

	/// <summary>
	/// Here it is the same box as any collider, sized by `size`; Unity's capsule has a radius and a
	/// height instead.
	/// </summary>
	public class CapsuleCollider : Collider { }

	public class Collision { public GameObject gameObject; }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true;
		public void AddForce(Vector3 force) => velocity += force / mass * Engine.Step;
		// A spin in radians a second, held to 7 as the engine does.
		public void AddTorque(float x, float y, float z) {
			angularVelocity += new Vector3(x, y, z) / mass * Engine.Step;
			if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
		}
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<T> Active<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		/// <summary>
		/// Contacts are only reported: bodies are never pushed apart, and no stay or exit messages
		/// are sent, unlike Unity.
		/// </summary>
		internal static void Step(float dt) {
			foreach (var body in Active<Rigidbody>()) {
				if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * dt;
				body.transform.position += body.velocity * dt;
				var w = body.angularVelocity;
				if (w.magnitude > 0) body.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * body.transform.rotation;
			}
			// Pairs that have just begun to overlap, at least one of them on a Rigidbody.
			var colliders = Active<Collider>().Select(c => (c, box: c.Bounds(), body: c.GetComponent<Rigidbody>() != null)).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var begun = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					var ((a, (a0, a1), aBody), (b, (b0, b1), bBody)) = (colliders[i], colliders[j]);
					if (!aBody && !bBody) continue;
					if (a0.x > b1.x || b0.x > a1.x || a0.y > b1.y || b0.y > a1.y || a0.z > b1.z || b0.z > a1.z) continue;
					if (a.id > b.id) (a, b) = (b, a);
					now.Add((a, b));
					if (!touching.Contains((a, b))) begun.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in begun) {
				if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				if (a.isTrigger || b.isTrigger) {
					Engine.Send(a.gameObject, "OnTriggerEnter", b, false);
					Engine.Send(b.gameObject, "OnTriggerEnter", a, false);
				} else {
					Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject }, false);
					Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject }, false);
				}
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit);

		// The nearest collider along the ray within maxDistance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity) {
			hit = default;
			direction = direction.normalized;
			foreach (var c in Active<Collider>()) {
				var (lo, hi) = c.Bounds();
				float near = 0, far = maxDistance;
				int axis = -1;
				for (int k = 0; k < 3 && near <= far; k++) {
					if (Math.Abs(direction[k]) < 1e-7f) {
						if (origin[k] < lo[k] || origin[k] > hi[k]) near = far + 1;
						continue;
					}
					float t1 = (lo[k] - origin[k]) / direction[k], t2 = (hi[k] - origin[k]) / direction[k];
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > near) { near = t1; axis = k; }
					far = Math.Min(far, t2);
				}
				if (axis < 0 || near > far || hit.collider != null && near >= hit.distance) continue;
				hit = new RaycastHit { collider = c, distance = near, point = origin + direction * near };
			}
			return hit.collider != null;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
}

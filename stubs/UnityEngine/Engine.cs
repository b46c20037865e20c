// A stand-in for the Unity engine: the frame loop, contacts and scene loading that Unity runs, driven by the host, and the static services the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Contact> contacts = new List<Contact>();
		static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;
		internal static bool inFrame;
		static int frame;
		internal static int? sceneToLoad;

		internal class Routine { public Component owner; public IEnumerator it; public string name; public int after; public double wake; }
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }
		class Contact { public GameObject a, b; public bool trigger; }

		public static void Step(float deltaTime) {
			inFrame = true;
			frame++;
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			MonoBehaviour[] live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && !b.destroyed) {
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && b.enabled && !b.destroyed)
					Call(b, "Update");
			foreach (Contact c in contacts.ToArray())
				if (Touching(c.a, c.b))
					Send(c, "Stay");
				else
					contacts.Remove(c);
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed)
					routines.Remove(r);
				else if (routines.Contains(r) && frame > r.after && Time.now + 1e-6 >= r.wake)
					Next(r);
			foreach (Invocation i in invokes.ToArray())
				if (i.owner.destroyed)
					invokes.Remove(i);
				else if (invokes.Contains(i) && Time.now + 1e-6 >= i.due) {
					if (i.repeat > 0)
						i.due += i.repeat;
					else
						invokes.Remove(i);
					Call(i.owner, i.method);
				}
			Input.down.Clear();
			inFrame = false;
			if (sceneToLoad != null)
				Load(sceneToLoad.Value);
		}

		// takes an object out of the scene, as a prefab: only its copies play
		public static void Prefab(GameObject g) {
			foreach (GameObject o in g.Tree())
				scene.Remove(o);
		}

		public static void Touch(GameObject a, GameObject b) {
			if (!Touching(a, b) || contacts.Any(c => c.a == a && c.b == b || c.a == b && c.b == a))
				return;
			Contact contact = new Contact { a = a, b = b, trigger = a.GetComponent<Collider2D>().isTrigger || b.GetComponent<Collider2D>().isTrigger };
			contacts.Add(contact);
			Send(contact, "Enter");
		}

		public static void Part(GameObject a, GameObject b) {
			Contact contact = contacts.FirstOrDefault(c => c.a == a && c.b == b || c.a == b && c.b == a);
			if (contact != null) {
				contacts.Remove(contact);
				Send(contact, "Exit");
			}
		}

		static bool Touching(GameObject a, GameObject b) {
			return new[] { a, b }.All(g => scene.Contains(g) && g.activeInHierarchy && g.GetComponent<Collider2D>() != null && g.GetComponent<Collider2D>().enabled);
		}

		static void Send(Contact c, string phase) {
			Send(c.a, c.b, c.trigger, phase);
			Send(c.b, c.a, c.trigger, phase);
		}

		// the message goes to the object and, where it has no body, to its parent too
		static void Send(GameObject self, GameObject other, bool trigger, string phase) {
			object arg = trigger ? (object)other.GetComponent<Collider2D>() : new Collision2D { transform = other.transform };
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			List<GameObject> receivers = new List<GameObject> { self };
			if (self.GetComponent<Rigidbody2D>() == null && self.transform.parent != null)
				receivers.Add(self.transform.parent.gameObject);
			foreach (MonoBehaviour b in receivers.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray())
				if (Call(b, message, arg) is IEnumerator routine)
					Run(b, routine, null);
		}

		internal static object Call(MonoBehaviour b, string name, params object[] args) {
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, All | BindingFlags.DeclaredOnly);
				methods[(type, name)] = m;
			}
			return m == null ? null : m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		internal static void Run(Component owner, IEnumerator it, string name) {
			Routine r = new Routine { owner = owner, it = it, name = name };
			routines.Add(r);
			Next(r);
		}

		static void Next(Routine r) {
			if (!r.it.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.after = frame;
			r.wake = Time.now + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>
		/// In this stub, Awake runs at once even on an inactive object and is never called later
		/// when it turns active, whereas Unity skips Awake while the object is inactive and calls
		/// it on activation.
		/// </summary>
		internal static void Awaken(MonoBehaviour m) {
			if (loading)
				toAwake.Add(m);
			else if (scene.Contains(m.gameObject))
				Call(m, "Awake");
		}

		internal static GameObject Copy(GameObject g, Dictionary<Object, Object> map) {
			GameObject c = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			c.SetActive(g.activeSelf);
			c.transform.position = g.transform.position;
			c.transform.localScale = g.transform.localScale;
			map[g] = c;
			map[g.transform] = c.transform;
			foreach (Component k in g.comps.Where(k => !(k is Transform))) {
				Component n = (Component)k.Clone();
				n.gameObject = c;
				c.comps.Add(n);
				map[k] = n;
			}
			foreach (Transform child in g.transform.children.ToArray())
				Copy(child.gameObject, map).transform.parent = c.transform;
			return c;
		}

		internal static void Load(int index) {
			sceneToLoad = null;
			foreach (GameObject g in scene.ToArray())
				Object.Destroy(g);
			contacts.Clear();
			routines.Clear();
			invokes.Clear();
			loading = true;
			SceneManagement.SceneManager.loader(index);
			loading = false;
			MonoBehaviour[] awake = toAwake.Where(m => scene.Contains(m.gameObject)).ToArray();
			toAwake.Clear();
			foreach (MonoBehaviour m in awake)
				Call(m, "Awake");
		}

		// the stand-in's speaker: one line for each sound or particle played
		internal static void Log(Component c, string what) {
			Console.WriteLine(Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + c.name + " " + what);
		}
	}

	public static class Time {
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		internal static HashSet<string> down = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		// for the host: the name is down during the next frame
		public static void Press(string name) { down.Add(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLower()); }
	}

	public static class Application {
		public static event Action quitting;
		/// <summary>
		/// This stub only raises quitting, whereas a built Unity player also shuts down.
		/// </summary>
		public static void Quit() { quitting?.Invoke(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// This stub draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Random {
		// seeded alike on every run, so that an input script plays the same way each time
		static System.Random random = new System.Random(0);
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// This stub never returns max, because NextDouble stays below 1, whereas Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
	}

	public static class Physics2D {
		// the nearest enabled collider box in the mask that the segment crosses
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
			Vector2 d = direction * (1 / length);
			foreach (GameObject g in Engine.scene.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)) {
				Collider2D c = g.GetComponent<Collider2D>();
				if (c == null || !c.enabled)
					continue;
				// In this stub only position, size and scale shape the box, whereas Unity also
				// applies collider offset and rotation and casts against each collider's own
				// shape.
				Vector3 p = g.transform.position, s = g.transform.localScale;
				float near = 0, far = distance;
				if (Slab(origin.x, d.x, p.x, Math.Abs(c.size.x * s.x) / 2, ref near, ref far) && Slab(origin.y, d.y, p.y, Math.Abs(c.size.y * s.y) / 2, ref near, ref far)) {
					distance = near;
					hit.collider = c;
				}
			}
			return hit;
		}

		static bool Slab(float o, float d, float center, float half, ref float near, ref float far) {
			if (d == 0)
				return Math.Abs(o - center) <= half;
			float a = (center - half - o) / d, b = (center + half - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// for the host: builds the scene of an index
		public static Action<int> loader;

		// during a frame the scene loads when the frame ends
		public static void LoadScene(int index) {
			if (Engine.inFrame)
				Engine.sceneToLoad = index;
			else
				Engine.Load(index);
		}
	}
}

// A stand-in for the Unity engine: objects, the scene and behaviours, with only the members that the scripts, the host and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		internal virtual Object Clone() { return (Object)MemberwiseClone(); }

		static bool Gone(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// This stub destroys the object at once, whereas Unity marks it and destroys it only after
		/// the current Update loop.
		/// </summary>
		public static void Destroy(Object o) {
			if (o == null)
				return;
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.comps.Remove(c);
			} else if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray())
					Destroy(child.gameObject);
				foreach (Component k in g.comps)
					k.destroyed = true;
				g.transform.parent = null;
				Engine.scene.Remove(g);
			}
		}

		public static T Instantiate<T>(T original) where T : Object {
			return Instantiate(original, (original as GameObject).transform.position, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied in this stub, since a component gives null here and
			// Copy fails. Unity also copies a component's object and returns the copied component.
			GameObject copy = Engine.Copy(original as GameObject, map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.parent = parent;
			foreach (Component k in map.Values.OfType<Component>().Where(k => !(k is Transform)))
				for (System.Type t = k.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(Engine.All | System.Reflection.BindingFlags.DeclaredOnly))
						if (f.GetValue(k) is Object o && map.TryGetValue(o, out Object to))
							f.SetValue(k, to);
			foreach (MonoBehaviour m in map.Values.OfType<MonoBehaviour>())
				Engine.Awaken(m);
			return (T)(object)copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Engine.scene.Add(this);
		}

		/// <summary>
		/// This stub only changes the flag, whereas Unity also calls OnEnable or OnDisable, and
		/// calls Awake on first activation.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			comps.Add(c);
			if (c is MonoBehaviour m)
				Engine.Awaken(m);
			return c;
		}

		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }

		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())); }

		// "A/B" finds the child B of A, as in Unity
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			GameObject g = Engine.scene.FirstOrDefault(o => o.name == path[0] && o.activeInHierarchy);
			for (int i = 1; i < path.Length && g != null; i++)
				g = g.transform.children.Select(c => c.gameObject).FirstOrDefault(c => c.name == path[i]);
			return g;
		}

		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.Tree().SelectMany(g => g.comps.OfType<T>()).ToArray(); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Transform parent {
			get { return _parent; }
			set {
				if ((object)_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if ((object)value != null)
					value.children.Add(this);
			}
		}

		/// <summary>
		/// These are fixed world axes in this stub, whereas Unity turns them with the object's
		/// rotation.
		/// </summary>
		public Vector3 up { get { return new Vector3(0, 1, 0); } }
		public Vector3 right { get { return new Vector3(1, 0, 0); } }

		public void Translate(Vector3 v) { position += v; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine, null); }
		public void StartCoroutine(string method) { Engine.Run(this, (IEnumerator)Engine.Call(this, method), method); }
		public void StopCoroutine(string method) { Engine.routines.RemoveAll(r => (object)r.owner == this && r.name == method); }

		public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }
		public void InvokeRepeating(string method, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Time.now + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => (object)i.owner == this); }

		public static void print(object message) { System.Console.WriteLine(message); }
	}
}

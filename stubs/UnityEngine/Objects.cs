// Plain stand-in for the Unity engine, written for this project from its callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() { return id; }

		// a destroyed object compares equal to null
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float delay) {
			if (!obj) return;
			if (!Host.inFrame && delay <= 0f) Host.DestroyNow(obj);
			else Host.pendingDestroys.Add((obj, Time.now + delay));
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject g in Host.objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				if (g is T tg) found.Add(tg);
				foreach (Component c in g.components)
					if (c is T t && !(c is Behaviour b && !b.enabled)) found.Add(t);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag { get; set; } = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			// coroutines stop on deactivation
			if (!value) Host.coroutines.RemoveAll(c => { if (c.owner.transform.IsUnder(transform)) c.done = true; return c.done; });
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}
		void Attach(Component c) {
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() {
			List<T> list = new List<T>();
			Collect(this, list, true);
			return list.Count > 0 ? list[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() {
			List<T> list = new List<T>();
			Collect(this, list, false);
			return list.ToArray();
		}
		// active ones only: self first, then children depth-first
		static void Collect<T>(GameObject g, List<T> into, bool first) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components) {
				if (c is T t) {
					into.Add(t);
					if (first) return;
				}
			}
			foreach (Transform child in g.transform.children) {
				Collect(child.gameObject, into, first);
				if (first && into.Count > 0) return;
			}
		}

		// reaches private, protected and public methods by name on every MonoBehaviour here
		public void SendMessage(string methodName) {
			if (!activeInHierarchy) return;
			bool any = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb) any |= Host.Call(mb, methodName, null, false);
			if (!any) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that no active object carries gives null in this stub. Unity instead throws a
		/// UnityException when the tag is not defined in its tag manager, and this stub has no tag
		/// manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject g in Host.objects)
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// Only the whole name is compared, so a name containing '/' is never walked as a path.
		/// Unity's GameObject.Find does walk such a name down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Host.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag => go.tag;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Host.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public sealed class WaitForEndOfFrame { }
	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal double wakeAt;
		internal Coroutine waitFor;
		internal int lastFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator root) {
			this.owner = owner;
			stack.Push(root);
		}

		internal bool Ready => !done && !endOfFrame && (waitFor == null || waitFor.done)
			&& lastFrame != Time.frameCount && Time.now >= wakeAt - 1e-6;

		// runs to the next yield; a yielded IEnumerator runs nested
		internal void Step() {
			lastFrame = Host.inFrame ? Time.frameCount : Time.frameCount - 1;
			endOfFrame = false;
			waitFor = null;
			wakeAt = 0.0;
			while (!done) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) {
					stack.Pop();
					if (stack.Count > 0) continue;
					done = true;
					// coroutines waiting on this one go on at once
					foreach (Coroutine c in Host.coroutines.ToArray())
						if (c.waitFor == this && !c.done && c.owner && c.owner.gameObject.activeInHierarchy) c.Step();
					return;
				}
				if (done) return;
				object y = top.Current;
				if (y is IEnumerator e) stack.Push(e);
				else if (y is Coroutine c) {
					if (!c.done) { waitFor = c; return; }
				} else if (y is WaitForSeconds w) {
					wakeAt = Time.now + w.seconds;
					return;
				} else {
					endOfFrame = y is WaitForEndOfFrame;
					return;
				}
			}
		}
	}

	public class Transform : Component {
		Vector3 localPos, localScl = Vector3.one, localEuler;
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (ReferenceEquals(p, parentT)) return;
			Vector3 wp = position, ws = lossyScale, we = eulerAngles;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (!worldPositionStays) return;
			position = wp;
			localScl = p == null ? ws : Div(ws, p.lossyScale);
			eulerAngles = we;
		}
		internal bool IsUnder(Transform t) {
			for (Transform c = this; c != null; c = c.parentT)
				if (ReferenceEquals(c, t)) return true;
			return false;
		}
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? a.x : a.x / b.x, b.y == 0f ? a.y : a.y / b.y, b.z == 0f ? a.z : a.z / b.z);
		static Vector3 Wrap(Vector3 e) => new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f));

		// parent rotation is ignored when composing positions
		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 position {
			get => parentT == null ? localPos : parentT.position + Vector3.Scale(parentT.lossyScale, localPos);
			set => localPos = parentT == null ? value : Div(value - parentT.position, parentT.lossyScale);
		}
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
		public Vector3 localEulerAngles { get => Wrap(localEuler); set => localEuler = value; }
		/// <summary>
		/// Parent and local angles are added per axis in this stub. Unity composes the parent and
		/// local rotations as quaternions, so the two give different results once more than one
		/// axis is turned.
		/// </summary>
		public Vector3 eulerAngles {
			get => Wrap(parentT == null ? localEuler : parentT.eulerAngles + localEuler);
			set => localEuler = parentT == null ? value : value - parentT.eulerAngles;
		}
		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		// direct child by name; "a/b" walks down
		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
	}
}

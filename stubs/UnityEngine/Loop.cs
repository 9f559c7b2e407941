// Plain stand-in for the Unity engine, written for this project from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	// The frame loop; the host calls Frame once per frame.
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, double at)> pendingDestroys = new List<(Object, double)>();
		internal static readonly List<(Animator anim, double at, Action action)> animatorEvents = new List<(Animator, double, Action)>();
		internal static bool inFrame;

		public static void Frame() {
			if (inFrame) throw new InvalidOperationException("Host.Frame called inside a frame");
			inFrame = true;
			try {
				Input.BeginFrame();
				AwakeAll();
				foreach (MonoBehaviour b in behaviours.ToArray()) {
					if (b.awoken && !b.started && b && b.enabled && b.gameObject.activeInHierarchy) {
						b.started = true;
						Call(b, "Start", null, false);
					}
				}
				// FixedUpdate and the physics step run exactly once per frame here, whereas Unity
				// runs them as many times as fixed steps fit in the elapsed time, possibly none.
				Each("FixedUpdate");
				Physics2D.Step();
				Each("Update");
				FireAnimatorEvents();
				RunCoroutines(false);
				Each("LateUpdate");
				RunCoroutines(true);
				FlushDestroys();
				SceneManagement.SceneManager.LoadPending();
			} finally {
				Input.EndFrame();
				inFrame = false;
				Time.Advance();
			}
		}

		// destroys everything at once and clears all engine state (between tests)
		public static void Reset() {
			inFrame = false;
			DestroyAll();
			SceneManagement.SceneManager.Clear();
			Time.Reset();
			Input.Reset();
			Physics2D.Reset();
		}

		internal static void DestroyAll() {
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) DestroyNow(g);
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			coroutines.Clear();
			pendingDestroys.Clear();
			animatorEvents.Clear();
			Physics2D.ClearContacts();
		}

		static void AwakeAll() {
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray()) {
					if (!b.awoken && b && b.gameObject.activeInHierarchy) {
						b.awoken = any = true;
						Call(b, "Awake", null, false);
					}
				}
			}
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null, false);
		}

		static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (endOfFrame ? c.endOfFrame : c.Ready) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void FireAnimatorEvents() {
			for (int i = 0; i < animatorEvents.Count; i++) {
				var e = animatorEvents[i];
				if (e.at > Time.now + 1e-6) continue;
				animatorEvents.RemoveAt(i--);
				if (e.anim) e.action();
			}
		}

		static void FlushDestroys() {
			for (int i = 0; i < pendingDestroys.Count; i++) {
				var d = pendingDestroys[i];
				if (d.at > Time.now + 1e-6) continue;
				pendingDestroys.RemoveAt(i--);
				DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object o) {
			if (!o) return;
			if (o is Transform) o = ((Transform)o).gameObject;
			if (o is GameObject g) {
				List<GameObject> all = new List<GameObject>();
				Subtree(g, all);
				// OnDestroy first, while everything is still alive
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null, false);
				g.transform.SetParent(null, false);
				foreach (GameObject x in all) {
					foreach (Component c in x.components) Unregister(c);
					x.destroyed = true;
					objects.Remove(x);
				}
			} else if (o is Component comp) {
				if (comp is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null, false);
				comp.gameObject.components.Remove(comp);
				Unregister(comp);
			} else {
				o.destroyed = true;
			}
		}
		static void Subtree(GameObject g, List<GameObject> into) {
			into.Add(g);
			foreach (Transform t in g.transform.children) Subtree(t.gameObject, into);
		}
		static void Unregister(Component c) {
			c.destroyed = true;
			if (c is MonoBehaviour mb) {
				behaviours.Remove(mb);
				foreach (Coroutine co in coroutines)
					if (co.owner == mb) co.done = true;
			}
		}

		// message methods, private ones too, cached per type and name
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Methods(Type type, string name) {
			if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}

		// calls b's method by name: with the argument when one fits, else without; false if none
		internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg) {
			MethodInfo pick = null;
			foreach (MethodInfo m in Methods(b.GetType(), name)) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
				if (ps.Length == 0 && pick == null) pick = m;
			}
			if (pick == null) return false;
			object[] args = pick.GetParameters().Length == 1 ? new[] { arg } : null;
			object result = pick.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (result is IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}

		// a physics message to every awake MonoBehaviour of an active object
		internal static void Message(GameObject g, string name, object arg) {
			if (!g || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && mb && mb.awoken) Call(mb, name, arg, true);
		}
	}

	public static class Time {
		internal static double now;
		public static float timeScale = 1f;
		public static float time => (float)now;
		/// <summary>
		/// Every frame lasts a fixed sixtieth of a second times timeScale, whereas Unity measures
		/// the real frame time.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
		/// <summary>
		/// Read-only and equal to deltaTime here, while Unity's can be set and defaults to a
		/// fiftieth of a second.
		/// </summary>
		public static float fixedDeltaTime => timeScale / 60f;
		public static int frameCount { get; private set; }
		internal static void Advance() { now += deltaTime; frameCount++; }
		internal static void Reset() { now = 0.0; timeScale = 1f; frameCount = 0; }
	}

	// Held state is fed by the host; Down/Up show in the next frame only.
	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static HashSet<string> downNext = new HashSet<string>(), upNext = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool isHeld) {
			if (isHeld ? held.Add(name) : held.Remove(name)) (isHeld ? downNext : upNext).Add(name);
		}
		public static void SetKey(KeyCode key, bool isHeld) { SetButton(Key(key), isHeld); }
		static string Key(KeyCode k) => "\u0001" + (int)k;

		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		/// <summary>
		/// Neither axis call smooths: both return the value last fed, whereas Unity's GetAxis eases
		/// toward the input.
		/// </summary>
		public static float GetAxisRaw(string name) => GetAxis(name);
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static bool GetKey(KeyCode key) => held.Contains(Key(key));
		public static bool GetKeyDown(KeyCode key) => down.Contains(Key(key));
		public static bool anyKeyDown => down.Count > 0;

		internal static void BeginFrame() {
			(down, downNext) = (downNext, down);
			(up, upNext) = (upNext, up);
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { axes.Clear(); held.Clear(); downNext.Clear(); upNext.Clear(); down.Clear(); up.Clear(); }
	}

	// Sprites for files Resources/<path>.png beside the program.
	public static class Resources {
		static readonly Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite>();
		/// <summary>
		/// Only sprites from png files are found and any other type gives null, unlike Unity, which
		/// loads any asset type placed in a Resources folder.
		/// </summary>
		public static Object Load(string path, Type type) {
			if (!type.IsAssignableFrom(typeof(Sprite))) return null;
			if (loaded.TryGetValue(path, out Sprite s)) return s;
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
			return loaded[path] = new Sprite { name = Path.GetFileName(path) };
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	// Scenes are builders the host registers by name.
	public static class SceneManager {
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active = "", pending;

		public static void Register(string name, Action build) { builders[name] = build; }
		public static Scene GetActiveScene() => new Scene { name = active };
		public static void LoadScene(string name) {
			// An unknown name throws here, where Unity logs an error instead.
			if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			// Called outside a frame, the scene is built at once, while Unity always finishes the
			// load in a later frame.
			if (Host.inFrame) pending = name;
			else Load(name);
		}
		static void Load(string name) {
			Host.DestroyAll();
			active = name;
			builders[name]();
		}
		internal static void LoadPending() {
			if (pending == null) return;
			string name = pending;
			pending = null;
			Load(name);
		}
		internal static void Clear() { pending = null; active = ""; }
	}
}

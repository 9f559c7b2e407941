// Plain stand-in for the Unity engine, written for this project from its callers.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// A parameter store without a state machine; clip events are registered by the scene.
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly List<(string parameter, object value, float delay, Action action)> events = new List<(string, object, float, Action)>();

		// when parameter is set to value (any value for a trigger: pass null), call action after delay seconds
		public void OnParameter(string parameter, object value, float delay, Action action) {
			events.Add((parameter, value, delay, action));
		}
		void Changed(string parameter, object value) {
			foreach (var e in events)
				if (e.parameter == parameter && (value == null || e.value == null || Same(e.value, value)))
					Host.animatorEvents.Add((this, Time.now + e.delay, e.action));
		}
		static bool Same(object want, object got) {
			if (got is bool b) return want is bool w && w == b;
			if (got is int i) return Convert.ToInt32(want) == i;
			return Convert.ToSingle(want) == (float)got;
		}

		public void SetBool(string name, bool value) {
			bools.TryGetValue(name, out bool old);
			bools[name] = value;
			if (old != value) Changed(name, value);
		}
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) ? v : triggers.Contains(name);
		public void SetFloat(string name, float value) {
			floats.TryGetValue(name, out float old);
			floats[name] = value;
			if (old != value) Changed(name, value);
		}
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public void SetInteger(string name, int value) {
			ints.TryGetValue(name, out int old);
			ints[name] = value;
			if (old != value) Changed(name, value);
		}
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public void SetTrigger(string name) {
			// A trigger stays set until ResetTrigger is called, since there are no transitions to
			// consume it as Unity's state machine does.
			triggers.Add(name);
			Changed(name, null);
		}
		public void ResetTrigger(string name) { triggers.Remove(name); }
	}

	public class AudioClip : Object {
		/// <summary>
		/// Only the name is kept; the length, channels, frequency and stream arguments are ignored,
		/// whereas Unity makes a clip of that size.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name };
		}
	}

	// holds what is set; no sound is made
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, time;
		public bool loop;
		/// <summary>
		/// Play sets this for good and nothing clears it, unlike Unity, where it goes false when a
		/// clip that does not loop ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; time = 0f; }
	}

	public class AudioListener : Behaviour { }

	public class Sprite : Object {
		internal Sprite() { }
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	public class Camera : Behaviour {
		// the first enabled camera on an active object tagged MainCamera
		public static Camera main {
			get {
				foreach (GameObject g in Host.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (Camera c in g.GetComponents<Camera>())
							if (c.enabled) return c;
				return null;
			}
		}
	}

	public enum ParticleSystemSimulationSpace { Local }

	// Emit records where particles start so a run can check them; nothing is drawn or simulated.
	public class ParticleSystem : Component {
		public struct MinMaxCurve {
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
		}
		public struct EmissionModule {
			internal ParticleSystem system;
			public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
			public MinMaxCurve rate { get => system.emissionRate; set => system.emissionRate = value; }
		}
		public struct EmitParams {
			internal bool hasPosition;
			Vector3 pos;
			public Vector3 position { get => pos; set { pos = value; hasPosition = true; } }
			public float startLifetime { get; set; }
		}

		bool emissionEnabled = true;
		MinMaxCurve emissionRate = new MinMaxCurve(10f);
		readonly List<Vector3> positions = new List<Vector3>();

		public ParticleSystemSimulationSpace simulationSpace = ParticleSystemSimulationSpace.Local;
		public bool playOnAwake = true;
		public EmissionModule emission => new EmissionModule { system = this };
		public IReadOnlyList<Vector3> emittedPositions => positions;

		/// <summary>
		/// Does nothing here; in Unity it starts the system playing.
		/// </summary>
		public void Play() { }
		public void Emit(EmitParams p, int count) {
			Vector3 at = p.hasPosition ? p.position : transform.position;
			for (int i = 0; i < count; i++) positions.Add(at);
		}
	}
}

// Stand-in for Unity's player loop and scene loading: the host registers scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int frame, pending = -1;
		static bool pendingAdditive;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public float until;
			public int frame;
			public bool done;
		}

		/** Clears the world, the scenes and the clock, for a fresh start */
		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			routines.Clear();
			scenes.Clear();
			frame = 0;
			pending = -1;
			Time.time = 0;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
		}

		/** Registers a scene builder; scenes are numbered in the order they are added */
		public static void AddScene(string name, Action build) => scenes.Add(new KeyValuePair<string, Action>(name, build));

		/** Keeps an object and its children out of the running scene, to be copied by Instantiate */
		public static GameObject Prefab(GameObject g) {
			foreach (GameObject o in g.Hierarchy()) objects.Remove(o);
			return g;
		}

		/** One frame of 0.02 s: Start, FixedUpdate, Update, coroutines, LateUpdate, then any scene load */
		public static void Frame() {
			frame++;
			Time.deltaTime = 0.02f;
			Time.time = frame * 0.02f;
			for (Behaviour[] fresh; (fresh = Live().Where(b => !b.started).ToArray()).Length > 0;) {
				foreach (Behaviour b in fresh) Run(b, "Start");
			}
			Send("FixedUpdate");
			Send("Update");
			RunRoutines();
			Send("LateUpdate");
			Input.EndFrame();
			if (pending >= 0) Apply();
		}

		static IEnumerable<Behaviour> Live() => objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled);

		static void Send(string message) {
			foreach (Behaviour b in Live().Where(b => b.started).ToArray()) Run(b, message);
		}

		static void Run(Behaviour b, string message) {
			if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
			b.started = true;
			Call(b, message, null);
		}

		internal static void Load(string name, bool additive) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) {
				Console.WriteLine($"Level '{name}' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pending = index;
			pendingAdditive = additive;
		}

		static void Apply() {
			int index = pending;
			pending = -1;
			if (!pendingAdditive) {
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) Object.Destroy(g);
				Application.loadedLevel = index;
				Application.loadedLevelName = scenes[index].Key;
			}
			scenes[index].Value();
			Console.WriteLine("[scene] " + scenes[index].Key);
			foreach (Behaviour b in Live().ToArray()) Call(b, "OnLevelWasLoaded", index);
		}

		/** Calls the component's methods of that name, with the one argument where they take one */
		internal static object Call(Component c, string name, object value) {
			string key = c.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo[] found)) {
				methods[key] = found = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
			}
			object result = null;
			foreach (MethodInfo m in found) {
				try {
					result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				} catch (TargetInvocationException e) {
					Console.WriteLine(e.InnerException);
				}
			}
			return result;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name) {
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Step(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name) {
			foreach (Routine r in routines.Where(r => r.owner == owner && r.name == name)) r.done = true;
		}

		static void Step(Routine r) {
			try {
				r.done = r.body == null || !r.body.MoveNext();
			} catch (Exception e) {
				Console.WriteLine(e);
				r.done = true;
			}
			if (r.done) return;
			r.frame = frame;
			r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds - 0.0001f : 0;
		}

		/** Resumes the coroutines that are due; those of destroyed or inactive behaviours end */
		static void RunRoutines() {
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) r.done = true;
				if (!r.done && frame > r.frame && Time.time >= r.until) Step(r);
			}
			routines.RemoveAll(r => r.done);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

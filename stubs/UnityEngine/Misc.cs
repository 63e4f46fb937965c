// Stand-in for the rest of Unity that the scripts touch: rendering, camera, animation, audio, input, settings and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Keeps rendering, camera and audio state as plain fields that nothing draws or plays.
	/// Animation and AudioSource move their time in Update and print what starts. PlayerPrefs
	/// writes key=value lines, and Input reads key state set through SetKey.
	/// </summary>
	public class Texture : Object { }

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5, fieldOfView = 60;

		/** The enabled camera tagged MainCamera */
		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/** A plain perspective projection onto the whole screen, in pixels; z is the depth */
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = v.z * (float)Math.Tan(fieldOfView / 2 * Mathf.Deg2Rad), w = h * Screen.width / Screen.height;
			return new Vector3((v.x / w + 1) / 2 * Screen.width, (v.y / h + 1) / 2 * Screen.height, v.z);
		}
	}

	public class AnimationState {
		public float speed = 1, time, length = 1;
		public bool enabled;
	}

	/** Each clip is a blank placeholder one second long, made on first use; clips that end stop */
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing, shown;

		/// <summary>
		/// A clip name with no state gets a new state here, where Unity's indexer gives null for an
		/// unknown clip.
		/// </summary>
		public AnimationState this[string clip] {
			get {
				if (!states.TryGetValue(clip, out AnimationState s)) states[clip] = s = new AnimationState();
				return s;
			}
		}

		/** Plays the first clip */
		public void Play() => Play(states.Keys.FirstOrDefault() ?? "Default");

		public void Play(string clip) {
			foreach (AnimationState s in states.Values) s.enabled = false;
			this[clip].enabled = true;
			playing = clip;
		}

		/// <summary>
		/// Switches at once with no blending, where Unity fades between the clips over time.
		/// </summary>
		public void CrossFade(string clip) => Play(clip);
		public bool IsPlaying(string clip) => this[clip].enabled;

		public void Stop() {
			foreach (AnimationState s in states.Values) {
				s.enabled = false;
				s.time = 0;
			}
			playing = null;
		}

		void Update() {
			foreach (AnimationState s in states.Values.Where(s => s.enabled)) {
				s.time += Time.deltaTime * s.speed;
				if (s.time > s.length || s.time < 0) {
					s.time = 0;
					s.enabled = false;
				}
			}
		}

		/** Prints the clip that the frame left playing, when it changed */
		void LateUpdate() {
			if (playing != shown && playing != null) Console.WriteLine($"[anim] {name}: {playing}");
			shown = playing;
		}
	}

	public class AudioClip : Object {
		public float length = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop, isPlaying;
		float time;

		public void Play() {
			isPlaying = true;
			time = 0;
			Console.WriteLine((loop ? "[music] " : "[sound] ") + clip.name);
		}

		public void Stop() => isPlaying = false;

		void Update() {
			if (isPlaying && !loop && (time += Time.deltaTime) >= clip.length) isPlaying = false;
		}
	}

	/// <summary>
	/// Load never gives null here and always makes an AudioClip, where Unity gives null for a path
	/// with no asset.
	/// </summary>
	public static class Resources {
		/** A blank placeholder clip of that name */
		public static Object Load(string path) => new AudioClip { name = path };
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/** The host's part: the file that keeps the values between runs (none: memory only) */
		public static void Open(string path) {
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				int i = line.IndexOf('=');
				values[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}

		public static void Save() {
			if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
		}

		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => int.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static float GetFloat(string key, float defaultValue = 0) => float.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
	}

	public enum KeyCode { B, G, UpArrow, DownArrow, RightArrow, LeftArrow, Escape }

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		/** The host's part: a key pressed or released, read as such over the next frame */
		public static void SetKey(KeyCode key, bool pressed) {
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
		}
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName = "";
		public static int loadedLevel = -1;
		public static void LoadLevel(string name) => Engine.Load(name, false);
		public static void LoadLevelAdditive(string name) => Engine.Load(name, true);
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	/// <summary>
	/// The type is ignored, so adding a component adds nothing more, where Unity also adds the
	/// required component.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

// Stand-in for the Unity engine, which can't be had here: the frame loop, time, input, the
// application, PlayerPrefs and scene loading. Engine is the stand-in's own entry for a host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	/// <summary>
	/// Runs the current scene's objects frame by frame, as the engine's player loop does.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>
		/// The host's physics, run each frame after Start and before Update.
		/// </summary>
		public static Action physics;
		static readonly List<Call> calls = new List<Call>();
		static double clock;
		static int frameCount;

		/// <summary>
		/// One frame. Returns true when it loaded a scene, which starts on the next frame.
		/// </summary>
		public static bool Frame(float deltaTime) {
			frameCount++;
			clock += deltaTime;
			Time.time = (float) clock;
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "OnEnable");
					Send(b, "Start");
				}
			}
			if (physics != null) {
				physics();
			}
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (b.started && b.gameObject.activeInHierarchy) {
					Send(b, "Update");
				}
			}
			foreach (Call c in calls.ToArray()) {
				if (!c.owner.gameObject.inScene) {
					calls.Remove(c);
				}
				else if (c.frame < frameCount && c.due <= clock) {
					Run(c);
				}
			}
			Input.Clear();

			string load = SceneManager.pending;
			if (load == null) {
				return false;
			}
			SceneManager.pending = null;
			foreach (GameObject g in scene) {
				g.inScene = false;
			}
			scene.Clear();
			calls.Clear();
			SceneManager.builders[load]();
			return true;
		}

		/// <summary>
		/// Takes an object out of the scene to serve as a prefab: it gets no Start or Update and
		/// is not found.
		/// </summary>
		public static void Prefab(GameObject go) {
			go.Leave();
		}

		/// <summary>
		/// Calls a method by name, private ones included, as the engine calls Start and Update.
		/// </summary>
		internal static object Send(Component c, string method, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Schedule(Call c, float delay) {
			c.due = clock + delay;
			c.frame = frameCount;
			calls.Add(c);
		}

		/// <summary>
		/// Steps a coroutine; it waits for a WaitForSeconds, or else for the next frame.
		/// </summary>
		internal static void Resume(Call c) {
			calls.Remove(c);
			if (c.routine.MoveNext()) {
				WaitForSeconds wait = c.routine.Current as WaitForSeconds;
				Schedule(c, wait == null ? 0f : wait.seconds);
			}
		}

		static void Run(Call c) {
			if (c.routine != null) {
				Resume(c);
				return;
			}
			Send(c.owner, c.method);
			if (c.rate > 0) {
				c.due += c.rate;
			}
			else {
				calls.Remove(c);
			}
		}
	}

	/// <summary>
	/// An Invoke, an InvokeRepeating or a coroutine waiting to run.
	/// </summary>
	class Call {
		public MonoBehaviour owner;
		public string method;
		public IEnumerator routine;
		public float rate;
		public double due;
		public int frame;
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode {
		Escape
	}

	/// <summary>
	/// What the host presses lasts for one frame.
	/// </summary>
	public static class Input {
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseButton;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button) {
			return mouseButton && button == 0;
		}

		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static void PressKey(KeyCode key) {
			keys.Add(key);
		}

		public static void PressMouseButton() {
			mouseButton = true;
		}

		public static void MoveAxis(string axisName, float value) {
			axes[axisName] = value;
		}

		internal static void Clear() {
			keys.Clear();
			mouseButton = false;
			axes.Clear();
		}
	}

	public static class Application {
		public static event Action quitting;

		public static void Quit() {
			Console.WriteLine("Application: Quit");
			if (quitting != null) {
				quitting();
			}
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Application: OpenURL " + url);
		}
	}

	/// <summary>
	/// Kept in memory, or in a file of "key\tvalue" lines rewritten on each change.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		public static void UseFile(string path) {
			file = path;
			values.Clear();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					string[] pair = line.Split('\t', 2);
					values[pair[0]] = pair[1];
				}
			}
		}

		public static string GetString(string key) {
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
			Write();
		}

		public static void DeleteAll() {
			values.Clear();
			Write();
		}

		static void Write() {
			if (file != null) {
				File.WriteAllLines(file, values.Select(v => v.Key + "\t" + v.Value));
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode {
		Single
	}

	/// <summary>
	/// A load takes effect at the end of the frame: the scene's objects are dropped and the
	/// builder the host registered for that name makes the new ones.
	/// </summary>
	public static class SceneManager {
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string pending;

		public static void LoadScene(string sceneName) {
			pending = sceneName;
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode) {
			pending = sceneName;
		}
	}
}

// Stand-in for Unity's player loop (UnityEngine), not the engine: the host builds scenes and steps frames through Engine,
// and feeds input through Input.Press, Input.SetAxis and Input.AddTouch. Time, Application, Input, Screen, Random, PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static List<(MonoBehaviour owner, IEnumerator routine, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, int)>();
		static int frame;
		internal static string nextLevel;

		// Builds the named scene's objects: the host's part.
		public static Action<string> SceneBuilder;
		public static bool quitting;
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void Load (string level) {
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) g.DestroyNow();
			objects.Clear(); destroys.Clear(); waiting.Clear(); Physics.touching.Clear();
			nextLevel = null;
			Application.loadedLevelName = level;
			Time.timeSinceLevelLoad = 0;
			SceneBuilder(level);
		}

		// Takes the object and its children out of the scene: what Instantiate copies.
		public static GameObject Prefab (GameObject g) {
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Prefab(child.gameObject);
			return g;
		}

		public static void Step (float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			GL.lines.Clear();
			Gizmos.spheres.Clear();
			MonoBehaviour[] scripts = Scripts();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started)) {
				s.started = true;
				Call(s, "Start");
			}
			foreach (MonoBehaviour s in scripts) if (Running(s)) Call(s, "Update");
			foreach (var w in waiting.ToArray())
				if (w.frame <= frame) { waiting.Remove(w); if (Running(w.owner)) Resume(w.owner, w.routine); }
			Physics.Collide();
			foreach (var d in destroys.ToArray())
				if (d.due <= Time.timeSinceLevelLoad) { destroys.Remove(d); if (d.obj is GameObject g && g) g.DestroyNow(); }
			Input.EndFrame();
			if (nextLevel != null) Load(nextLevel);
		}

		static MonoBehaviour[] Scripts () {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();
		}
		static bool Running (MonoBehaviour s) { return s.started && s && s.enabled && s.gameObject.activeInHierarchy; }

		// Runs to its next yield; WaitForEndOfFrame resumes after this frame's Updates, anything else after the next frame's.
		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) waiting.Add((owner, routine, routine.Current is WaitForEndOfFrame ? frame : frame + 1));
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static void Call (MonoBehaviour script, string name, params object[] args) {
			Type type = script.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[(type, name)] = m;
			}
			try { m?.Invoke(script, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}

	public static class Application {
		public static string loadedLevelName;
		// At the end of the frame.
		public static void LoadLevel (string name) { Engine.nextLevel = name; }
		/// <summary>
		/// Only raises the quitting flag for the host; unlike Unity's Quit, the program keeps
		/// running.
		/// </summary>
		public static void Quit () { Engine.quitting = true; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 480 here, whereas Unity reports the size of the real screen or window.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum KeyCode { E, Q, PageUp, PageDown, Escape, Menu, Pause }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static HashSet<string> pressed = new HashSet<string>();
		static List<Touch> touchList = new List<Touch>();
		static float horizontal, vertical;

		// The host's: a key or button pressed, or a touch, in the next frame; axes held from now on.
		public static void Press (string keyOrButton) { pressed.Add(keyOrButton); }
		public static void AddTouch (Touch t) { touchList.Add(t); }
		public static void SetAxis (float h, float v) { horizontal = h; vertical = v; }
		internal static void EndFrame () { pressed.Clear(); touchList.Clear(); }

		public static bool GetKeyDown (KeyCode key) { return pressed.Contains(key.ToString()); }
		public static bool GetButtonDown (string button) { return pressed.Contains(button); }
		/// <summary>
		/// Any axis other than Horizontal and Vertical reads 0 here. Unity throws for an axis that
		/// is not set up and smooths keyboard axes over time.
		/// </summary>
		public static float GetAxis (string axis) { return axis == "Horizontal" ? horizontal : axis == "Vertical" ? vertical : 0; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState (int seed) { random = new System.Random(seed); }
		/// <summary>
		/// Never returns max in this stub, while Unity's float Range includes both ends.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble() * (max - min); }
		public static int Range (int min, int max) { return max > min ? random.Next(min, max) : min; }
	}

	// Kept in the file that the host names through Open; a line a key: name, i or f, value.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static void Open (string path) {
			file = path;
			prefs.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				prefs[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object) float.Parse(p[2], CultureInfo.InvariantCulture);
		}

		static void Set (string key, object value) {
			prefs[key] = value;
			// Writes the whole file on every Set, while Unity keeps changes in memory until
			// PlayerPrefs.Save or a normal quit.
			if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static void SetInt (string key, int value) { Set(key, value); }
		public static void SetFloat (string key, float value) { Set(key, value); }
		public static int GetInt (string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
	}
}

// Stand-in for the Unity engine: only the members that src/ and the console host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class GameObject {
		List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public void SetActive (bool value) { activeSelf = value; }
	}

	public class Component {
		public GameObject gameObject;
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Camera : Component {
		public Color backgroundColor;
	}

	public class Sprite {}

	public class MonoBehaviour : Component {
		// what the scene has scheduled; a scene change drops it
		internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>> ();
		internal static List<IEnumerator> routines = new List<IEnumerator> ();

		// calls the named method, private ones too
		public void SendMessage (string methodName) {
			// Calls the method on this script alone, where Unity reaches every script on the
			// object.
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null);
		}
		public void Invoke (string methodName, float time) {
			invokes.Add (new KeyValuePair<float, Action> (Time.time + time, () => SendMessage (methodName)));
		}
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add (routine);
		}
		// one frame, as the host runs it
		public void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			SendMessage ("Update");
			foreach (var due in invokes.FindAll (i => i.Key <= Time.time)) {
				invokes.Remove (due);
				due.Value ();
			}
			// Each routine steps once per frame whatever it yielded, where Unity would honour
			// waits such as WaitForSeconds.
			foreach (IEnumerator routine in routines.ToArray ())
				if (!routine.MoveNext ())
					routines.Remove (routine);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color Lerp (Color from, Color to, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
		public override string ToString () { return string.Format ("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Mathf {
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		// max is left out
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	// ints by key, saved to a text file beside the program
	public static class PlayerPrefs {
		static string path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> prefs = File.Exists (path)
			? File.ReadAllLines (path).Select (l => l.Split (' ')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static int GetInt (string key) { return prefs.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void Save () { File.WriteAllLines (path, prefs.Select (p => p.Key + " " + p.Value)); }
	}

	public static class Application {
		public static string loadedLevelName;
		/// <summary>
		/// Only records the name and drops scheduled calls. Unity would replace the scene itself;
		/// here the host does that by calling LoadScene again.
		/// </summary>
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			MonoBehaviour.invokes.Clear ();
			MonoBehaviour.routines.Clear ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Image : Component {
		public Sprite overrideSprite;
	}
}

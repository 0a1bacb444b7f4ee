// Stand-in for the Unity engine's static services (UnityEngine), not a rebuild of Unity: only the
// members that the scripts, the example and the tests call. PlayerPrefs are kept in memory, and
// Application leaves what it was asked to do readable instead of doing it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		public static string GetString (string key) {
			string value;
			return values.TryGetValue (key, out value) ? value : "";
		}

		public static void SetString (string key, string value) {
			values [key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		public static string openedURL;
		public static bool quitRequested;

		/// <summary>Ends the current scene's objects; the host builds the scene of that name.</summary>
		public static void LoadLevel (string name) {
			Engine.EndScene ();
			loadedLevelName = name;
		}

		public static void Quit () {
			quitRequested = true;
		}

		public static void OpenURL (string url) {
			openedURL = url;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}
	}

	public static class Time {
		public static float fixedDeltaTime {
			get { return 0.02f; }
		}

		public static float time {
			get { return (float)(Engine.steps * 0.02); }
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		/// <summary>From min up to max, max excluded.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		/// <summary>Between the two, whichever is the larger.</summary>
		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Physics2D {
		/// <summary>The first live collider on a masked layer within the radius of the point.</summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask) {
			foreach (GameObject g in Engine.Live ().Where (g => (layerMask & 1 << g.layer) != 0)) {
				foreach (Collider2D collider in g.components.OfType<Collider2D> ()) {
					Vector2 at = collider.transform.position;
					float dx = Math.Max (Math.Abs (point.x - at.x) - collider.size.x / 2, 0);
					float dy = Math.Max (Math.Abs (point.y - at.y) - collider.size.y / 2, 0);
					if (dx * dx + dy * dy <= radius * radius) {
						return collider;
					}
				}
			}
			return null;
		}
	}
}

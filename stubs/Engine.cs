// Stand-in for the Unity engine's player loop (not a rebuild of Unity): the host, here the example
// and the tests, runs the scene one physics step at a time with Step, reports trigger contacts with
// Touch, keeps prefab assets out of the running scene with Prefab and presses keys with PressKey.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnitySampleAssets.CrossPlatformInput;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static int steps;
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		/// <summary>
		/// Start once on each new behaviour, then FixedUpdate and Update, moves each body by its
		/// velocity (no gravity, no collisions), advances the clock, runs the Invoke calls that are
		/// due and ends the key presses.
		/// </summary>
		public static void Step () {
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (started.Add (behaviour)) {
					Call (behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				Call (behaviour, "FixedUpdate", null);
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				Call (behaviour, "Update", null);
			}
			foreach (Rigidbody2D body in Live ().Select (g => g.GetComponent<Rigidbody2D> ()).Where (body => body != null)) {
				body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
			}
			steps++;
			foreach (var call in invokes.Where (call => call.due <= Time.time + 0.0001f).ToList ()) {
				invokes.Remove (call);
				if (call.target) {
					Call (call.target, call.method, null);
				}
			}
			Input.keysDown.Clear ();
			scene.RemoveAll (g => g.destroyed);
		}

		public static void Run (float seconds) {
			for (float end = Time.time + seconds - 0.0001f; Time.time < end;) {
				Step ();
			}
		}

		/// <summary>
		/// A trigger contact: each of the two objects that is active gets OnTriggerEnter2D with the
		/// other's collider.
		/// </summary>
		public static void Touch (GameObject a, GameObject b) {
			if (a.activeInHierarchy) {
				a.SendMessage ("OnTriggerEnter2D", b.GetComponent<Collider2D> ());
			}
			if (b.activeInHierarchy) {
				b.SendMessage ("OnTriggerEnter2D", a.GetComponent<Collider2D> ());
			}
		}

		public static GameObject Prefab (GameObject prefab) {
			scene.Remove (prefab);
			foreach (Transform child in prefab.transform.children) {
				Prefab (child.gameObject);
			}
			return prefab;
		}

		public static void PressKey (KeyCode key) {
			Input.keysDown.Add (key);
		}

		/// <summary>Ends the scene and sets the clock, the input and the application back.</summary>
		public static void Reset () {
			EndScene ();
			invokes.Clear ();
			started.Clear ();
			steps = 0;
			Input.keysDown.Clear ();
			CrossPlatformInputManager.axes.Clear ();
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.targetFrameRate = 0;
			Application.loadedLevelName = Application.openedURL = null;
			Application.quitRequested = false;
		}

		internal static void EndScene () {
			foreach (GameObject g in scene.ToList ()) {
				Object.Destroy (g);
			}
			scene.Clear ();
		}

		/// <summary>A message reaches a method of that name, private too; one without a parameter gets no argument.</summary>
		internal static void Call (Component target, string method, object value) {
			MethodInfo found = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null) {
				found.Invoke (target, BindingFlags.DoNotWrapExceptions, null, found.GetParameters ().Length == 0 ? null : new [] { value }, null);
			}
		}

		internal static IEnumerable<GameObject> Live () {
			return scene.ToList ().Where (g => g.activeInHierarchy);
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return Live ().SelectMany (g => g.components.OfType<MonoBehaviour> ().ToList ()).Where (b => b && b.gameObject.activeInHierarchy);
		}
	}
}

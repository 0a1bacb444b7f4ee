// Stand-in for the Unity engine's objects and components (UnityEngine), not a rebuild of Unity:
// only the members that the scripts, the example and the tests call. Nothing is drawn or heard;
// Engine runs the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>A destroyed object compares equal to null and converts to false, as in the engine.</summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// Only a GameObject can be copied here, whereas Unity also instantiates components and
		/// other objects.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy ();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// The object is destroyed at once, so == null is true immediately, whereas Unity defers
		/// destruction until after the current frame's update.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.MarkDestroyed ();
		}

		internal virtual void MarkDestroyed () {
			destroyed = true;
		}

		static bool Alive (Object obj) {
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static implicit operator bool (Object obj) {
			return Alive (obj);
		}

		public static bool operator == (Object a, Object b) {
			return ReferenceEquals (a, b) || !Alive (a) && !Alive (b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return base.Equals (other);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}
	}

	/// <summary>A new GameObject joins the running scene.</summary>
	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// No Awake or OnEnable runs here, unlike Unity, and Start waits for Engine.Step.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			Attach (component);
			return component;
		}

		void Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			if (component is Transform) {
				transform = (Transform)component;
			}
		}

		/// <summary>
		/// A message with no receiver is ignored here, whereas Unity's default logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (behaviour, methodName, value);
			}
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.Live ().FirstOrDefault (g => g.tag == tag);
		}

		/// <summary>A copy with its own components and children, each with its own state, in the scene.</summary>
		internal GameObject Copy () {
			GameObject copy = (GameObject)MemberwiseClone ();
			copy.components = new List<Component> ();
			foreach (Component component in components) {
				copy.Attach (component.Copy ());
			}
			Engine.scene.Add (copy);
			foreach (Transform child in transform.children) {
				child.gameObject.Copy ().transform.parent = copy.transform;
			}
			return copy;
		}

		internal override void MarkDestroyed () {
			base.MarkDestroyed ();
			foreach (Component component in components) {
				component.MarkDestroyed ();
			}
			foreach (Transform child in transform.children) {
				child.gameObject.MarkDestroyed ();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Copy () {
			return (Component)MemberwiseClone ();
		}
	}

	public class MonoBehaviour : Component {
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}

		public bool IsInvoking (string methodName) {
			return Engine.invokes.Exists (call => call.target == this && call.method == methodName);
		}
	}

	/// <summary>Position and rotation are kept relative to the parent; no scale.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// The stub keeps localPosition, so the world position follows the new parent, whereas
			// Unity's parent setter keeps the world position instead.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.AngleAxis (yAngle, Vector3.up) * Quaternion.AngleAxis (xAngle, new Vector3 (1, 0, 0)) * Quaternion.AngleAxis (zAngle, new Vector3 (0, 0, 1));
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			return Quaternion.Inverse (rotation) * (point - position);
		}

		internal override Component Copy () {
			Transform copy = (Transform)base.Copy ();
			copy.children = new List<Transform> ();
			copy.parentTransform = null;
			return copy;
		}
	}

	/// <summary>Mass 1: a force changes the velocity by force × one step's time.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce (Vector2 force, ForceMode2D mode) {
			velocity = velocity + force * Time.fixedDeltaTime;
		}
	}

	public enum ForceMode2D { Force }

	/// <summary>A box of this size round its object's position; a point while the size is zero.</summary>
	public class Collider2D : Component {
		public Vector2 size;
	}

	public class Collision2D {
	}

	public class Animator : Component {
		Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetBool (string name, bool value) {
			parameters [name] = value;
		}

		public void SetInteger (string name, int value) {
			parameters [name] = value;
		}

		public void SetFloat (string name, float value) {
			parameters [name] = value;
		}

		public bool GetBool (string name) {
			return Get<bool> (name);
		}

		public int GetInteger (string name) {
			return Get<int> (name);
		}

		public float GetFloat (string name) {
			return Get<float> (name);
		}

		T Get<T> (string name) {
			object value;
			return parameters.TryGetValue (name, out value) ? (T)value : default (T);
		}

		internal override Component Copy () {
			Animator copy = (Animator)base.Copy ();
			copy.parameters = new Dictionary<string, object> (parameters);
			return copy;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true once set, whereas in Unity it turns false when the clip ends.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material ();

		internal override Component Copy () {
			Renderer copy = (Renderer)base.Copy ();
			copy.material = new Material { mainTextureOffset = material.mainTextureOffset };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color;
	}
}

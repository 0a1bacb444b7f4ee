// Stand-in for Unity's UI (UnityEngine.UI), not a rebuild of it: only the members that the scripts
// call. Nothing is drawn; a tap is the host calling the script's handler.
using System;

namespace UnityEngine.UI {
	public class Button : Component {
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text;
	}

	public class Slider : Component {
		float current;

		/// <summary>From 0 to 1.</summary>
		public float value {
			get { return current; }
			set { current = Math.Clamp (value, 0f, 1f); }
		}
	}
}

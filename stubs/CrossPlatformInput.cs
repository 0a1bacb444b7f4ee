// Stand-in for the sample assets' cross-platform input (UnitySampleAssets.CrossPlatformInput): the
// on-screen joystick, here the host, sets an axis and the scripts read it.
using System.Collections.Generic;

namespace UnitySampleAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string name) {
			float value;
			return axes.TryGetValue (name, out value) ? value : 0;
		}

		public static void SetAxis (string name, float value) {
			axes [name] = value;
		}
	}
}

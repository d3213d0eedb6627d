// A plain stand-in for the Unity engine: the mouse input and the GUI box that src/ calls, set and read by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		public static Vector3 mousePosition;

		private static readonly bool[] sDown = new bool[3];
		private static readonly bool[] sUp = new bool[3];

		public static bool GetMouseButtonDown (int button) { return sDown[button]; }
		public static bool GetMouseButtonUp (int button) { return sUp[button]; }

		// For the host: a press or a release that the scripts see during the next frame only.
		public static void SetMouseButton (int button, bool isDown) {
			(isDown ? sDown : sUp)[button] = true;
		}

		internal static void ClearButtonEvents () {
			Array.Clear(sDown);
			Array.Clear(sUp);
		}
	}

	public static class GUI {
		// The boxes drawn in the latest frame, for the host to read.
		public static readonly List<Rect> Boxes = new List<Rect>();

		public static void Box (Rect position, string text) {
			Boxes.Add(position);
		}
	}
}

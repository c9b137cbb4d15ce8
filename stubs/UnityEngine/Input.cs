// Stand-in for the Unity engine's input: buttons, axes and one-finger touches, set by the console
// host or a test instead of a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static readonly HashSet<string> held = new HashSet<string>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly List<Touch> touches = new List<Touch>();

		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0.0f; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Not a Unity call: a button held down or let go.</summary>
		public static void SetButton(string buttonName, bool down)
		{
			if (down) held.Add(buttonName);
			else held.Remove(buttonName);
		}

		/// <summary>Not a Unity call: an axis set between -1 and 1.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>Not a Unity call: one finger put down, moved or lifted.</summary>
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			touches.Clear();
			touches.Add(new Touch { phase = phase, position = position });
		}

		internal static void endFrame()
		{
			if (touches.Count == 0) return;
			Touch t = touches[0];
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touches.Clear();
			else
			{
				t.phase = TouchPhase.Stationary;
				touches[0] = t;
			}
		}

		internal static void Reset()
		{
			held.Clear();
			axes.Clear();
			touches.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}

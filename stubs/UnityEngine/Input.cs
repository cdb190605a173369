// Stand-in for the Unity engine: input (fed by the host), time and screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Escape = 27,
		UpArrow = 273,
		DownArrow = 274,
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// Mouse and keys as the game reads them. The host sets the state before each frame; the down
	/// and up tests compare it with the previous frame's.
	public static class Input
	{
		private static Vector3 mousePosition_ = Vector3.zero;
		private static bool mouseHeld;
		private static bool mouseHeldBefore;
		private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> keysHeldBefore = new HashSet<KeyCode>();

		/// Where the current press began, in Unity's bottom-left screen coordinates.
		internal static Vector3 pressPosition = Vector3.zero;

		/// Bottom-left origin, as Unity.
		public static Vector3 mousePosition { get { return mousePosition_; } }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseHeldBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseHeldBefore; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysHeld.Contains(key) && !keysHeldBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keysHeld.Contains(key) && keysHeldBefore.Contains(key); }

		// ---- host side ----

		/// Sets the pointer for the next frame (x, y in bottom-left screen coordinates).
		public static void SetMouse(float x, float y, bool held)
		{
			mousePosition_ = new Vector3(x, y, 0f);
			if (held && !mouseHeld)
			{
				pressPosition = mousePosition_;
			}
			mouseHeld = held;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
			{
				keysHeld.Add(key);
			}
			else
			{
				keysHeld.Remove(key);
			}
		}

		/// Text typed on the keyboard, taken by the text field that has the focus.
		public static void TypeText(string text)
		{
			GUI.typed = (GUI.typed ?? string.Empty) + text;
		}

		internal static void EndFrame()
		{
			mouseHeldBefore = mouseHeld;
			keysHeldBefore.Clear();
			keysHeldBefore.UnionWith(keysHeld);
		}
	}

	public static class Time
	{
		/// A fixed step: the time in a frame does not depend on the machine.
		public static float deltaTime { get { return 1f / 30f; } }

		/// Seconds since the start, advanced by deltaTime each frame.
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 720; } }
	}
}

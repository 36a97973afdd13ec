// Stand-in for the Unity engine's Input: keys, mouse and touches, set by the host for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Menu, F6 }
	public enum TouchPhase { Began, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static bool mouseDown;
		static Vector3 mouse;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool anyKey { get { return held.Count > 0 || mouseDown || touches.Count > 0; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host side: a key held for the coming frame.</summary>
		internal static void HoldKey(KeyCode key) { held.Add(key); }
		/// <summary>Host side: a touch in the coming frame at a screen point (origin bottom left).
		/// A tap that begins also presses mouse button 0 there, as a phone does.</summary>
		internal static void SetTouch(Vector2 position, TouchPhase phase, int tapCount)
		{
			touches.Clear();
			touches.Add(new Touch { position = position, phase = phase, tapCount = tapCount });
			mouse = position;
			mouseDown = phase == TouchPhase.Began;
		}
		internal static void EndFrame() { held.Clear(); touches.Clear(); mouseDown = false; }
	}
}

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
		static int frame, tapFrame, taps;
		static Vector2 tapAt;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool anyKey { get { return held.Count > 0 || mouseDown || touches.Count > 0; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host side: a key held for the coming frame.</summary>
		internal static void HoldKey(KeyCode key) { held.Add(key); }
		/// <summary>Host side: a touch in the coming frame at a screen point (origin bottom left).
		/// A tap that begins also presses mouse button 0 there, as a phone does. As on a phone, a
		/// touch that begins within 0.3 s and 100 pixels of the last one's start counts one more
		/// tap, else 1; the count stays with the touch while it is held.</summary>
		internal static void SetTouch(Vector2 position, TouchPhase phase)
		{
			if (phase == TouchPhase.Began)
			{
				taps = frame - tapFrame <= 0.3f / Time.frameLength && Vector3.Distance(position, tapAt) <= 100 ? taps + 1 : 1;
				tapFrame = frame;
				tapAt = position;
			}
			touches.Clear();
			touches.Add(new Touch { position = position, phase = phase, tapCount = taps });
			mouse = position;
			mouseDown = phase == TouchPhase.Began;
		}
		internal static void EndFrame() { held.Clear(); touches.Clear(); mouseDown = false; frame++; }
		internal static void Reset() { EndFrame(); taps = 0; tapFrame = int.MinValue / 2; }
	}
}

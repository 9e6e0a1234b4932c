// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: one touch and key presses set by the host
// (Input.SetTouch / ClearTouch / PressKey) for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static bool touching, began, moved;
		static Vector2 touchPos;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// Host hooks: a touch held at a screen position (Began on its first frame) until ClearTouch.
		public static void SetTouch(Vector2 screenPosition)
		{
			if (!touching) began = true;
			else if (screenPosition != touchPos) moved = true;
			touching = true;
			touchPos = screenPosition;
		}
		public static void ClearTouch() { touching = began = moved = false; }
		// GetKeyDown(k) is true during the next frame only.
		public static void PressKey(KeyCode k) { keysDown.Add(k); }

		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || !touching) throw new ArgumentOutOfRangeException("index");
			return new Touch { position = touchPos, phase = began ? TouchPhase.Began : moved ? TouchPhase.Moved : TouchPhase.Stationary };
		}
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && touching; }

		internal static void EndFrame() { keysDown.Clear(); began = moved = false; }
		internal static void Reset() { touching = false; EndFrame(); }
	}
}

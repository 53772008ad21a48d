// Stand-in for Unity's Input and TouchScreenKeyboard: the host presses keys, holds axes and buttons, and swipes.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Space, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TouchScreenKeyboardType { Default }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static HashSet<string> buttonsPressed = new HashSet<string>(), buttonsHeld = new HashSet<string>();
		static Queue<Touch> touchQueue = new Queue<Touch>();
		static Touch[] currentTouches = new Touch[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void PressKey(KeyCode key) { keysPressed.Add(key); }
		public static void PressButton(string name) { buttonsPressed.Add(name); }
		public static void Swipe(Vector2 from, Vector2 to)
		{
			touchQueue.Enqueue(new Touch { position = from, phase = TouchPhase.Began });
			touchQueue.Enqueue(new Touch { position = to, phase = TouchPhase.Ended });
		}

		internal static void BeginFrame()
		{
			keysDown = keysPressed; keysPressed = new HashSet<KeyCode>();
			buttonsHeld = buttonsPressed; buttonsPressed = new HashSet<string>();
			currentTouches = touchQueue.Count > 0 ? new[] { touchQueue.Dequeue() } : new Touch[0];
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// A button registered with PressButton counts as held only for the one frame after the
		/// next BeginFrame. In Unity, GetButton stays true for as long as the button is held down.
		/// </summary>
		public static bool GetButton(string name) { return buttonsHeld.Contains(name); }
		/// <summary>
		/// An axis name that was never set reads as 0 here. Unity throws an ArgumentException for
		/// an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }

		public static void Reset()
		{
			keysPressed.Clear(); keysDown.Clear(); buttonsPressed.Clear(); buttonsHeld.Clear();
			touchQueue.Clear(); currentTouches = new Touch[0]; axes.Clear();
		}
	}

	// Text is typed into input fields here, so the on-screen keyboard never reports done.
	public class TouchScreenKeyboard
	{
		public string text = "";
		public bool active = true;
		public bool done { get { return false; } }
		public static bool isSupported { get { return true; } }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return new TouchScreenKeyboard { text = text }; }
	}
}

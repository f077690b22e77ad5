// Stand-in for UnityEngine.Input: keys, the pointer (mouse button 0, one touch), tilt; state fed by the host through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		const string PointerKey = "mouse 0";

		// State as set since the last frame, and as latched for the current frame.
		static readonly HashSet<string> pendingDown = new HashSet<string>();
		static readonly HashSet<string> pressedSinceFrame = new HashSet<string>();
		static readonly HashSet<string> releasedSinceFrame = new HashSet<string>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> downThisFrame = new HashSet<string>();
		static readonly HashSet<string> upThisFrame = new HashSet<string>();

		// Host-settable values.
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);
		public static bool multiTouchEnabled { get; set; } = true;
		public static Gyroscope gyro { get; private set; } = new Gyroscope();

		public static bool GetKey(string name) { return held.Contains(Normalize(name)); }
		public static bool GetKeyDown(string name) { return downThisFrame.Contains(Normalize(name)); }
		public static bool GetKeyUp(string name) { return upThisFrame.Contains(Normalize(name)); }
		public static bool GetKey(KeyCode key) { return held.Contains(NameOf(key)); }
		public static bool GetKeyDown(KeyCode key) { return downThisFrame.Contains(NameOf(key)); }
		public static bool GetKeyUp(KeyCode key) { return upThisFrame.Contains(NameOf(key)); }

		// While the pointer is held down it is one finger on the screen, as on a phone.
		public static int touchCount
		{
			get { return held.Contains(PointerKey) ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			Touch touch = new Touch();
			if (index != 0 || touchCount == 0)
			{
				Debug.LogError("Input.GetTouch(" + index + "): no such touch");
				return touch;
			}
			touch.position = mousePosition;
			return touch;
		}

		// Engine: a key (by Input.GetKey's name) goes down or up; seen from the next frame.
		internal static void SetKeyState(string name, bool down)
		{
			string key = Normalize(name);
			if (down)
			{
				if (pendingDown.Add(key))
					pressedSinceFrame.Add(key);
			}
			else if (pendingDown.Remove(key))
				releasedSinceFrame.Add(key);
		}

		// Engine: mouse button 0, KeyCode.Mouse0 and the one touch are the same pointer.
		internal static void SetMouseButton(bool down)
		{
			SetKeyState(PointerKey, down);
		}

		// Engine, at the start of each frame: latch the state set since the last frame and work out its edges.
		internal static void BeginFrame()
		{
			downThisFrame.Clear();
			upThisFrame.Clear();
			foreach (string key in pressedSinceFrame)
				downThisFrame.Add(key);
			foreach (string key in releasedSinceFrame)
				upThisFrame.Add(key);
			pressedSinceFrame.Clear();
			releasedSinceFrame.Clear();
			held.Clear();
			foreach (string key in pendingDown)
				held.Add(key);
		}

		// Engine.Reset: nothing held, the pointer at the origin, the device flat.
		internal static void Reset()
		{
			pendingDown.Clear();
			pressedSinceFrame.Clear();
			releasedSinceFrame.Clear();
			held.Clear();
			downThisFrame.Clear();
			upThisFrame.Clear();
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0f, 0f, -1f);
			multiTouchEnabled = true;
			gyro = new Gyroscope();
		}

		// Unity's key names: "space", "mouse 0".
		static string NameOf(KeyCode key)
		{
			return key == KeyCode.Mouse0 ? PointerKey : key.ToString().ToLowerInvariant();
		}

		// Unity's names, as typed: "left", "Space".
		static string Normalize(string name)
		{
			return name == null ? "" : name.Trim().ToLowerInvariant();
		}
	}
}

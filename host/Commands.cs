using System;
using System.Globalization;
using UnityEngine;

namespace BeachFlags
{
	// The input commands, one a line: what a player does, fed to the engine.
	public static class Commands
	{
		// Frames run after each command so that its effect shows.
		public const int SettleFrames = 5;
		// Frames a tap is held, and the steps of a drag with no time given.
		const int HoldFrames = 3;
		const int DragSteps = 10;

		// Runs one command line; false on "quit".
		public static bool Run(string line)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) {
				return true;
			}
			switch (words[0]) {
			case "quit":
				return false;
			case "tap":
				if (Need(words, 2)) Tap(words[1]);
				break;
			case "key":
				if (Need(words, 2)) Engine.SetKey(words[1], true);
				break;
			case "keyup":
				if (Need(words, 2)) Engine.SetKey(words[1], false);
				break;
			case "mouse":
				if (Need(words, 3)) Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
				break;
			case "drag":
				if (Need(words, 3)) Drag(words);
				break;
			case "tilt":
				if (Need(words, 2)) Tilt(Number(words[1]) * Mathf.Deg2Rad);
				break;
			case "wait":
				if (Need(words, 2)) Engine.Run(Number(words[1]));
				break;
			case "list":
				List(words.Length > 1 ? words[1] : null);
				break;
			default:
				Engine.Log("unknown command: " + words[0]);
				break;
			}
			Engine.Frames(SettleFrames);
			return true;
		}

		// A touch on the object at path ("root/child/..."), pressed a few frames, then released.
		static void Tap(string path)
		{
			GameObject go = Find(path);
			if (go == null) {
				return;
			}
			Engine.TouchDown(go);
			Engine.Frames(HoldFrames);
			Engine.TouchUp();
		}

		// "drag x y [seconds] [object path]": a press at the pointer (on the object at path, if given), moved
		// to (x, y) over that time, then released: a swipe.
		static void Drag(string[] words)
		{
			float seconds;
			int next = 3;
			int steps = DragSteps;
			if (words.Length > next && float.TryParse(words[next], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				steps = Steps(seconds);
				next++;
			}
			string path = words.Length > next ? words[next] : null;
			GameObject go = path == null ? null : Find(path);
			if (path != null && go == null) {
				return;
			}
			Vector3 from = Input.mousePosition;
			Vector3 to = new Vector3(Number(words[1]), Number(words[2]), 0f);
			Engine.TouchDown(go);
			Engine.Frame();
			for (int i = 1; i <= steps; i++) {
				Input.mousePosition = Vector3.Lerp(from, to, (float)i / steps);
				Engine.Frame();
			}
			Engine.TouchUp();
		}

		// The phone held upright, rolled that far (to the right when positive): its gravity until the next tilt.
		static void Tilt(float radians)
		{
			Input.gyro.gravity = new Vector3(Mathf.Sin(radians), -Mathf.Cos(radians), 0f);
		}

		// The frames that seconds take (at least one).
		static int Steps(float seconds)
		{
			return Math.Max(1, (int)Math.Ceiling(seconds / Engine.FrameTime - 1e-4));
		}

		// Prints the active children of path (the active root objects without a path), each with what
		// the screen shows of it.
		static void List(string path)
		{
			if (path == null) {
				foreach (GameObject root in Engine.RootObjects()) {
					if (root.activeSelf) {
						Engine.Log("  " + root.name + Shows(root));
					}
				}
				return;
			}
			GameObject go = Find(path);
			if (go == null) {
				return;
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf) {
					Engine.Log("  " + path + "/" + child.name + Shows(child.gameObject));
				}
			}
		}

		// The sprite's name (and scale when not 1), the text and the local position of an object.
		static string Shows(GameObject go)
		{
			string line = "";
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (sprite != null) {
				line += "  sprite " + sprite.CurrentSprite.name;
				if (sprite.scale != Vector3.one) {
					line += " scale " + sprite.scale;
				}
			}
			tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
			UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
			if (mesh != null || uiText != null) {
				string text = (mesh != null ? mesh.text : uiText.text) ?? "";
				line += "  text \"" + text.Replace("\n", "\\n") + "\"";
			}
			return line + "  at " + go.transform.localPosition;
		}

		// An active object by path, as GameObject.Find takes it; prints what it could not find.
		static GameObject Find(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go == null) {
				Engine.Log("not found: " + path);
			}
			return go;
		}

		static bool Need(string[] words, int count)
		{
			if (words.Length < count) {
				Engine.Log("missing argument: " + string.Join(" ", words));
				return false;
			}
			return true;
		}

		static float Number(string text)
		{
			float value;
			if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
				Engine.Log("not a number: " + text);
			}
			return value;
		}
	}
}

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
		// Frames a tap is held, and the steps of a drag.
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
				if (Need(words, 3)) Drag(Number(words[1]), Number(words[2]), words.Length > 3 ? words[3] : null);
				break;
			case "wait":
				if (Need(words, 2)) Engine.Run(Number(words[1]));
				break;
			case "anim":
				if (Need(words, 4)) Anim(words[1], words[2], words[3]);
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

		// A press at the pointer (on the object at path, if given), moved to (x, y) frame by frame, then released: a swipe.
		static void Drag(float x, float y, string path)
		{
			GameObject go = path == null ? null : Find(path);
			if (path != null && go == null) {
				return;
			}
			Vector3 from = Input.mousePosition;
			Vector3 to = new Vector3(x, y, 0f);
			Engine.TouchDown(go);
			Engine.Frame();
			for (int i = 1; i <= DragSteps; i++) {
				Input.mousePosition = Vector3.Lerp(from, to, (float)i / DragSteps);
				Engine.Frame();
			}
			Engine.TouchUp();
		}

		// Sets an Animator parameter, as a clip would: true/false a bool, else a float (a whole number an int too).
		static void Anim(string path, string parameter, string value)
		{
			GameObject go = Find(path);
			if (go == null) {
				return;
			}
			Animator animator = go.GetComponent<Animator>();
			if (animator == null) {
				Engine.Log("no Animator on: " + path);
				return;
			}
			bool b;
			int i;
			if (bool.TryParse(value, out b)) {
				animator.SetBool(parameter, b);
				return;
			}
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) {
				animator.SetInteger(parameter, i);
			}
			animator.SetFloat(parameter, Number(value));
		}

		// Prints the active children of path (the active root objects without a path).
		static void List(string path)
		{
			if (path == null) {
				foreach (GameObject root in Engine.RootObjects()) {
					if (root.activeSelf) {
						Engine.Log("  " + root.name);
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
					Engine.Log("  " + path + "/" + child.name);
				}
			}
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

// Stand-in for iTween: ValueTo tweens a float from "from" to "to" over "time" seconds, sending "onupdate" and "oncomplete"; Stop ends every tween.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Every running tween, so that Stop() can end them all.
	private static List<iTween> tweens = new List<iTween>();

	private float from;
	private float to;
	private float time = 1f;
	private float delay;
	private bool ignoreTimeScale;
	private string onUpdate;
	private GameObject onUpdateTarget;
	private string onComplete;
	private GameObject onCompleteTarget;
	private object onCompleteParams;
	private float elapsed;
	private bool running;

	// Tweens a value on target: the current value goes to "onupdate" every frame, "oncomplete" is sent at the end.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (target == null || args == null) {
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.from = FloatArg(args, "from", 0f);
		tween.to = FloatArg(args, "to", 0f);
		tween.time = FloatArg(args, "time", 1f);
		tween.delay = FloatArg(args, "delay", 0f);
		tween.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		tween.onUpdate = args["onupdate"] as string;
		tween.onUpdateTarget = TargetArg(args, "onupdatetarget", target);
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = TargetArg(args, "oncompletetarget", target);
		tween.onCompleteParams = args["oncompleteparams"];
		tween.running = true;
		tweens.Add(tween);
	}

	// Stops every running tween: no more updates, no completion.
	public static void Stop()
	{
		List<iTween> all = new List<iTween>(tweens);
		tweens.Clear();
		foreach (iTween tween in all) {
			if (tween != null) {
				tween.End();
			}
		}
	}

	private static float FloatArg(Hashtable args, string key, float defaultValue)
	{
		if (!args.Contains(key) || args[key] == null) {
			return defaultValue;
		}
		return Convert.ToSingle(args[key]);
	}

	private static GameObject TargetArg(Hashtable args, string key, GameObject defaultTarget)
	{
		GameObject go = args[key] as GameObject;
		return go != null ? go : defaultTarget;
	}

	private void Update()
	{
		if (!running) {
			return;
		}
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) {
			return;
		}

		// Linear ease.
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		float value = from + (to - from) * t;
		if (onUpdate != null && onUpdate.Length > 0 && onUpdateTarget != null) {
			onUpdateTarget.SendMessage(onUpdate, value);
		}
		if (t < 1f) {
			return;
		}

		tweens.Remove(this);
		End();
		if (onComplete != null && onComplete.Length > 0 && onCompleteTarget != null) {
			if (onCompleteParams != null) {
				onCompleteTarget.SendMessage(onComplete, onCompleteParams);
			} else {
				onCompleteTarget.SendMessage(onComplete);
			}
		}
	}

	private void End()
	{
		running = false;
		Destroy(this);
	}

	private void OnDestroy()
	{
		running = false;
		tweens.Remove(this);
	}
}

// Stand-in for the ad networks' side: whether they have an ad to give (none under the host's --no-fill option), and their answers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdNetworks : MonoBehaviour
{
	// False: every ad load fails, as a network with no ad to give reports it.
	public static bool Fill = true;

	private static AdNetworks instance;
	private List<Action> failures = new List<Action>();

	// A load: prints how it went ("Ad: interstitial loaded"); true when an ad came. A failure reaches
	// the game's listeners on the next frame, as a network answers after the request has returned.
	public static bool Load(string ad, Action failed)
	{
		Debug.Log("Ad: " + ad + (Fill ? " loaded" : " failed to load (no fill)"));
		if (!Fill) {
			if (instance == null) {
				GameObject go = new GameObject("AdNetworks");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<AdNetworks>();
			}
			instance.failures.Add(failed);
		}
		return Fill;
	}

	// The plug-ins' instances live for the whole process: a listener on a component destroyed
	// since (a world reset leaves them behind) is not called.
	public static bool Alive(Delegate listener)
	{
		UnityEngine.Object owner = listener.Target as UnityEngine.Object;
		return !(listener.Target is UnityEngine.Object) || owner != null;
	}

	private void Update()
	{
		Action[] answers = failures.ToArray();
		failures.Clear();
		foreach (Action failed in answers) {
			failed();
		}
	}
}

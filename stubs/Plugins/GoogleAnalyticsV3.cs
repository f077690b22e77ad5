// Stand-in for the Google Analytics V3 plug-in: prints each logged event.
using UnityEngine;

public class GoogleAnalyticsV3
{
	private static GoogleAnalyticsV3 theInstance;

	// Always there (the plug-in's own needs a scene object first).
	public static GoogleAnalyticsV3 instance
	{
		get
		{
			if (theInstance == null) {
				theInstance = new GoogleAnalyticsV3();
			}
			return theInstance;
		}
	}

	/// <summary>
	/// value is ignored here; the plug-in sends it with the event.
	/// </summary>
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		string line = "Analytics: " + eventCategory + " " + eventAction;
		if (eventLabel != null && eventLabel.Length > 0) {
			line += " " + eventLabel;
		}
		Debug.Log(line);
	}
}

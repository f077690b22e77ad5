// Stand-in for the InMobi Android plug-in: prints what is asked (no ads from it here).
using System.Collections.Generic;
using UnityEngine;

public enum InMobiLogLevel
{
	DEBUG
}

public enum InMobiAdPosition
{
	BOTTOM_CENTER
}

public static class InMobiAndroid
{
	public static void init(string accountId, Dictionary<string, string> config)
	{
		Debug.Log("Ad: inmobi init");
	}

	public static void setLogLevel(InMobiLogLevel level)
	{
		Debug.Log("Ad: inmobi log level " + level);
	}

	public static void createBanner(long slot, string name, InMobiAdPosition position, int width, int height, int refreshSeconds, string keywords, Dictionary<string, string> config)
	{
		Debug.Log("Ad: inmobi banner " + width + "x" + height + " at " + position);
	}
}

/*
 * Gives callers one shared instance whose Vibrate triggers the device vibration only for a
 * positive duration.
 */
using UnityEngine;

//端末の振動
public class HandheldUtil
{
	private static HandheldUtil mInstance = new HandheldUtil();
	public static HandheldUtil Instance
	{
		get { return mInstance; }
	}

	//振動させる(msec:振動時間ミリ秒)
	//Handheld.Vibrateは時間を指定できないので、端末の決まった長さで一回振動する
	public void Vibrate(long msec)
	{
		if (msec <= 0)
			return;

		Handheld.Vibrate();
	}
}

/*
 * Static helpers give the resolution scale of the GUICamera's tk2dCamera and random numbers from
 * Unity's generator, seeded once on first use.
 */
using UnityEngine;

using System;


public static class Utility
{
    //GUI等の表示の時に使う初期位置を取得するために必要
    private static GameObject guiCamera = null;
    private static tk2dCamera   guiCamera_Tk2dCamera = null;
    private static Camera       guiCamera_Camera = null;
    //乱数の初期化は最初の一回だけ(毎回だと同じミリ秒の呼び出しが同じ値になる)
    private static bool seeded = false;

    /// <summary>
    /// Runs once on first use of the class; if no "GUICamera" exists then, the camera fields stay
    /// null and are not looked up again.
    /// </summary>
    static Utility()
    {
        guiCamera = GameObject.Find ("GUICamera");
        if (guiCamera != null)
        {
	        guiCamera_Tk2dCamera = guiCamera.GetComponent<tk2dCamera>();
	        guiCamera_Camera = guiCamera.GetComponent<Camera>();
        }
	}
 
	public static Vector2 GetResolutionScale()
	{
		Vector2	scaleRate;
		scaleRate.x = guiCamera_Tk2dCamera.TargetResolution.x / guiCamera_Tk2dCamera.NativeResolution.x;
		scaleRate.y = guiCamera_Tk2dCamera.TargetResolution.y / guiCamera_Tk2dCamera.NativeResolution.y;
		return scaleRate;		
	}


	private static void SeedOnce()
	{
		if (!seeded) {
			seeded = true;
			// The seed is milliseconds since midnight, e.g. 01:02:03.004 gives 3723004.
			UnityEngine.Random.InitState(DateTime.Now.Hour*60*60*1000 + DateTime.Now.Minute*60*1000 + DateTime.Now.Second*1000 + DateTime.Now.Millisecond);
		}
	}

	public static float Random(float min = 0.0f, float max = 100.0f)
	{
		SeedOnce();
		return UnityEngine.Random.Range(min, max);
	}
	public static int Random(int min = 0, int max = 100)
	{
		SeedOnce();
		// Unity's integer Range excludes max, so the defaults give 0 to 99, while the float
		// overload can return max itself.
		return UnityEngine.Random.Range(min, max);
	}
	/// <summary>
	/// Returns num distinct values from min to max - 1 by shuffling the whole range and taking the
	/// first num; num must not exceed max - min.
	/// </summary>
	public static int[] MultipleRandom(int num = 2, int min = 0, int max = 100)
	{
		int[] nums = new int[max - min];
		for (int i = 0; i < nums.Length; i++)
		{
			nums[i] = min + i;
		}
		
		// Each pass swaps the last unshuffled slot i-1 with a random slot from 0 to i-1.
		for (int i = nums.Length; 1 < i; i--)
		{
			int n = Utility.Random(0, i);
			
			int bak = nums[i-1];
			nums[i-1] = nums[n];
			nums[n] = bak;
		}
		
		int[] ans = new int[num];
		for (int i = 0; i < num; i++)
		{
			ans[i] = nums[i];
		}
		return ans;
	}
}

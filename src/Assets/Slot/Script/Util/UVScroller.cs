/*
 * Scrolls the renderer's main texture offset every physics step, with separate U and V counters
 * that each cycle through an inspector-set frame count.
 */
using UnityEngine;

/// <summary>
/// スクロール処理
/// </summary>
public class UVScroller : MonoBehaviour
{
	/// <summary> X方向のスクロール速度 </summary>
	[SerializeField]
	int scrollFrameU = 0;
	/// <summary> Y方向のスクロール速度 </summary>
	[SerializeField]
	int scrollFrameV = 0;
	
	int mNowFrameU = 0;
	int mNowFrameV = 0;
	// Use this for initialization
	void Start()
	{
		mNowFrameU = 0;
		mNowFrameV = 0;
	}
	
	void FixedUpdate()
	{
		// Scroll advances each counter by reference, so its value carries over to the next step.
		float offsetU = Scroll(ref mNowFrameU, scrollFrameU);
		float offsetV = Scroll(ref mNowFrameV, scrollFrameV);
		
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetU, offsetV);
	}
	
	/// <summary>
	/// 0.0〜1.0の間の値を返す。
	/// テクスチャがWRAPしていることが前提。
	/// </summary>
	float Scroll(ref int nowFrame, int maxFrame)
	{
		// Zero frames leaves that axis unscrolled.
		if(maxFrame == 0)return 0.0f;
		
		// Negative counts run from 1 down to 0, e.g. -4 gives 1, 0.75, 0.5, 0.25, 0.
		if(maxFrame < 0)
		{
			// 逆方向
			float rtn = 1.0f - (float)nowFrame / (-maxFrame);
			nowFrame++;
			if(nowFrame > -maxFrame)
			{
				nowFrame = 0;
			}
			
			return rtn;
		}
		
		// E.g. 4 gives 0, 0.25, 0.5, 0.75, 1, then wraps, so a cycle takes maxFrame+1 steps.
		float ret = (float)nowFrame / maxFrame;
		nowFrame++;
		if(nowFrame > maxFrame)
		{
			nowFrame = 0;
		}
		return ret;
	}
}

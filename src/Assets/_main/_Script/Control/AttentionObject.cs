/*
 * Switches blinkObject on and off every blinkTime seconds while running. Stop hides it and halts
 * the blinking, and ReStart shows it and counts from zero again.
 */
using UnityEngine;

//「タッチしてね」の点滅表示
public class AttentionObject : MonoBehaviour {
	[SerializeField]
	private GameObject blinkObject;//点滅させるオブジェクト（無ければ最初の子）
	[SerializeField]
	private float blinkTime = 0.5f;//点滅の間隔

	private float mBlinkCount = 0;
	private bool mStopFlg = true;

	//止まっているか
	public bool StopFlg
	{
		get { return mStopFlg; }
	}

	//@Awake
	void Awake()
	{
		// The first child is used only when no object is assigned. With neither, every call does
		// nothing.
		if(blinkObject == null && transform.childCount > 0)
		{
			blinkObject = transform.GetChild(0).gameObject;
		}
		//タッチできるようになるまでは止めておく
		Stop();
	}

	//@Update
	void Update()
	{
		if(mStopFlg || blinkObject == null)
		{
			return;
		}

		mBlinkCount += Time.deltaTime;
		if(mBlinkCount >= blinkTime)
		{
			mBlinkCount = 0;
			SetVisible(!blinkObject.activeSelf);
		}
	}

	//点滅を止めて隠す
	public void Stop()
	{
		mStopFlg = true;
		SetVisible(false);
	}

	//点滅を再開する
	public void ReStart()
	{
		mStopFlg = false;
		mBlinkCount = 0;
		SetVisible(true);
	}

	private void SetVisible(bool visible)
	{
		if(blinkObject != null)
		{
			blinkObject.SetActive(visible);
		}
	}
}

/*
 * Turns a click or tap on this object's collider into a message with a cooldown. Once waitTime
 * seconds have passed, a press sends Message to Object, resets the timer, stops the attention
 * object and plays an optional sound. Update restarts a stopped attention object when the cooldown
 * has passed.
 */
using UnityEngine;

public class FullScreenTouch : MonoBehaviour {
	[SerializeField]
	private float waitTime = 2.0f;
	private float waitCount = 0;
	[SerializeField]
	private AttentionObject attentionObject;
	
	[SerializeField]
	private GameObject Object;
	[SerializeField]
	private string Message;

	[SerializeField]
	public string soundString;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		waitCount += Time.deltaTime;
		if( attentionObject != null ) {
			if( waitCount >= waitTime ) {
				if( attentionObject.StopFlg == true ) {
					attentionObject.ReStart();
				}
			}
		}
	}

	void OnMouseDown() {
		if( waitCount >= waitTime ) {
			//触るとメッセージ送信処理が行われる
			Object.SendMessage( Message );
			waitCount = 0;
			if( attentionObject != null ) {
				attentionObject.Stop();
			}
			if( soundString != null && soundString.Length > 0 ) {
				Singleton < SoundManager > .Instance.PlaySE(soundString);
			}
		}
	}

	/// <summary>
	/// Lets other code restart the cooldown, so presses are ignored for another waitTime seconds.
	/// </summary>
	public void ResetWaitCount() {
		waitCount = 0;
	}
}

/*
 * Turns a drag that begins on this object into a stick value: OnMouseDown records where it
 * started, Update maps the offset into the unit circle each frame and moves the optional stick
 * image, and release or disabling resets the value to zero.
 */
using UnityEngine;

public class AnalogKey : MonoBehaviour {
	[SerializeField]
	private float radius = 80.0f;//倒しきるまでの距離（横960ドットの画面でのドット数）
	[SerializeField]
	private Transform stick;//倒した方向に動かすスティックの画像（無くてもよい）
	[SerializeField]
	private float stickRange = 40.0f;//スティックの画像が動く距離

	private bool mIsPressed = false;
	private Vector3 mStartPos;//押し始めた位置
	private Vector3 mStickDefaultPos;
	private Vector2 mMovePos = Vector2.zero;

	//倒している量（x:横 y:縦、-1～1）
	public Vector2 MovePos
	{
		get { return mMovePos; }
	}

	//@Awake
	void Awake()
	{
		if(stick != null)
		{
			mStickDefaultPos = stick.localPosition;
		}
	}

	//パッドを押した
	void OnMouseDown()
	{
		mIsPressed = true;
		mStartPos = Input.mousePosition;
	}

	//@Update
	void Update()
	{
		if(mIsPressed && Input.GetKey(KeyCode.Mouse0))
		{
			//押し始めた位置からの距離を半径で割り、半径の円の中に収める
			float r = radius * (Screen.width / 960.0f);
			Vector3 diff = Input.mousePosition - mStartPos;
			Vector2 pos = new Vector2(diff.x / r, diff.y / r);
			float length = Mathf.Sqrt(pos.x * pos.x + pos.y * pos.y);
			if(length > 1.0f)
			{
				pos.x /= length;
				pos.y /= length;
			}
			mMovePos = pos;
		}
		else
		{
			//離したら戻る
			mIsPressed = false;
			mMovePos = Vector2.zero;
		}

		if(stick != null)
		{
			stick.localPosition = mStickDefaultPos + new Vector3(mMovePos.x * stickRange, mMovePos.y * stickRange, 0.0f);
		}
	}

	//@OnDisable
	void OnDisable()
	{
		mIsPressed = false;
		mMovePos = Vector2.zero;
	}
}

using UnityEngine;

/// <summary>
/// ゲームで使う定数のテーブル
/// </summary>
public class DefineTable
{
	private static DefineTable mInstance = null;

	/// <summary>
	/// インスタンスを取得する
	/// </summary>
	public static DefineTable Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new DefineTable();
			}
			return mInstance;
		}
	}

	private GameParameter mGameParame = new GameParameter();

	/// <summary>
	/// ゲーム中のパラメータ
	/// </summary>
	public GameParameter GameParame
	{
		get { return mGameParame; }
	}

	/// <summary>
	/// ゲーム中のパラメータ（振動）
	/// </summary>
	public class GameParameter
	{
		/// <summary>
		/// 走り出しのタイマー初期値（秒）: 最も長い振動間隔と同じにして、走り出しの一歩目で振動させる
		/// </summary>
		public readonly float Vibration_MoveStart = MoveTimeSlow;

		/// <summary>
		/// 走っている時の一歩の振動の長さ（ミリ秒）
		/// </summary>
		public readonly long Vibration_Run = 30;

		/// <summary>
		/// 飛び込んで砂の上を滑る時の振動の長さ（ミリ秒）
		/// </summary>
		public readonly long Vibration_Sliding = 300;

		/// <summary>
		/// 飛び込んでから滑り始めるまでの待ち時間（秒）
		/// </summary>
		public readonly float Vibration_SlidingWaitTime = 0.5f;

		/// <summary>
		/// 歩く速さの時の振動間隔（秒）
		/// </summary>
		private const float MoveTimeSlow = 0.5f;

		/// <summary>
		/// 全力で走っている時の振動間隔（秒）
		/// </summary>
		private const float MoveTimeFast = 0.25f;

		/// <summary>
		/// 走る速さ(0～1)から振動の間隔（秒）を求める: 速いほど間隔が短い
		/// </summary>
		public float GetMoveTimerRate(float runSpeed)
		{
			return Mathf.Lerp(MoveTimeSlow, MoveTimeFast, runSpeed);
		}
	}
}

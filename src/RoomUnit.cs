/*
 * A SeriesUnit that can be drawn to a point. While gazing, it walks there at twice its speed,
 * clamped inside the room. EndGaze with a callback holds it still for GIFT_TIME seconds, runs the
 * callback, then returns to wandering.
 */
using UnityEngine;

/// <summary>
/// 部屋のユニット. レアおでんを見せると寄って来る.
/// </summary>
public class RoomUnit : SeriesUnit
{
	/// <summary>レアおでんへ向かう速さの倍率</summary>
	const float GAZE_SPEED_RATE = 2.0f;
	/// <summary>おでんをもらってからの余韻(秒)</summary>
	const float GIFT_TIME = 1.0f;

	private bool mbGaze;
	private Vector2 mGazePos;

	private System.Action mEndAction;
	private float mEndTime;

	/// <summary>レアおでんが自分の上にあるか.</summary>
	public bool IsInnerRareOden { get { return mbGaze && IsInner(mGazePos); } }

	/// <summary>
	/// レアおでんの位置へ向かう.
	/// </summary>
	public void StartGaze(Vector2 pos)
	{
		mbGaze = true;
		mGazePos = pos;
	}

	/// <summary>
	/// 向かうのをやめる. onEnd があれば余韻の後に呼んでから歩き出す.
	/// </summary>
	public void EndGaze(System.Action onEnd)
	{
		mbGaze = false;
		StopWalk();

		if(onEnd == null) return;

		mEndAction = onEnd;
		mEndTime = GIFT_TIME;
	}

	protected override void UpdateMove(float deltaTime)
	{
		if(mEndAction != null)
		{
			mEndTime -= deltaTime;
			if(mEndTime <= 0)
			{
				// The action is cleared before it runs, so a callback that calls EndGaze again
				// keeps its new action.
				System.Action act = mEndAction;
				mEndAction = null;
				act();
			}
			// The wait comes before gazing, so a StartGaze during the wait has no effect until it
			// ends.
			return;
		}

		if(mbGaze)
		{
			MoveTo(ClampInRoom(mGazePos), mSpeed * GAZE_SPEED_RATE * deltaTime);
			return;
		}

		base.UpdateMove(deltaTime);
	}
}

/*
 * A unit image that wanders the room. Init builds its sprite from kind and unit id and places it
 * by its feet. Each unpaused Update calls UpdateMove, which walks toward a target, waits 1 to 3
 * seconds on arrival, then picks a random point between the sloping side walls, floor and ceiling
 * from RoomSceneManager. Floating units use a lower ceiling. Subclasses override UpdateMove and
 * reuse MoveTo, StopWalk, ClampInRoom and IsInner.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 部屋の壁の中をランダムに歩き回るユニット.
/// </summary>
public class SeriesUnit : MonoBehaviour
{
	/// <summary>着いてから次に歩き出すまでの待ち(秒)</summary>
	const float WAIT_TIME_MIN = 1.0f;
	const float WAIT_TIME_MAX = 3.0f;

	protected SeriesView mView;
	protected RectTransform mRectTrans;
	/// <summary>歩く速さ(1秒あたり)</summary>
	protected float mSpeed;

	private Image mImage;
	private int mGroupId;
	/// <summary>浮遊ユニットか(天井が低い).</summary>
	private bool mbFloating;
	private bool mbPause;

	private Vector2 mTarget;
	private float mWaitTime;

	public int GroupId { get { return mGroupId; } }

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(SeriesView view, SeriesData.UnitData data, float speed)
	{
		mView = view;
		mSpeed = speed;

		UnitBaseData.Data baseData = UnitBaseData.Get(data.kind, data.unit_id);
		mGroupId = baseData.group_id;
		// Whether the unit floats comes from FloatingData, looked up by the unit's move_type.
		mbFloating = FloatingData.GetInstance().GetData((int)baseData.move_type);

		// 例: kind 0, unit_id 11 は "chara_1012_301".
		string motion = (data.kind + 1) + (data.unit_id + 1).ToString("D3");
		mImage = gameObject.AddComponent<Image>();
		mImage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaMotion, "chara_" + motion + "_301", motion);
		mImage.SetNativeSize();

		// 足元を基準にする.
		mRectTrans = transform as RectTransform;
		mRectTrans.pivot = new Vector2(0.5f, 0f);
		mRectTrans.anchoredPosition = data.pos;

		// The target becomes the start position with no wait, so the first UpdateMove arrives at
		// once and starts a 1 to 3 second wait before the first walk.
		StopWalk();
	}

	void Update()
	{
		if(mbPause) return;

		UpdateMove(Time.deltaTime);
	}

	/// <summary>
	/// 目的地まで歩き、着いたら少し待って次の目的地を決める.
	/// </summary>
	protected virtual void UpdateMove(float deltaTime)
	{
		if(mWaitTime > 0)
		{
			mWaitTime -= deltaTime;
			// The new target is only set here, and walking toward it starts on the next frame.
			if(mWaitTime <= 0)
			{
				mTarget = GetRandomPos();
			}
			return;
		}

		if(MoveTo(mTarget, mSpeed * deltaTime))
		{
			// The float overload of Random.Range returns a wait anywhere from 1 to 3 seconds.
			mWaitTime = Random.Range(WAIT_TIME_MIN, WAIT_TIME_MAX);
		}
	}

	/// <summary>
	/// その場で止まる(待ってから歩き出す).
	/// </summary>
	protected void StopWalk()
	{
		// Because the target is the current position, the next MoveTo arrives at once and a fresh
		// wait starts.
		mTarget = mRectTrans.anchoredPosition;
		mWaitTime = 0;
	}

	/// <summary>
	/// 目的地へ近づく. 着いたらtrue.
	/// </summary>
	protected bool MoveTo(Vector2 target, float step)
	{
		Vector2 pos = mRectTrans.anchoredPosition;
		Vector2 diff = target - pos;
		float dist = diff.magnitude;

		// Snapping when within one step prevents overshoot, and it also covers dist 0 so there is
		// no division by zero below.
		if(dist <= step)
		{
			mRectTrans.anchoredPosition = target;
			return true;
		}

		// This moves exactly one step along the line. For example, from (0,0) toward (30,40) with
		// step 10, dist is 50, so the unit lands at (6,8).
		mRectTrans.anchoredPosition = pos + diff * (step / dist);

		// 絵は左向き. 右へ歩くときは反転.
		transform.localScale = new Vector3(diff.x < 0 ? 1 : -1, 1, 1);
		return false;
	}

	/// <summary>
	/// 壁・床・天井の内側に収めた位置.
	/// </summary>
	protected Vector2 ClampInRoom(Vector2 pos)
	{
		RoomSceneManager rsm = RoomSceneManager.instance;
		Vector4 top = mbFloating ? rsm.TopPosFloating : rsm.TopPos;

		// The height is clamped first because the wall x limits depend on y.
		pos.y = Mathf.Clamp(pos.y, rsm.BottomPos.y, top.y);
		pos.x = Mathf.Clamp(pos.x, WallX(rsm.LeftPos, pos.y), WallX(rsm.RightPos, pos.y));
		return pos;
	}

	/// <summary>
	/// 部屋の中のランダムな位置.
	/// </summary>
	Vector2 GetRandomPos()
	{
		RoomSceneManager rsm = RoomSceneManager.instance;
		Vector4 top = mbFloating ? rsm.TopPosFloating : rsm.TopPos;

		// Height is picked first, then x is picked between the two walls at that height, so the
		// point lies inside the sloped room.
		float y = Random.Range(rsm.BottomPos.y, top.y);
		float x = Random.Range(WallX(rsm.LeftPos, y), WallX(rsm.RightPos, y));
		return new Vector2(x, y);
	}

	/// <summary>
	/// 斜めの壁(x1, y1, x2, y2)の高さyでのx.
	/// </summary>
	static float WallX(Vector4 wall, float y)
	{
		// This interpolates linearly between the wall's end points. For example, a wall
		// (0,0,100,200) at y 50 gives 0 + 100*50/200 = 25.
		return wall.x + (wall.z - wall.x) * (y - wall.y) / (wall.w - wall.y);
	}

	/// <summary>
	/// 位置がユニットの絵の範囲内か.
	/// </summary>
	protected bool IsInner(Vector2 point)
	{
		Vector2 pos = mRectTrans.anchoredPosition;
		Vector2 size = mRectTrans.sizeDelta;
		// The rect's corner comes from the pivot. With pivot (0.5,0), size 100x200 and position
		// (50,0), left is 0 and bottom is 0.
		float left = pos.x - size.x * mRectTrans.pivot.x;
		float bottom = pos.y - size.y * mRectTrans.pivot.y;

		return point.x >= left && point.x <= left + size.x
			&& point.y >= bottom && point.y <= bottom + size.y;
	}

	/// <summary>
	/// 一時停止.
	/// </summary>
	public void SetPause(bool bPause)
	{
		// Pausing only skips Update, so calls like StartGaze or StopWalk still take effect.
		mbPause = bPause;
	}

	/// <summary>
	/// アクションボタン(ユニットをタッチ): しゃべる.
	/// </summary>
	public void TouchActionButton()
	{
		// This flags the tap on the view so a background touch handler can ignore it.
		mView.SetTouchedActionButton();

		SingletonMonoBehaviour<SoundManager>.Instance.playCharaVoice(SoundManager.VOICE.SORTIE, mGroupId);
	}
}

using System;

/// <summary>
/// int型の改ざん検知。内部で用いる数値を保護する。
/// </summary>
public class HackProofMinMaxInt : HackProof
{
	int mMask;
	int mMin;
	int mMax;
	int mValue;



	/// <summary>
	/// コンストラクタ。既定のTagが付加され、値が0で初期化される。
	/// </summary>
	public HackProofMinMaxInt(int iMin, int iMax, string iTag) : this(iMin, iMax, 0, iTag, true)
	{
		return;
	}

	/// <summary>
	/// コンストラクタ。
	/// </summary>
	public HackProofMinMaxInt(int iMin, int iMax, int iValue, string iTag, bool iUpdateHash = true) : base(iTag, iUpdateHash)
	{
		mMask = UnityEngine.Random.Range(0, int.MaxValue);
		mMin = iMin;
		mMax = iMax;
		mValue = 0;
		Set(iValue, iUpdateHash);
	}

	/// <summary>
	/// 最小値をセットする。
	/// </summary>
	/// <param name="iMin">セットする最小値。</param>
	public void SetMin(int iMin)
	{
		// Changing a bound neither re-clamps the current value nor updates the hash.
		mMin = iMin;
	}

	/// <summary>
	/// 最小値を取得する。
	/// </summary>
	public int GetMin()
	{
		return mMin;
	}

	/// <summary>
	/// 最大値をセットする。
	/// </summary>
	/// <param name="iMax">セットする最大値。</param>
	public void SetMax(int iMax)
	{
		mMax = iMax;
	}

	/// <summary>
	/// 最大値を取得する。
	/// </summary>
	public int GetMax()
	{
		return mMax;
	}

	/// <summary>
	/// 値をセットする。
	/// </summary>
	/// <param name="iValue">設定する値。</param>
	/// <param name="iIsCheck"></param>
	public void Set(int iValue, bool iIsCheck = true)
	{
		// The value is clamped before masking, so the stored value always lies between the bounds
		// that applied at Set time.
		mValue = UnityEngine.Mathf.Clamp(iValue, mMin, mMax) ^ mMask;

		if (iIsCheck)
		{
			UpdateHash(mTag);
		}
	}

	/// <summary>
	/// 値を加算する。加算結果が最大値以上だったら最大値で止める。最小値も同様。
	/// 戻り値は実際に加算された値。
	/// </summary>
	/// <param name="iValue">設定する値。</param>
	public int Add(int iValue)
	{
		// The sign of iValue is recorded before adding, so a sum that wraps past int range can be
		// detected from the sign of the actual change.
		bool isPlus = (0 <= iValue);
		int preValue = this.Get();

		// 加算後の値が最大値を越えないようにする。
		this.Set(preValue + iValue);

		// Example: with max int.MaxValue, a current value of 2000000000 plus 2000000000 wraps
		// negative and clamps down. A positive add with a negative result is then forced to mMax.
		int result = this.Get() - preValue;

		if (isPlus && (result < 0))
		{
			this.Set(mMax);
		}
		else if (!isPlus && (result > 0))	// 0は足せないので、処理に行かないはず。
		{
			this.Set(mMin);
		}

		// Returns the change actually applied, which can be smaller than iValue after clamping.
		return this.Get() - preValue;
	}

	/// <summary>
	/// 保護している値を返す
	/// </summary>
	public int Get()
	{
		this.CheckValid();

		return this.GetUncheck();
	}

	/// <summary>
	/// 保護している値を、チェックなしで返す。
	/// 本当はGetで取得すべきところを、Get以外で取得してしまった時の、デバッグ用。
	/// </summary>
	public int GetUncheck()
	{
		return mValue ^ mMask;
	}

	/// <summary>
	/// byte型配列として返す。
	/// </summary>
	/// <returns></returns>
	protected override byte[] GetBytes()
	{
		return BitConverter.GetBytes(GetUncheck());
	}

	/// <summary>
	/// 返却するときのハンドリング。
	/// チェックなしで値を返す。
	/// </summary>
	/// <param name="value"></param>
	public static implicit operator int(HackProofMinMaxInt iValue)
	{
		return iValue.GetUncheck();
	}
}

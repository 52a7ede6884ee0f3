using System;
using UnityEngine;

/// <summary>
/// float型の改ざん検知。内部で用いる数値を保護する。
/// </summary>
public class HackProofFloat : HackProof
{
	float mValue;



	/// <summary>
	/// コンストラクタ。既定のTagが付加され、値が0で初期化される。
	/// </summary>
	public HackProofFloat(string iTag) : this(0f, iTag, true)
	{
		return;
	}

	/// <summary>
	/// コンストラクタ。
	/// </summary>
	public HackProofFloat(float iValue, string iTag, bool iUpdateHash = true) : base(iTag, iUpdateHash)
	{
		mValue = 0;
		Set(iValue, iUpdateHash);
	}

	/// <summary>
	/// 値をセットする。
	/// </summary>
	/// <param name="iValue">設定する値。</param>
	/// <param name="iIsCheck"></param>
	public void Set(float iValue, bool iIsCheck = true)
	{
		mValue = iValue;

		if (iIsCheck)
		{
			UpdateHash(mTag);
		}
	}

	/// <summary>
	/// 保護している値を返す
	/// </summary>
	public float Get()
	{
		this.CheckValid();

		return this.GetUncheck();
	}

	/// <summary>
	/// 保護している値を、チェックなしで返す。
	/// 本当はGetで取得すべきところを、Get以外で取得してしまった時の、デバッグ用。
	/// </summary>
	public float GetUncheck()
	{
		return mValue;
	}

	/// <summary>
	/// byte型配列として返す。
	/// </summary>
	/// <returns></returns>
	protected override byte[] GetBytes()
	{
		// The hash uses the raw float bytes, so 0f and -0f hash differently even though they
		// compare equal.
		return BitConverter.GetBytes(GetUncheck());
	}

	/// <summary>
	/// 返却するときのハンドリング。
	/// チェックなしで値を返す。
	/// </summary>
	/// <param name="value"></param>
	public static implicit operator float(HackProofFloat iValue)
	{
		return iValue.GetUncheck();
	}
}

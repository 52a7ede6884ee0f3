using System;
using UnityEngine;

/// <summary>
/// bool型の改ざん検知。内部で用いる真偽値を保護する。
/// </summary>
public class HackProofBool : HackProof
{
	bool mValue;



	/// <summary>
	/// コンストラクタ。既定のTagが付加され、値がfalseで初期化される。
	/// </summary>
	public HackProofBool(string iTag) : this(false, iTag, true)
	{
		return;
	}

	/// <summary>
	/// コンストラクタ。
	/// </summary>
	public HackProofBool(bool iValue, string iTag, bool iUpdateHash = true) : base(iTag, iUpdateHash)
	{
		mValue = false;
		// Set is called without iUpdateHash, so the hash is always updated here even when the
		// caller passed false.
		Set(iValue);
	}

	/// <summary>
	/// 値をセットする。
	/// </summary>
	/// <param name="iValue">設定する値。</param>
	/// <param name="iIsCheck"></param>
	public void Set(bool iValue, bool iIsCheck = true)
	{
		mValue = iValue;

		if (iIsCheck)
		{
			UpdateHash(mTag);
		}
	}

	/// <summary>
	/// 保護している値を返す。
	/// </summary>
	public bool Get()
	{
		this.CheckValid();

		return this.GetUncheck();
	}

	/// <summary>
	/// 保護している値を、チェックなしで返す。
	/// 本当はGetで取得すべきところを、Get以外で取得してしまった時の、デバッグ用。
	/// </summary>
	public bool GetUncheck()
	{
		return mValue;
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
	public static implicit operator bool(HackProofBool iValue)
	{
		return iValue.GetUncheck();
	}
}

using System;
using UnityEngine;

/// <summary>
/// int型の改ざん検知。内部で用いる数値を保護する。
/// </summary>
public class HackProofInt : HackProof
{
	int mMask;
	int mValue;



	/// <summary>
	/// コンストラクタ。既定のTagが付加され、値が0で初期化される。
	/// </summary>
	public HackProofInt(string iTag) : this(0, iTag, true)
	{
		return;
	}

	/// <summary>
	/// コンストラクタ。
	/// </summary>
	public HackProofInt(int iValue, string iTag, bool iUpdateHash = true) : base(iTag, iUpdateHash)
	{
		// The mask is random per instance and non-negative. For example value 5 with mask 3 is
		// stored as 6, and 6 ^ 3 gives back 5.
		mMask = UnityEngine.Random.Range(0, int.MaxValue);
		mValue = 0;
		// With iUpdateHash false, the tag's hash stays stale until something else updates it.
		Set(iValue, iUpdateHash);
	}

	/// <summary>
	/// 値をセットする。
	/// </summary>
	/// <param name="iValue">設定する値。</param>
	/// <param name="iIsCheck"></param>
	public void Set(int iValue, bool iIsCheck = true)
	{
		mValue = iValue ^ mMask;

		if (iIsCheck)
		{
			UpdateHash(mTag);
		}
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
		// XOR with the same mask restores the value; no validation is done here.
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
	public static implicit operator int(HackProofInt iValue)
	{
		// The implicit conversion skips validation, unlike Get.
		return iValue.GetUncheck();
	}
}

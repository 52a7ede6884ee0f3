using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 改ざん検知の抽象クラス。継承して使う。
/// 単体で使用すると正常に動かない。必ず継承して改ざん検知に登録する。
/// </summary>
public abstract class HackProof
{
	// 管理している改ざん検知マネージャのタグ。
	protected string mTag;



	/// <summary>
	/// Hash計算に使うbyte型配列を返す。
	/// </summary>
	protected abstract byte[] GetBytes();

	/// <summary>
	/// コンストラクタ。値型と参照型の管理を追加する。
	/// </summary>
	/// <param name="iTag">改ざん検知マネージャのタグ。</param>
	/// <param name="iUpdateHash">Hashを更新するか。</param>
	public HackProof(string iTag, bool iUpdateHash)
	{
		mTag = iTag;
		// Registration runs in the base constructor, before derived fields are set. The hash
		// computed here therefore sees default field values, and derived constructors call Set to
		// refresh it.
		HackProof.Manager.GetInstance(mTag).Register(this, iUpdateHash);
	}

	/// <summary>
	/// デストラクタ。値型と参照型の管理を削除する。
	/// </summary>
	~HackProof()
	{
		// The finalizer runs when the garbage collector decides. Removal recomputes the tag's hash
		// from the remaining values.
		HackProof.Manager.GetInstance(mTag).Unregister(this);
	}

	/// <summary>
	/// 値が正しいかどうか調べる。値が間違っていたら、例外を発行する。
	/// </summary>
	protected void CheckValid()
	{
		// This checks the whole tag, not just this value, so one stale hash makes every Get in the
		// tag throw.
		if (HackProof.Manager.GetInstance(mTag).Validate() == false)
		{
			throw new System.Security.SecurityException("unexpected value change detected");
		}
	}

	/// <summary>
	/// 改ざん検知時と同じ例外を発行する。
	/// </summary>
	public static void GenerateDummyException()
	{
		throw new System.Security.SecurityException("unexpected value change detected");
	}

	/// <summary>
	/// 管理している変数の数をタグごとにまとめる。
	/// </summary>
	public static void DescribeAllManageVariables()
	{
		HackProof.Manager.ShowManageVariableCounts();
	}

	/// <summary>
	/// Hashを更新する。値を書き換えたときに呼び、Hash値を更新する。
	/// </summary>
	protected void UpdateHash(string iTag)
	{
		HackProof.Manager.GetInstance(iTag).UpdateHash();
	}

	/// <summary>
	/// 指定したタグのHashを更新する。
	/// </summary>
	public static void UpdateHashWithTag(string iTag)
	{
		HackProof.Manager.GetInstance(iTag).UpdateHash();
	}

	/// <summary>
	/// タグごとに改ざん検知対象を管理するマネージャ。
	/// </summary>
	private class Manager
	{
		// 既定のタグ。
		private const string DEFAULT_TAG = "Default";

		// タグとマネージャの対応表。
		// Also the lock of every manager: the finalizer thread unregisters values while the game reads them.
		private static Dictionary<string, HackProof.Manager> sManagerDictionary = new Dictionary<string, HackProof.Manager>();

		// 管理している値のリスト。Weak references that last through finalization, so a value no longer used
		// is finalized (and unregisters itself) while its bytes still count until then.
		private LinkedList<WeakReference<HackProof>> mList;

		// The dummy value registered by Initialize, kept alive by the manager.
		private HackProofInt mDummy;

		// 最後に計算したHash値。
		private int mHash;



		/// <summary>
		/// タグに対応するマネージャを返す。無ければ作成する。
		/// </summary>
		public static HackProof.Manager GetInstance(string iTag = DEFAULT_TAG)
		{
			lock (sManagerDictionary)
			{
				if (!sManagerDictionary.ContainsKey(iTag))
				{
					HackProof.Manager manager = new HackProof.Manager();
					sManagerDictionary.Add(iTag, manager);
					// Initialize constructs a HackProofInt, which calls GetInstance for this same tag.
					// Adding to the dictionary first lets that call find this manager instead of
					// creating another one.
					manager.Initialize(iTag);
				}

				return sManagerDictionary[iTag];
			}
		}

		/// <summary>
		/// 値を管理に追加する。
		/// </summary>
		public void Register(HackProof iValue, bool iUpdateHash = true)
		{
			lock (sManagerDictionary)
			{
				mList.AddLast(new WeakReference<HackProof>(iValue, true));

				if (iUpdateHash)
				{
					UpdateHash();
				}
			}
		}

		/// <summary>
		/// 値を管理から削除する。
		/// </summary>
		public void Unregister(HackProof iValue)
		{
			lock (sManagerDictionary)
			{
				for (LinkedListNode<WeakReference<HackProof>> node = mList.First; node != null; node = node.Next)
				{
					HackProof value;
					if (node.Value.TryGetTarget(out value) && value == iValue)
					{
						mList.Remove(node);
						break;
					}
				}
				UpdateHash();
			}
		}

		/// <summary>
		/// Hash値を計算し直して保持する。
		/// </summary>
		public void UpdateHash()
		{
			lock (sManagerDictionary)
			{
				mHash = ComputeHash();
			}
		}

		/// <summary>
		/// 保持しているHash値と現在の値から計算したHash値が一致するか調べる。
		/// </summary>
		public bool Validate()
		{
			lock (sManagerDictionary)
			{
				return mHash == ComputeHash();
			}
		}

		/// <summary>
		/// 初期化。ダミーの値を一つ登録しておく。
		/// </summary>
		private void Initialize(string iTag)
		{
			mList = new LinkedList<WeakReference<HackProof>>();
			mDummy = new HackProofInt(UnityEngine.Random.Range(1073741823, int.MaxValue), iTag, true);
			// The stored hash is left at 0 after the dummy value registers. It only matches again
			// after the next UpdateHash for this tag.
			mHash = 0;
		}

		/// <summary>
		/// 管理している全ての値からHash値を計算する。
		/// </summary>
		private int ComputeHash()
		{
			int hash = 65599;

			foreach (WeakReference<HackProof> reference in mList)
			{
				HackProof value;
				if (!reference.TryGetTarget(out value))
				{
					continue;
				}

				foreach (byte b in value.GetBytes())
				{
					// The shifts add up to hash * 65599 (64 + 65536 - 1), plus the byte. The
					// result wraps on overflow. Because the order of values and bytes changes the
					// result, list order matters.
					hash = b + (hash << 6) + (hash << 16) - hash;
				}
			}

			return hash;
		}

		/// <summary>
		/// タグごとの管理している変数の数を文字列にまとめる。
		/// </summary>
		public static void ShowManageVariableCounts()
		{
			string text = string.Empty;

			foreach (string tag in sManagerDictionary.Keys)
			{
				text += string.Format("{0} : {1}{2}", sManagerDictionary[tag].mList.Count, tag, Environment.NewLine);
			}
		}
	}
}

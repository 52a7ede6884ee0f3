using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダイヤショップ。所持ダイヤ数を表示する。
/// </summary>
public class ModalStoreCoinShop : ModalBase
{
	public Text haveStoreCoin;

	private int have_store_coin = -1;

	/// <summary>
	/// Opened over another dialog (e.g. ModalBattleLose, with isBattle), which is passed as other:
	/// it is hidden while the shop is open and comes back when the shop closes. Purchases are not
	/// part of this build, so the shop shows the same whether in battle or not.
	/// </summary>
	public static ModalStoreCoinShop Open(GameObject other, Action onClose = null, bool isBattle = false)
	{
		ModalStoreCoinShop modal = Open<ModalStoreCoinShop>("ModalStoreCoinShop", other);
		modal.onClose = onClose;
		return modal;
	}

	/// <summary>
	/// Keeps the balance text up to date.
	/// </summary>
	public override void Update()
	{
		if (GlobalData.Get().getStoreCoin() != have_store_coin)
		{
			have_store_coin = GlobalData.Get().getStoreCoin();
			haveStoreCoin.text = GameStrings.GetInstance().GetString("HAVING_DIAMOND_COUNTS", have_store_coin);
		}
		base.Update();
	}
}

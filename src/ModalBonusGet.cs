using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボーナス獲得ダイアログ(初回クリア報酬など)。閉じるとマップへ戻る。
/// </summary>
public class ModalBonusGet : ModalBase
{
	public enum Kind
	{
		FirstClear,
	}

	public Text itemName;

	public Text amount;

	public Image icon;

	/// <summary>
	/// Shows the item by its name from ItemData, whose category is the kind plus one except for
	/// gacha tickets (their kind is the server value), e.g. StoreCoin 5 shows the category-2 name
	/// and "x5". FirstClear is the only kind, so kind does not change what is shown.
	/// The coins, diamonds or rare oden shown are given to the player here and saved.
	/// </summary>
	public static ModalBonusGet Open(Kind kind, ItemData.Kind itemKind, int value)
	{
		Give(itemKind, value);
		ModalBonusGet modal = Open<ModalBonusGet>("ModalBonusGet");
		int category = ItemData.IsGachaTicket((int)itemKind) ? (int)itemKind : (int)itemKind + 1;
		modal.itemName.text = ItemData.GetNameByCategory(category);
		modal.icon.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.Item, "item_" + category);
		modal.amount.text = "x" + value.ToString("#,0");
		modal.closeSe = SoundManager.SE.BUTTON_OK;
		return modal;
	}

	/// <summary>
	/// Adds coins, diamonds or rare oden to what the player holds and saves it. A gacha ticket
	/// is not counted by the client, so it adds nothing.
	/// </summary>
	public static void Give(ItemData.Kind itemKind, int value)
	{
		GlobalData gd = GlobalData.Get();
		switch (itemKind)
		{
		case ItemData.Kind.Money:
			gd.addMoney(value);
			break;
		case ItemData.Kind.StoreCoin:
			gd.store_coin += value;
			gd.GameDataSave();
			break;
		case ItemData.Kind.Oden:
			gd.addOden(value);
			break;
		}
	}

	/// <summary>
	/// The bonus is shown in place of the battle result, so closing it goes on to the map as the
	/// result would have.
	/// </summary>
	public override void Close()
	{
		if (closeAnimationNow)
		{
			return;
		}
		base.Close();
		SingletonMonoBehaviour<SceneTransition>.Instance.LoadLevel("Map");
	}
}

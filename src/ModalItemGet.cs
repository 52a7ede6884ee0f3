using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテム獲得ダイアログ。獲得したアイテムのアイコンと数を表示する。
/// </summary>
public class ModalItemGet : ModalBase
{
	public Text title;

	public Text message;

	public Image icon;

	public Text amount;

	/// <summary>
	/// The icon is named after the item type, e.g. type 2 shows "item_2"; the amount is shown as
	/// "x1,000".
	/// </summary>
	public static ModalItemGet Open(string title, string message, int itemType, int amount)
	{
		ModalItemGet modal = Open<ModalItemGet>("ModalItemGet");
		modal.title.text = title;
		modal.message.text = message;
		modal.icon.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.Item, "item_" + itemType);
		modal.amount.text = "x" + amount.ToString("#,0");
		// Its only button is OK.
		modal.closeSe = SoundManager.SE.BUTTON_OK;
		return modal;
	}
}

using System.Collections.Generic;

/// <summary>
/// Item master data (the item names), keyed by category: the item type as the server sends it.
/// The server counts ordinary item kinds from 1 (category = Kind + 1, e.g. 1 = Money) and sends
/// gacha tickets under their own Kind value.
/// </summary>
public class ItemData : MasterDataBase<ItemData> {
	public const string FILE_NAME = "Item";

	/// <summary>
	/// Why store coins were spent (lost_type of LOST_STORE_COIN).
	/// </summary>
	public enum LostType {
		/** コンティニュー */
		Conitue = 1,
	}

	/// <summary>
	/// Item kinds, zero-based (one less than the server's kind), except the gacha tickets whose
	/// value is the server's kind itself.
	/// </summary>
	public enum Kind {
		/** コイン */
		Money = 0,
		/** ダイヤ */
		StoreCoin = 1,
		/** レアおでん */
		Oden = 2,
		/** ガチャチケット (サーバーの値のまま) */
		GachaTicket = 10,
	}

	public struct Data {
		public int      id;
		public int      category;
		public string   name;
	}

	private Dictionary<int, Data> mList = new Dictionary<int, Data>();

	/// <summary>
	/// True when kind (as the server sends it) is a gacha ticket.
	/// </summary>
	public static bool IsGachaTicket(int kind) {
		return kind == (int)Kind.GachaTicket;
	}

	/// <summary>
	/// Name of the item of the given category (server item type); empty when unknown.
	/// </summary>
	public static string GetNameByCategory(int itemType) {
		Data data;
		return GetInstance().mList.TryGetValue(itemType, out data) ? data.name : string.Empty;
	}

	protected override void AddRow(JSONObject j) {
		Data item = new Data();
		item.id			= j.GetFieldAsInt("id");
		item.category	= j.GetFieldAsInt("category");
		item.name		= GetString(j, "name");
		mList[item.category] = item;
	}

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}

using System.Collections.Generic;

/// <summary>
/// Item master data (the item names), keyed by category: the item type as the server sends it.
/// The server counts ordinary item kinds from 1 (category = Kind + 1, e.g. 1 = Money) and sends
/// gacha tickets under their own Kind value.
/// </summary>
public class ItemData : IMasterData {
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

	private static ItemData sInstance;
	private Dictionary<int, Data> mList;

	public ItemData() {}

	public static ItemData GetInstance() {
		if(null == sInstance) {
			sInstance = new ItemData();
			sInstance.mList = new Dictionary<int, Data>();
		}
		return sInstance;
	}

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
		if(GetInstance().mList.ContainsKey(itemType) == false) { return string.Empty; }
		return sInstance.mList[itemType].name;
	}

	public void LoadFromJSON(string iJsonString) {
		Parse(iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, FILE_NAME);
	}

	public void LoadLocalData() {
		Parse(AssetManager.LoadLocalMasterData(FILE_NAME));
	}

	private static void Parse(string iJsonString) {
		Dictionary<int, Data> list = GetInstance().mList;
		list.Clear();
		JSONObject jsonObject = new JSONObject(iJsonString);
		int datacount = jsonObject.Count();
		for (int i = 0; i < datacount; i++) {
			JSONObject j = jsonObject[i];
			Data item = new Data();
			item.id			= j.GetFieldAsInt("id");
			item.category	= j.GetFieldAsInt("category");
			item.name		= j.GetField("name").ToString().Replace("\"", string.Empty);
			list[item.category] = item;
		}
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}

using System.Collections.Generic;

/// <summary>
/// The unit move types that float above the ground (one row per floating move_type).
/// </summary>
public class FloatingData : IMasterData {
	public const string FILE_NAME = "Floating";

	private static FloatingData sInstance;
	private HashSet<int> mMoveTypes;

	public FloatingData() {}

	public static FloatingData GetInstance() {
		if(null == sInstance) {
			sInstance = new FloatingData();
			sInstance.mMoveTypes = new HashSet<int>();
		}
		return sInstance;
	}

	/// <summary>
	/// True when units of moveType float.
	/// </summary>
	public bool GetData(int moveType) {
		return mMoveTypes.Contains(moveType);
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
		HashSet<int> list = GetInstance().mMoveTypes;
		list.Clear();
		JSONObject jsonObject = new JSONObject(iJsonString);
		int datacount = jsonObject.Count();
		for (int i = 0; i < datacount; i++) {
			list.Add(jsonObject[i].GetFieldAsInt("move_type"));
		}
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mMoveTypes != null) {
			mMoveTypes.Clear();
		}
	}
}

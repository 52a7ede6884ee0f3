/// <summary>
/// Base of the master data sets whose table is replaced on every load. T is the set itself: its
/// one shared instance holds the table, and every load (on any instance) fills that one.
/// </summary>
public abstract class MasterDataBase<T> : IMasterData where T : MasterDataBase<T>, new() {
	private static T sInstance;

	/**
		 生成
	**/
	public static T GetInstance() {
		if(null == sInstance) {
			sInstance = new T();
		}
		return sInstance;
	}

	public abstract string GetName();

	/// <summary>
	/// Clears the table.
	/// </summary>
	public abstract void Delete();

	/// <summary>
	/// Replaces the table with the rows of iJsonString (a JSON array) and saves the text locally.
	/// </summary>
	public void LoadFromJSON(string iJsonString) {
		GetInstance().Parse(iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, GetName());
	}

	/// <summary>
	/// Replaces the table with the rows saved by LoadFromJSON.
	/// </summary>
	public void LoadLocalData() {
		GetInstance().Parse(AssetManager.LoadLocalMasterData(GetName()));
	}

	private void Parse(string iJsonString) {
		Delete();
		JSONObject jsonObject = new JSONObject(iJsonString);
		int datacount = jsonObject.Count();
		for (int i = 0; i < datacount; i++) {
			AddRow(jsonObject[i]);
		}
		OnLoaded();
	}

	/// <summary>
	/// Adds one row of the JSON array to the table.
	/// </summary>
	protected abstract void AddRow(JSONObject j);

	/// <summary>
	/// Called once every row is added.
	/// </summary>
	protected virtual void OnLoaded() {}

	/// <summary>
	/// The string field name of j, without its quotes.
	/// </summary>
	protected static string GetString(JSONObject j, string name) {
		return j.GetField(name).ToString().Replace("\"", string.Empty);
	}
}

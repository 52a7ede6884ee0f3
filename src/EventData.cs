using System.Collections.Generic;

/// <summary>
/// Event master data, keyed by event id (the same id as GlobalData.eventId).
/// </summary>
public class EventData : IMasterData {
	public const string FILE_NAME = "Event";

	/** 通常クエストイベント (イベントポイントを集める) */
	public const int EVENT_TYPE_NORMAL = 1;

	public struct Data {
		public int      id;
		public int      event_type;
		/// <summary>Display name of the event's points.</summary>
		public string   pointName;

		/// <summary>
		/// True for a normal quest event, the kind whose stages award event points.
		/// </summary>
		public bool isNormalEvent() {
			return event_type == EVENT_TYPE_NORMAL;
		}
	}

	private static EventData sInstance;
	private Dictionary<int, Data> mList;

	public EventData() {}

	public static EventData GetInstance() {
		if(null == sInstance) {
			sInstance = new EventData();
			sInstance.mList = new Dictionary<int, Data>();
		}
		return sInstance;
	}

	/**
		 取得 (無い場合は初期値: 通常イベントではない)
	**/
	public static Data Get(int eventId) {
		if(GetInstance().mList.ContainsKey(eventId) == false) { return new Data(); }
		return sInstance.mList[eventId];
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
			Data ev = new Data();
			ev.id			= j.GetFieldAsInt("id");
			ev.event_type	= j.GetFieldAsInt("event_type");
			ev.pointName	= j.GetField("point_name").ToString().Replace("\"", string.Empty);
			list[ev.id] = ev;
		}
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}

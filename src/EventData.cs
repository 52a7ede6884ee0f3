using System.Collections.Generic;

/// <summary>
/// Event master data, keyed by event id (the same id as GlobalData.eventId).
/// </summary>
public class EventData : MasterDataBase<EventData> {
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

	private Dictionary<int, Data> mList = new Dictionary<int, Data>();

	/**
		 取得 (無い場合は初期値: 通常イベントではない)
	**/
	public static Data Get(int eventId) {
		Data data;
		GetInstance().mList.TryGetValue(eventId, out data);
		return data;
	}

	protected override void AddRow(JSONObject j) {
		Data ev = new Data();
		ev.id			= j.GetFieldAsInt("id");
		ev.event_type	= j.GetFieldAsInt("event_type");
		ev.pointName	= GetString(j, "point_name");
		mList[ev.id] = ev;
	}

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}

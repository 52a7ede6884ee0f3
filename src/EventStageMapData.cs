using System.Collections.Generic;

/// <summary>
/// Map-side stage master data of the event chapters. Rows have the same form as StageMapData's
/// and are keyed the same way (chapter and stage, zero-based).
/// </summary>
public class EventStageMapData : IMasterData {
	public const string FILE_NAME = "EventStageMap";

	private static EventStageMapData sInstance;
	private Dictionary<int, Dictionary<int, StageMapData.Data>> mList;

	public EventStageMapData() {}

	public static EventStageMapData GetInstance() {
		if(null == sInstance) {
			sInstance = new EventStageMapData();
			sInstance.mList = new Dictionary<int, Dictionary<int, StageMapData.Data>>();
		}
		return sInstance;
	}

	/**
		 取得 (stageId, chapterId は0オリジン)
	**/
	public static StageMapData.Data Get(int stageId, int chapterId) {
		return StageMapData.Find(GetInstance().mList, stageId, chapterId);
	}

	public void LoadFromJSON(string iJsonString) {
		StageMapData.Parse(GetInstance().mList, iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, FILE_NAME);
	}

	public void LoadLocalData() {
		StageMapData.Parse(GetInstance().mList, AssetManager.LoadLocalMasterData(FILE_NAME));
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}

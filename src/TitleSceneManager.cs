using UnityEngine;

/// <summary>
/// The title scene: the game's start. Loads every master data set from
/// Resources/MasterData/&lt;name&gt;.json, then creates the objects that live across scenes (the
/// game strings and the analytics object).
/// </summary>
public class TitleSceneManager : MonoBehaviour {

	void Start() {
		LoadMasterData();

		// GameStrings keeps itself across scenes (Awake); a second copy would destroy itself.
		if (GameStrings.GetInstance() == null) {
			new GameObject("GameStrings").AddComponent<GameStrings>();
		}

		GlobalData gd = GlobalData.Get();
		if (gd.gaObj == null) {
			GameObject gaObject = new GameObject("GAv4");
			gd.gaObj = gaObject.AddComponent<GoogleAnalyticsV4>();
			gaObject.AddComponent<GAExcpeptionReporter>();
			DontDestroyOnLoad(gaObject);
		}
	}

	private void LoadMasterData() {
		IMasterData[] masterData = new IMasterData[] {
			UnitBaseData.GetInstance(),
			UnitGroupData.GetInstance(),
			Voices.GetInstance(),
			StageData.GetInstance(),
			StageMapData.GetInstance(),
			EventData.GetInstance(),
			EventStageData.GetInstance(),
			EventStageMapData.GetInstance(),
			ItemData.GetInstance(),
			BaseLvProductSpeed.GetInstance(),
			FloatingData.GetInstance(),
			DispatchData.GetInstance(),
			RoomGiftOdenData.GetInstance(),
			RoomLvUpStoryData.GetInstance(),
			RoomLvUpWordData.GetInstance(),
		};

		for (int i = 0; i < masterData.Length; i++) {
			string name = masterData[i].GetName();
			string text = Resources.Load<TextAsset>("MasterData/" + name).text;
			// The title scene can be loaded again, and loading UnitBaseData over its own rows
			// throws on the duplicate keys.
			masterData[i].Delete();
			masterData[i].LoadFromJSON(text);
			Debug.Log("[Title] " + name + ": " + new JSONObject(text).Count() + " rows");
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;


/// <summary>
/// ゲーム全体で共有するデータ(シングルトン)。プレイヤーの所持品・進行状況と、戦闘・派遣・ルームの
/// 受け渡し用の値を持つ。GameDataSave と各 *Save は PlayerPrefs に保存し、次回起動時にコンストラクタで読み戻す。
/// </summary>
public class GlobalData {
	#region 定数宣言
	/** コンティニューに必要なダイヤ */
	public readonly int CONTINUE_COST = 5;
	/** 所持コインの上限 */
	public readonly int MONEY_MAX = 99999999;
	/** 所持レアおでんの上限 */
	public readonly int ODEN_MAX = 9999;
	/** チャプター数 */
	public readonly int CHAPTER_NUMBER = 5;
	/** 出撃枠の数(前列と後列で半分ずつ) */
	public readonly int SORTIE_UNIT_MAX = 10;
	/** イベントポイントの上限 */
	public readonly uint EVENT_POINT_MAX = 99999999;
	#endregion

	/** 1チャプターのステージ数 */
	private const int STAGE_NUMBER = 10;
	/** ルーム編成の枠数 */
	private const int ROOM_SLOT_MAX = 8;

	/// <summary>
	/// Tag of the HackProof values held here.
	/// </summary>
	private const string HACKPROOF_KEY = "GlobalData";

	/// <summary>
	/// PlayerPrefs key of the saved interrupted battle.
	/// </summary>
	private const string INTERRUPT_DATA_KEY = "InterruptData";

	/// <summary>
	/// Fields are serialized as well, for Chapter.
	/// </summary>
	private static readonly JsonSerializerOptions sJsonOptions = new JsonSerializerOptions { IncludeFields = true };

	private static GlobalData sInstance;

	/// <summary>
	/// チャプター(またはイベントステージ群)ごとの進行状況。ステージ番号(0オリジン)で引く。
	/// A struct: callers copy it out, edit it and write it back. The lists are shared by the
	/// copies, so a clear time set through setStageClearTime is kept by a copy taken before.
	/// </summary>
	public struct Chapter {
		/** クリアタイム(秒)。0は未クリア */
		public List<int> stage_clear_time;
		/** クリア回数 */
		public List<int> stage_clear_counter;
		/** 1で解放済み */
		public List<int> stage_open_flag;
		public int last_play_stage_id;
	}

	#region 戦闘
	public int eventId;
	public int chapterId;
	public int stageId;
	public float clear_time;
	/** 1で勝利 */
	public int game_result_flag;
	public List<int> sortie_unit_id;
	public List<int> sortie_unit_kind;
	/** 使用中のバトルアイテム(アイテムID → 使用中) */
	public Dictionary<int, bool> use_item_flag = new Dictionary<int, bool>();
	public BattleMain gameMain;
	public UnitManager uManager;
	/** 一時停止中 */
	public bool BattlePause;
	public bool gameEndFlag;
	public float game_speed = 1.0f;
	/** 1で演出あり */
	public int effect_switch = 1;
	public HackProofMinMaxInt battle_cost_point = new HackProofMinMaxInt(0, int.MaxValue, 0, HACKPROOF_KEY);
	public HackProofFloat home_hp_enemy = new HackProofFloat(0f, HACKPROOF_KEY);
	public int lose_count;
	public bool battle_start_coin_ep_flg;
	public int dead_enemy_count;
	/** 拠点レベル */
	public List<int> base_lv = new List<int> { 1, 1, 1, 1, 1 };
	#endregion

	#region 派遣
	public bool dispatchResultFlag;
	/** true で帰還、false で出発の演出 */
	public bool dispatchResultEndFlag;
	public int dispatchResultId;
	public Transform effectPanel;
	#endregion

	#region 動画広告
	public int movie_reward_user_count = 0;
	public int movie_reward_day_limit = 5;
	public RoomMovieData room_movie_data = new RoomMovieData { user_count = 0, day_limit = 5 };
	#endregion

	#region ユーザー
	public GoogleAnalyticsV4 gaObj;
	public string user_id;
	public int money;
	/** ダイヤ */
	public int store_coin;
	private int oden;
	public List<Chapter> chapter_data;
	/** 1でクリア済み */
	public List<int> chapter_clear_flag;
	/** 直前に初クリアで解放したチャプター */
	public int clear_chapter;
	/** イベントのチャプター(0オリジン) → ステージ群 */
	public Dictionary<int, Chapter> event_stage_data;
	/** チャプター(1オリジン) → イベントポイント */
	public Dictionary<int, uint> event_point;
	/** 解放済みユニット(種別 → ユニットID) */
	private Dictionary<int, List<int>> mUnitOpen;
	private int mTutorialStep;
	private Dictionary<int, UnitData> mUnitData;
	private Dictionary<int, UnitData> mRareUnitData;
	#endregion

	#region ルーム
	public int room_slot_max = ROOM_SLOT_MAX;
	public bool is_receive_pocket_money = true;
	public int pocket_money_lv;
	public int pocket_money_exp;
	public int room_tutorial_flag;
	public MissionUserLocalData mission_user_local_data = new MissionUserLocalData();
	private SortieDeck mRoomDeck;
	/** 再生済みのルーム会話(グループID → 会話ID) */
	private Dictionary<int, List<int>> mRoomPlayedWords;
	#endregion

	/**
		 取得
	**/
	public static GlobalData Get() {
		if(null == sInstance) {
			sInstance = new GlobalData();
		}
		return sInstance;
	}

	/// <summary>
	/// Starts from the new-game values and replaces each with its saved value when there is one.
	/// </summary>
	private GlobalData() {
		user_id = PlayerPrefs.GetString("user_id", string.Empty);
		if (string.IsNullOrEmpty(user_id)) {
			// Made once, on the first start.
			user_id = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString("user_id", user_id);
			PlayerPrefs.Save();
		}

		// 新規ゲーム: 味方0〜4を出撃、残りは空き
		sortie_unit_id = new List<int>();
		sortie_unit_kind = new List<int>();
		for (int i = 0; i < SORTIE_UNIT_MAX; i++) {
			sortie_unit_id.Add(i < 5 ? i : -1);
			sortie_unit_kind.Add(i < 5 ? UnitBaseData.KIND_UNIT_ALLY : -1);
		}

		List<Chapter> newChapters = new List<Chapter>();
		for (int i = 0; i < CHAPTER_NUMBER; i++) {
			newChapters.Add(NewChapter(i == 0));
		}

		SortieDeck newDeck = new SortieDeck();
		for (int i = 0; i < ROOM_SLOT_MAX; i++) {
			newDeck.sortie_unit_id.Add(i < 3 ? i : -1);
			newDeck.sortie_unit_kind.Add(i < 3 ? UnitBaseData.KIND_UNIT_ALLY : -1);
		}

		money				= PlayerPrefs.GetInt("money", 0);
		store_coin			= PlayerPrefs.GetInt("store_coin", 0);
		oden				= PlayerPrefs.GetInt("oden", 0);
		clear_chapter		= PlayerPrefs.GetInt("clear_chapter", 0);
		pocket_money_lv		= PlayerPrefs.GetInt("pocket_money_lv", 1);
		pocket_money_exp	= PlayerPrefs.GetInt("pocket_money_exp", 0);
		room_tutorial_flag	= PlayerPrefs.GetInt("room_tutorial_flag", 0);
		mTutorialStep		= PlayerPrefs.GetInt("tutorial_flag", 0);
		chapter_data		= Load("chapter_data", newChapters);
		chapter_clear_flag	= Load("chapter_clear_flag", Enumerable.Repeat(0, CHAPTER_NUMBER).ToList());
		event_stage_data	= Load("event_stage_data", new Dictionary<int, Chapter>());
		event_point			= Load("event_point", new Dictionary<int, uint>());
		mRoomDeck			= Load("room_deck", newDeck);
		mUnitOpen			= Load("unit_open", new Dictionary<int, List<int>> { { UnitBaseData.KIND_UNIT_ALLY, new List<int> { 0, 1, 2, 3, 4, 5 } } });
		mRoomPlayedWords	= Load("room_played_words", new Dictionary<int, List<int>>());
	}

	private static T Load<T>(string key, T newValue) {
		string json = PlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(json)) {
			return newValue;
		}
		return JsonSerializer.Deserialize<T>(json, sJsonOptions);
	}

	private static void Save<T>(string key, T value) {
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value, sJsonOptions));
	}

	private static Chapter NewChapter(bool isOpen) {
		Chapter chapter = new Chapter();
		chapter.stage_clear_time = Enumerable.Repeat(0, STAGE_NUMBER).ToList();
		chapter.stage_clear_counter = Enumerable.Repeat(0, STAGE_NUMBER).ToList();
		chapter.stage_open_flag = Enumerable.Repeat(0, STAGE_NUMBER).ToList();
		// 最初のステージだけ解放
		chapter.stage_open_flag[0] = isOpen ? 1 : 0;
		chapter.last_play_stage_id = 0;
		return chapter;
	}

	/// <summary>
	/// Same value as BattlePause: the pause dialog writes this name, battle objects read the other.
	/// </summary>
	public bool pauseFlag {
		get { return BattlePause; }
		set { BattlePause = value; }
	}

	/// <summary>
	/// 所持している味方ユニット(種別0)。ユニットID(0オリジン)で引く。
	/// Built from the master data on first use, and again when the master table's length changes.
	/// </summary>
	public Dictionary<int, UnitData> unit_data {
		get { return GetUnitList(ref mUnitData, UnitBaseData.KIND_UNIT_ALLY); }
	}

	/// <summary>
	/// 所持しているEX味方ユニット(種別1)。ユニットID(0オリジン)で引く。
	/// </summary>
	public Dictionary<int, UnitData> rare_unit_data {
		get { return GetUnitList(ref mRareUnitData, UnitBaseData.KIND_UNIT_ALLY_EX); }
	}

	private static Dictionary<int, UnitData> GetUnitList(ref Dictionary<int, UnitData> list, int kind) {
		UnitBaseData.GetInstance();
		int length = UnitBaseData.GetLength(kind);
		if (list == null || list.Count != length) {
			// The ids have gaps (e.g. EX units 6, 7, 130, 235): every id is tried until each row is found.
			list = new Dictionary<int, UnitData>();
			for (int id = 0; list.Count < length; id++) {
				if (UnitBaseData.Get(kind, id).name != null) {
					list.Add(id, new UnitData(id, kind));
				}
			}
		}
		return list;
	}

	/// <summary>
	/// A new UnitData each call, so a scene may change its values freely. Both arguments are
	/// zero-based.
	/// </summary>
	public UnitData GetUnitData(int unitId, int kind) {
		return new UnitData(unitId, kind);
	}

	/// <summary>
	/// 解放済みのユニットか。
	/// </summary>
	public bool UnitOpenFlag(int unitId, int kind) {
		return mUnitOpen.ContainsKey(kind) && mUnitOpen[kind].Contains(unitId);
	}

	/// <summary>
	/// チュートリアルの現在の段階が step なら、次の段階へ進めて保存し true を返す。
	/// </summary>
	public bool checkTutorialFlag(int step) {
		if (mTutorialStep != step) {
			return false;
		}
		mTutorialStep = step + 1;
		PlayerPrefs.SetInt("tutorial_flag", mTutorialStep);
		PlayerPrefs.Save();
		return true;
	}

	#region 所持品
	public int getStoreCoin() {
		return store_coin;
	}

	/// <summary>
	/// ダイヤを支払う。足りなければ何もせず false。
	/// </summary>
	public bool payStoreCoin(int cost) {
		if (store_coin < cost) {
			return false;
		}
		store_coin -= cost;
		GameDataSave();
		return true;
	}

	/// <summary>
	/// コインを加える。0 から MONEY_MAX の範囲に収める。
	/// </summary>
	public void addMoney(int value) {
		money = Mathf.Clamp(money + value, 0, MONEY_MAX);
		GameDataSave();
	}

	public int getOden() {
		return oden;
	}

	/// <summary>
	/// レアおでんを加える(負の値で減らす)。0 から ODEN_MAX の範囲に収める。
	/// </summary>
	public void addOden(int value) {
		oden = Mathf.Clamp(oden + value, 0, ODEN_MAX);
		GameDataSave();
	}
	#endregion

	#region ステージ
	/// <summary>
	/// クリアタイムを記録する。eventId が 0 より大きければイベントステージ側に書く。
	/// The list is written in place, so copies of the Chapter see the new time.
	/// </summary>
	public void setStageClearTime(int stage, int chapter, int time) {
		Chapter data = eventId > 0 ? event_stage_data[chapter] : chapter_data[chapter];
		data.stage_clear_time[stage] = time;
	}

	/// <summary>
	/// クリアタイム(秒)からメダルIDを返す。60秒以内で金(1)、120秒以内で銀(2)、それ以外は銅(3)。
	/// </summary>
	public int getMedalIDwithTime(int time) {
		if (time <= 60) {
			return 1;
		}
		if (time <= 120) {
			return 2;
		}
		return 3;
	}

	/// <summary>
	/// 使用中のバトルアイテムIDを JSON 配列の文字列で返す。例: "[1,3]"
	/// </summary>
	public string GetUseBattleItemList() {
		List<int> list = use_item_flag.Where(pair => pair.Value).Select(pair => pair.Key).OrderBy(key => key).ToList();
		return "[" + string.Join(",", list) + "]";
	}

	/// <summary>
	/// 中断した戦闘の保存データを消す。
	/// </summary>
	public void deleteInterruptData() {
		PlayerPrefs.DeleteKey(INTERRUPT_DATA_KEY);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 所持品と進行状況を保存する。
	/// </summary>
	public void GameDataSave() {
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("store_coin", store_coin);
		PlayerPrefs.SetInt("oden", oden);
		PlayerPrefs.SetInt("clear_chapter", clear_chapter);
		PlayerPrefs.SetInt("pocket_money_lv", pocket_money_lv);
		PlayerPrefs.SetInt("pocket_money_exp", pocket_money_exp);
		Save("chapter_data", chapter_data);
		Save("chapter_clear_flag", chapter_clear_flag);
		Save("event_stage_data", event_stage_data);
		Save("event_point", event_point);
		Save("room_deck", mRoomDeck);
		Save("unit_open", mUnitOpen);
		PlayerPrefs.Save();
	}
	#endregion

	#region ルーム
	/// <summary>
	/// ルームに並べる編成。空き枠は -1。
	/// </summary>
	public SortieDeck GetRoomDeckData() {
		return mRoomDeck;
	}

	public void DeleteRoomPlayedWords() {
		mRoomPlayedWords.Clear();
	}

	public void AddRoomPlayedWords(int groupId, int wordId) {
		if (!mRoomPlayedWords.ContainsKey(groupId)) {
			mRoomPlayedWords.Add(groupId, new List<int>());
		}
		if (!mRoomPlayedWords[groupId].Contains(wordId)) {
			mRoomPlayedWords[groupId].Add(wordId);
		}
	}

	public void SaveRoomPlayedWords() {
		Save("room_played_words", mRoomPlayedWords);
		PlayerPrefs.Save();
	}

	public void RoomTutorialSave() {
		PlayerPrefs.SetInt("room_tutorial_flag", room_tutorial_flag);
		PlayerPrefs.Save();
	}
	#endregion
}

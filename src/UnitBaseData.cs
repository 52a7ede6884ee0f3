/*
 * Holds the unit master table in one shared instance, indexed first by kind and then by unit_id,
 * both stored one lower than in the JSON. Rows arrive as fresh JSON through LoadFromJSON, which
 * also writes the text to local storage through AssetManager, or from that stored copy through
 * LoadLocalData; the overloads taking a kind use a file name with the kind appended. Each loader
 * parses every element with ParseJsonToData and then calls HackProof.UpdateHashWithTag with this
 * class's tag. No loader clears the table, so Delete must run before the same rows are loaded
 * again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using P31RestKit;


public class UnitBaseData : IMasterData {
	#region 定数宣言
	/** Enum的に利用しています */
	/** 味方 */
	public const int KIND_UNIT_ALLY = 0;		// UnitKind.stUnitKind.kUnit
	/** EX味方 */
	public const int KIND_UNIT_ALLY_EX = 1;		// UnitKind.stUnitKind.kUnitEX
	/** 敵 */
	public const int KIND_UNIT_ENEMY = 2;		// UnitKind.stUnitKind.kEnemy
	/** オブジェクト */
	public const int KIND_OBJECT_ALLY = 3;		// UnitKind.stUnitKind.kObject
	public const int KIND_OBJECT_ENEMY = 4;
	#endregion

	/// <summary>
	/// Tag given to every HackProofInt and HackProofFloat built in ParseJsonToData and to
	/// HackProof.UpdateHashWithTag after each load.
	/// </summary>
	private const string HACKPROOF_KEY = "UnitBaseData";

    /// <summary>
    /// Outer key is Data.kind and inner key is Data.unit_id; GetInstance or any loader creates it
    /// on sInstance.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, Data>> mList;
    public string GetName() { return FILE_NAME; }

	/// <summary>
	/// One unit row. Fields typed HackProofInt or HackProofFloat are wrapped with HACKPROOF_KEY
	/// when parsed, while plain ints, floats and strings keep the parsed value as it is.
	/// </summary>
	public struct Data {
		public int      id;
		public int      unit_id;
		public int      group_id;
		public int      kind;
		public string   name;
		public string   info;
		public string   ability_info;
		public int      boss_flag;
		public HackProofInt     attack_type;
		public HackProofInt     cost;
		public HackProofFloat   reproduct_speed;
		public HackProofFloat    walk_speed;
		public HackProofFloat    max_hp;
		public HackProofFloat    attack;
		public HackProofFloat   base_attack;
		public HackProofFloat   attack_befor;
		public HackProofFloat    attack_speed;
		public HackProofFloat    attack_wait;
		public HackProofFloat    weight;
		public HackProofInt     knock_back_number;
		public HackProofInt     knock_back_probability;
		public HackProofFloat    firing_range;
		public HackProofFloat    attack_range;
		public HackProofInt     move_attribute;
		public HackProofInt     attribute;
		public float    walk_anime_speed;
		public float    stance_anime_speed;
		public float    attack_anime_speed;
		public int      width;
		public int      height;
		public HackProofInt     max_lv;
		public HackProofInt     exp_table_id;
		public HackProofFloat    drop_money;
		
		public HackProofInt		lvup_cost;
		public HackProofFloat    lvup_reproduct_speed;
		public HackProofFloat    lvup_walk_speed;
		public HackProofFloat    lvup_max_hp;
		public HackProofFloat    lvup_attack;
		public HackProofFloat   lvup_base_attack;
		public HackProofFloat    lvup_firing_range;
		public HackProofFloat    lvup_next_need_coin;
		public HackProofFloat    lvup_drop_money;
		public int      hp_star;
		public int      attack_star;
		public int      speed_star;
		public int      rare_id;
		public int      show_flg;
		public HackProofInt     move_type;
	}


	/// <summary>
	/// Shared instance: the static readers and every loader work on its mList, whichever instance a
	/// loader is called on.
	/// </summary>
	private static UnitBaseData sInstance;

	public const string FILE_NAME = "Unit";
	public UnitBaseData() {}



	/**
	 * 取得時に中核の辞書の長さを返す
	 * **/
	public static int GetLength(int kind) {
		// Reads sInstance directly, so GetInstance or a loader must have run first; a kind with no
		// rows yields 0.
		if (!sInstance.mList.ContainsKey(kind)) {
			return 0;
		}
		return sInstance.mList[kind].Count;
	}

	/**
		 生成
	**/
	public static UnitBaseData GetInstance() {
		// Creates the dictionary together with the instance, so Get can be called before any load
		// and then returns empty rows.
		if(null == sInstance) {
			sInstance = new UnitBaseData();
			sInstance.mList = new Dictionary<int, Dictionary<int, Data>>();
		}
		
		return sInstance;
	}

	/**
		 取得
	**/
	public static Data Get(int kind, int id) {
		// A missing kind or id yields a default Data whose kind 0 and unit_id 0 match the key of
		// the first ally row; its name is null, whereas a parsed row always has a name string.
		if(GetInstance().mList.ContainsKey(kind) == false) { return new Data(); }
		
		if(GetInstance().mList[kind].ContainsKey(id) == false) { return new Data(); }
		return sInstance.mList[kind][id];
	}

	/// <summary>
	/// group_id is stored unshifted, so pass the raw JSON value; rows from every kind are collected
	/// in dictionary enumeration order.
	/// </summary>
	public static List<Data> GetListByGroupID(int group_id) {
		List<Data> result = new List<Data>();

		// Reads sInstance without GetInstance, so a load or GetInstance must come first.
		foreach(Dictionary<int, Data> table in sInstance.mList.Values) {
			foreach(Data data in table.Values) {
				if (data.group_id == group_id) {
					result.Add(data);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Expects a JSON array of unit rows and saves the unchanged input under FILE_NAME, so a later
	/// LoadLocalData parses exactly this text.
	/// </summary>
	public void LoadFromJSON(string iJsonString) 
	{	
        if (sInstance == null) { sInstance = new UnitBaseData(); }
        if (sInstance.mList == null) { sInstance.mList = new Dictionary<int, Dictionary<int, Data>>(); }

		JSONObject jsonObject = new JSONObject(iJsonString);
        int datacount = jsonObject.Count();

		for (int i = 0; i < datacount; i++) {
			// Rows are added to whatever sInstance already holds, so an earlier load's rows stay
			// in place.
			Data unit = sInstance.ParseJsonToData(jsonObject[i]);

            if (!sInstance.mList.ContainsKey(unit.kind))
            {
                sInstance.mList.Add(unit.kind, new Dictionary<int,Data>());
            }

            // Dictionary.Add throws on a repeated unit_id within one kind; the throw leaves the
            // rows added so far in the table and skips the hash update and the save below.
            sInstance.mList[unit.kind].Add(unit.unit_id, unit);
		}

		// Runs once, after all rows of this load are in the table.
		HackProof.UpdateHashWithTag(UnitBaseData.HACKPROOF_KEY);

        byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
        AssetManager.SaveLocalMasterData(data, FILE_NAME);
    }

    /// <summary>
    /// Expects an object whose FILE_NAME field ("Unit") holds the row array. The kind parameter
    /// only names the saved file, e.g. kind 3 saves as Unit_3; rows are still grouped by their own
    /// kind field.
    /// </summary>
    public void LoadFromJSON(string iJsonString, int kind)
    {
        if (sInstance == null) { sInstance = new UnitBaseData(); }
        if (sInstance.mList == null) { sInstance.mList = new Dictionary<int, Dictionary<int, Data>>(); }
        // Turns each literal backslash-u0022 sequence into the marker text before parsing;
        // ParseJsonToData turns the marker into a double quote in info and ability_info only.
        iJsonString = UnitBaseData.ReplaceSpecialSymbol(iJsonString, false);
		JSONObject jsonObject = new JSONObject(iJsonString);
		jsonObject = jsonObject.GetField(FILE_NAME);
        int datacount = jsonObject.Count();

        for (int i = 0; i < datacount; i++)
        {
            Data unit = sInstance.ParseJsonToData(jsonObject[i]);
            if (!sInstance.mList.ContainsKey(unit.kind))
            {
                sInstance.mList.Add(unit.kind, new Dictionary<int, Data>());
            }

            sInstance.mList[unit.kind].Add(unit.unit_id, unit);
        }

        HackProof.UpdateHashWithTag(UnitBaseData.HACKPROOF_KEY);

		// Saves only the inner array, re-serialised, so LoadLocalData(int) can parse the stored
		// file as a bare array.
		byte[] data = System.Text.Encoding.UTF8.GetBytes(jsonObject.ToString()); //テキスト→バイト配列変換
		AssetManager.SaveLocalMasterData(data, UnitBaseData.FILE_NAME + "_" + kind);
    }
	
	/// <summary>
	/// Reads the copy saved by LoadFromJSON(string); it neither saves again nor applies
	/// ReplaceSpecialSymbol.
	/// </summary>
	public void LoadLocalData() 
	{
        if (sInstance == null) { sInstance = new UnitBaseData(); }
        if (sInstance.mList == null) { sInstance.mList = new Dictionary<int, Dictionary<int, Data>>(); }


		string aMasterData = AssetManager.LoadLocalMasterData(FILE_NAME);
        // In debug builds this writes the whole stored text to the log.
        Debug.Log("aMasterData=" + aMasterData.ToString());

		JSONObject jsonObject = new JSONObject(aMasterData);
        int datacount = jsonObject.Count();

		for (int i = 0; i < datacount; i++) {
			Data unit 	= sInstance.ParseJsonToData(jsonObject[i]);

            if (!sInstance.mList.ContainsKey(unit.kind))
            {
                sInstance.mList.Add(unit.kind, new Dictionary<int, Data>());
            }

			sInstance.mList[unit.kind].Add(unit.unit_id, unit);
		}

		HackProof.UpdateHashWithTag(UnitBaseData.HACKPROOF_KEY);
	}

    /**
     * @brief イベントデータ（イベント毎に分けられている）をデータベースに登録します
     */
    public void LoadLocalData(int kind)
    {
        // Reads the file written by LoadFromJSON(string, int) for the same kind, e.g. Unit_3, and
        // merges its rows into the shared table by each row's own kind.
        if (sInstance == null) { sInstance = new UnitBaseData(); }
        if (sInstance.mList == null) { sInstance.mList = new Dictionary<int, Dictionary<int, Data>>(); }

        string aMasterData = AssetManager.LoadLocalMasterData(UnitBaseData.FILE_NAME + "_" + kind);
        JSONObject jsonObject = new JSONObject(aMasterData);
        int datacount = jsonObject.Count();

        for (int i = 0; i < datacount; i++)
        {
            Data unit = sInstance.ParseJsonToData(jsonObject[i]);

            if (!sInstance.mList.ContainsKey(unit.kind))
            {
                sInstance.mList.Add(unit.kind, new Dictionary<int, Data>());
            }

            sInstance.mList[unit.kind].Add(unit.unit_id, unit);
        }

        HackProof.UpdateHashWithTag(UnitBaseData.HACKPROOF_KEY);
    }
	 
	/// <summary>
	/// Every field is required. A missing field makes GetField return null and the ToString call
	/// throw. Floats are read in the invariant culture, as JSON writes them, whatever the device's
	/// decimal separator.
	/// </summary>
	private Data ParseJsonToData(JSONObject j) 
	{
		// Field names are fixed: note that rare_id is read from the JSON field "rare".
		Data unit;

        unit = new Data();
        
		unit.id 					= int.Parse(j.GetField("id").ToString());
		// Stored one lower than in the JSON: unit_id 1 becomes key 0 in the inner dictionary.
		unit.unit_id 				= int.Parse(j.GetField("unit_id").ToString()) - 1;
        unit.group_id               = int.Parse(j.GetField("group_id").ToString());
		// Also shifted down by one: a JSON kind of 3 becomes 2, KIND_UNIT_ENEMY, and becomes the
		// outer dictionary key.
		unit.kind 					= int.Parse(j.GetField("kind").ToString()) - 1;
		// Removes every double-quote character from the serialised field, inner ones too, and
		// leaves the marker text unchanged.
		unit.name 					= j.GetField("name").ToString().Replace("\"",string.Empty);
        // Quotes are stripped before the marker is restored, so quotes coming from the marker
        // survive; literal backslash-n pairs become real newlines.
        string info                 = j.GetField("info").ToString().Replace("\"", string.Empty).Replace("\\n", "\n");
        info                        = ReplaceSpecialSymbol(info, true);
        unit.info                   = info;
        string ability_info         = j.GetField("ability_info").ToString().Replace("\"", string.Empty).Replace("\\n", "\n");
		ability_info				= ReplaceSpecialSymbol(ability_info, true);
		unit.ability_info 			= ability_info;
		unit.boss_flag 				= int.Parse( j.GetField("boss_flag").ToString());
		
		unit.attack_type 			= new HackProofInt(int.Parse(j.GetField("attack_type").ToString()), HACKPROOF_KEY );
		unit.cost 					= new HackProofInt(int.Parse(j.GetField("cost").ToString()), HACKPROOF_KEY);
		unit.reproduct_speed 		= new HackProofFloat(float.Parse(j.GetField("reproduct_speed").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.walk_speed 			= new HackProofFloat(float.Parse(j.GetField("walk_speed").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.max_hp 				= new HackProofFloat(float.Parse(j.GetField("max_hp").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.attack 				= new HackProofFloat(float.Parse(j.GetField("attack").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.base_attack 			= new HackProofFloat(float.Parse(j.GetField("base_attack").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.attack_befor 			= new HackProofFloat(float.Parse(j.GetField("attack_befor").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.attack_speed 			= new HackProofFloat(float.Parse(j.GetField("attack_speed").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.attack_wait 			= new HackProofFloat(float.Parse(j.GetField("attack_wait").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.weight 				= new HackProofFloat(float.Parse(j.GetField("weight").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.knock_back_number 		= new HackProofInt(int.Parse(j.GetField("knock_back_number").ToString()), HACKPROOF_KEY);
		unit.knock_back_probability = new HackProofInt(int.Parse(j.GetField("knock_back_probability").ToString()), HACKPROOF_KEY);
		unit.firing_range 			= new HackProofFloat(float.Parse(j.GetField("firing_range").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.attack_range 			= new HackProofFloat(float.Parse(j.GetField("attack_range").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.move_attribute			= new HackProofInt(int.Parse(j.GetField("move_attribute").ToString()), HACKPROOF_KEY);
		unit.attribute 				= new HackProofInt(int.Parse(j.GetField("attribute").ToString()), HACKPROOF_KEY);
		unit.walk_anime_speed 		= float.Parse(j.GetField("walk_anime_speed").ToString(), CultureInfo.InvariantCulture);
		unit.stance_anime_speed 	= float.Parse(j.GetField("stance_anime_speed").ToString(), CultureInfo.InvariantCulture);
		unit.attack_anime_speed 	= float.Parse(j.GetField("attack_anime_speed").ToString(), CultureInfo.InvariantCulture);
		unit.width 					= int.Parse(j.GetField("width").ToString());
		unit.height 				= int.Parse(j.GetField("height").ToString());
		unit.max_lv 				= new HackProofInt(int.Parse(j.GetField("max_lv").ToString()), HACKPROOF_KEY);
		unit.exp_table_id 			= new HackProofInt(int.Parse(j.GetField("exp_table_id").ToString()), HACKPROOF_KEY);
		unit.drop_money 			= new HackProofFloat(float.Parse(j.GetField("drop_money").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		
		unit.lvup_cost 				= new HackProofInt(int.Parse(j.GetField("lvup_cost").ToString()), HACKPROOF_KEY);
		unit.lvup_reproduct_speed 	= new HackProofFloat(float.Parse(j.GetField("lvup_reproduct_speed").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.lvup_walk_speed 		= new HackProofFloat(float.Parse(j.GetField("lvup_walk_speed").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.lvup_max_hp 			= new HackProofFloat(float.Parse(j.GetField("lvup_max_hp").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.lvup_attack 			= new HackProofFloat(float.Parse(j.GetField("lvup_attack").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.lvup_base_attack 		= new HackProofFloat(float.Parse(j.GetField("lvup_base_attack").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.lvup_firing_range 		= new HackProofFloat(float.Parse(j.GetField("lvup_firing_range").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.lvup_drop_money 		= new HackProofFloat(float.Parse(j.GetField("lvup_drop_money").ToString(), CultureInfo.InvariantCulture), HACKPROOF_KEY);
		unit.hp_star 				= int.Parse(j.GetField("hp_star").ToString());
		unit.attack_star 			= int.Parse(j.GetField("attack_star").ToString());
		unit.speed_star 			= int.Parse(j.GetField("speed_star").ToString());
		unit.rare_id 				= int.Parse(j.GetField("rare").ToString());
		unit.show_flg 				= int.Parse(j.GetField("show_flg").ToString());
		unit.move_type			= new HackProofInt(int.Parse(j.GetField("move_type").ToString()), HACKPROOF_KEY);
		return unit;
	}
	
	/**
	 * mList をクリアします
	 * */
	public void Delete() {
		// Clears this instance's table; the loaders fill sInstance, so call it on the object
		// GetInstance returns to reset loaded rows.
		if (mList != null) {
			mList.Clear(); 
		}
	}

	/**
     * 文字内の"<>"を"\u0022"に置きかえる
     * */
    public static string ReplaceSpecialSymbol(string content, bool getValue)
    {
        string target = content;
        if (getValue == false)
        {
            target = target.Replace("\\u0022", "<ApostrophesSymbol>");
        }
        else
        {
            target = target.Replace("<ApostrophesSymbol>", "\"");
        }
        return target;
    }
    
}

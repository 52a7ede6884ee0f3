/*
 * Holds the unit group master table as a list inside one shared instance. LoadFromJSON replaces
 * the list with the parsed JSON array and saves the text under FILE_NAME, while LoadLocalData
 * parses that stored copy and appends it to the list. Get and GetByGroupId scan the list from its
 * end and return a default row when nothing matches.
 */
using System;
using System.Collections.Generic;
using P31RestKit;

public class UnitGroupData : IMasterData {
	public const string FILE_NAME = "UnitGroup";

	public struct Data {
		public int      id;
		public int      group_id;
		public int      show_flg;
		public string   name;
	}
	
	/// <summary>
	/// Values count up from 1 in declaration order, so YONGIN_SECOND is 24, YONGIN_PITCHER 28,
	/// AKUMATSU 30 and Max 31.
	/// </summary>
	public enum eType {
		OSOMATSU = 1,
		KARAMATSU,
		CHOROMATSU,
		ICHIMATSU,
		JUSHIMATSU,
		TODOMATSU,
		FATHER,
		MOTHER,
		HIJIRISAWA,
		CHIBITA,
		ESPER_NYANKO,
		HATABOU,
		DEKAPAN,
		DAYON,
		TOTOKO,
		IYAMI,
		KAMIMATSU,	// - 紙松
		IYAMETALDA,	// - イヤメタルダ
		HASHIMOTONYA,	// - 橋本
		SYAORIN,		// - ショーリン
		ROBOT_KOUGYOU,	// - ロボット工業
		FLAG_JITSUGYOU,	// - フラッグ実業
		BLACK_KOUGYOU,	// - ブラック工業
		YONGIN_SECOND,
		YONGIN_THIRD,
		YONGIN_RIGHT,
		YONGIN_CATCHER,
		YONGIN_PITCHER,
		GHOST,
		AKUMATSU,
		Max
	}
	

	private static UnitGroupData sInstance;
    private List<Data> mList;

    public UnitGroupData() { }


	/// <summary>
	/// True only for group ids 24 to 28.
	/// </summary>
	public static bool IsYongin(int groupId) 
	{
		return groupId == (int)eType.YONGIN_SECOND ||
			   groupId == (int)eType.YONGIN_THIRD  ||
			   groupId == (int)eType.YONGIN_RIGHT  ||
			   groupId == (int)eType.YONGIN_CATCHER ||
			   groupId == (int)eType.YONGIN_PITCHER;
	}

	/// <summary>
	/// GetInstance does not create mList, so Length, Get and GetByGroupId throw until a loader has
	/// run.
	/// </summary>
	public static int Length {
		get{
			return sInstance.mList.Count;
		}
	}



	/**
		 生成
	**/
	public static UnitGroupData GetInstance() {
		if(null == sInstance) {
			sInstance = new UnitGroupData();
			Debug.Log("Instance is Null " + sInstance);
		}
		
		return sInstance;
	}
	
	/**
		 取得
	**/
	public static Data Get(int id) {

		// On no match the result is a default Data: id 0, group_id 0 and a null name.
		Data targetData = new Data();

		// Scanning from the end means that when two rows share an id, the row added last is
		// returned.
		for(int i = Length - 1; i >= 0; --i) {
			if(sInstance.mList[i].id == id) { targetData = sInstance.mList[i]; break; }
		}
		
		return targetData;
	}
	
	/**
		 取得(グループIDから)
	**/
	public static Data GetByGroupId(int groupId) {

		Data targetData = new Data();
		
		for(int i = Length - 1; i >= 0; --i) {
			if(sInstance.mList[i].group_id == groupId) { targetData = sInstance.mList[i]; break; }
		}
		
		return targetData;
	}


	public void LoadFromJSON(string iJsonString) 
	{
		if (sInstance == null) { sInstance = new UnitGroupData(); }
		if (sInstance.mList == null) { sInstance.mList = new List<Data>(); }
		
		JSONObject jsonObject = new JSONObject(iJsonString);
		// Clearing first makes this call replace the list instead of adding to it.
		sInstance.mList.Clear();
		
		int datacount = jsonObject.Count();
		for (int i = 0; i < datacount; i++) {
			sInstance.mList.Add(sInstance.ParseJsonToData(jsonObject[i]));
		}

        byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString); //テキスト→バイト配列変換
        Debug.Log("FILE_NAME=UnitGroup iJsonString=" + iJsonString);
        AssetManager.SaveLocalMasterData(data, FILE_NAME);
    }


    /// <summary>
    /// Appends without clearing, so a list that is already loaded ends up holding each row twice,
    /// and the backward scans then find the later copy.
    /// </summary>
    public void LoadLocalData()
    {
        if (sInstance == null) { sInstance = new UnitGroupData(); }
        if (sInstance.mList == null) { sInstance.mList = new List<UnitGroupData.Data>(); }
        string aMasterData = AssetManager.LoadLocalMasterData(FILE_NAME);
        Debug.Log("FILE_NAME=UnitGroupaMasterData=" + aMasterData);
        JSONObject jsonObject = new JSONObject(aMasterData);
        int aDataCount = jsonObject.Count();
        UnitGroupData.Data aData;
        for (int i = 0; i < aDataCount; i++)
        {
            aData = sInstance.ParseJsonToData(jsonObject[i]);
            sInstance.mList.Add(aData);
        }
    }
	 
	private Data ParseJsonToData(JSONObject j) 
	{
		Data group;
        group = new Data();
        group.id 					= int.Parse(j.GetField("id").ToString());
        group.group_id              = int.Parse(j.GetField("group_id").ToString());
		group.show_flg				= int.Parse(j.GetField("show_flg").ToString());
		// Every double-quote character is removed from the serialised name.
		group.name 					= j.GetField("name").ToString().Replace("\"",string.Empty);
		return group;
	}

    public string GetName() { return FILE_NAME; }

	/**
	 * mList をクリアします
	 * */
	public void Delete() {
		if (mList != null) {
			mList.Clear(); 
		}
	}
}

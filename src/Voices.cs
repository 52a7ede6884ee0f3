/**
 * 全ての図書館情報を保持する
 * */ 

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using P31RestKit;

public class Voices : IMasterData {
	#region プロパティ
	public struct Data {
		public int Id;
		public int GroupId;
		public int VoiceId;
		public int Rare;
	}
	#endregion
	public const string FILE_NAME = "Voices";

	#region 不変データ
	/// <summary>
	/// Keyed by Data.Id, read from the JSON field "id".
	/// </summary>
	private Dictionary<int, Data> mVoices;	
	#endregion 不変データ

	#region 可変データ
	private static Voices sInstance;
	#endregion 可変データ	

	public Voices() { }

	#region 静的メソッド	
	public static Voices GetInstance() {
		if(sInstance == null) {
			sInstance = new Voices();
		}		
		return sInstance;
	}
	#endregion

	/// <summary>
	/// Writes to sInstance, so GetInstance must have run first; the dictionary is replaced rather
	/// than merged into.
	/// </summary>
	public void LoadFromJSON(string iJsonString) 
	{
		
		JSONObject jsonObject = new JSONObject(iJsonString);
		int aDataCount = jsonObject.Count();
		sInstance.mVoices = new Dictionary<int, Data>();
		
		for (int i = 0; i < aDataCount; i++) {
			Data aData = CreateData (jsonObject [i]);
			// Dictionary.Add throws on a repeated id, which leaves a partly filled table and skips
			// the save below.
			sInstance.mVoices.Add (aData.Id, aData);
		}

        byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString); //テキスト→バイト配列変換
        // Saves the unchanged input under FILE_NAME for LoadLocalData to parse later.
        AssetManager.SaveLocalMasterData(data, FILE_NAME);
    }

    public void LoadLocalData() 
	{
        // Parses the copy saved by LoadFromJSON and replaces the table, without saving again.
        string aMasterData = AssetManager.LoadLocalMasterData(FILE_NAME);
        JSONObject jsonObject = new JSONObject(aMasterData);
        sInstance.mVoices = new Dictionary<int, Data>();
        int aDataCount = jsonObject.Count();
        for (int i = 0; i < aDataCount; i++)
        {
            Data aData = CreateData(jsonObject[i]);
            sInstance.mVoices.Add(aData.Id, aData);
        }
    }
	
	/**
	 * データを作成
	 * **/
	private static Data CreateData(JSONObject iJsonObject) {			
		// VoiceId comes from the JSON field "group_voice_id", not from "voice_id".
		return new Data () 
		{
			Id = iJsonObject.GetFieldAsInt ("id"),
			GroupId = iJsonObject.GetFieldAsInt ("group_id"),
			VoiceId = iJsonObject.GetFieldAsInt ("group_voice_id"),
			Rare = iJsonObject.GetFieldAsInt ("rare"),
		};
	}
	
	/// <summary>
	/// Throws until a loader has created the dictionary; array order follows dictionary
	/// enumeration.
	/// </summary>
	public static Data[] GetAll() {
		Data[] aData = sInstance.mVoices.Values.ToArray();
		return aData;
	}
	
	/**
 * 取得
 * **/
	public static Data Get(int iId) {
		// A missing instance, table or id yields a default Data with Id 0.
		if (sInstance == null) {
			return new Data();
		}

		if(sInstance.mVoices == null) { return new Data(); }
		if(sInstance.mVoices.ContainsKey(iId) == false) { return new Data(); }
		return sInstance.mVoices[iId];
	}

    public string GetName() { return FILE_NAME; }

    /**
	 * mList をクリアします
	 * */
    public void Delete() {
		// Empties the dictionary but keeps it, so Get returns default rows afterwards instead of
		// throwing.
		if (mVoices != null) {
			mVoices.Clear(); 
		}
	}

	
}

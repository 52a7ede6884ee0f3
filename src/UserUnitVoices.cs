/**
 * イベント中に発見した
 * */

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using P31RestKit;

/// <summary>
/// A player's voice unlock state, keyed by ConversionKeyFromID. It also tracks when new unlocks
/// should raise a notice.
/// </summary>
public class UserUnitVoices {
	/// <summary>
	/// PlayerPrefs key that keeps the highest unlock count seen so far, across sessions.
	/// </summary>
	private const string RELEASE_RECORD_COUNTER = "RELEASE_RECORD_COUNTER"; // 解放済みの数を記録しておくシステム
	private const string IS_NEXT_LIBRARY_OPEN_MESSAGE = "IS_NEXT_LIBRARY_OPEN_MESSAGE";
    /// <summary>
    /// Each row carries this many lock fields, voice_lock_1 through voice_lock_7.
    /// </summary>
    private const int VOICE_PATTERN = 7;

	#region プロパティ
	public struct Data {
		public int Id;
		public int UserId;
		public int Kind;
		public int UnitId;
		public int[] VoiceLocks;
		public int Key;
	}
	#endregion

	#region 不変データ
	private Dictionary<int, Data> mUserUnitVoices;
	#endregion 不変データ

	#region 可変データ
	private static UserUnitVoices sInstance;
	/// <summary>
	/// Count of lock values other than 1 across every row of the latest load; each load resets it
	/// to zero.
	/// </summary>
	private int mRecordCounter;			// 総数
	private int mReleaseRecordCounter;	// 既に一度解放した時に記録しておいたカウンタ
	/// <summary>
	/// Held as an int, 1 or 0, because it is stored through PlayerPrefs.SetInt.
	/// </summary>
	private int IsNextLibraryOpenMessage;	// 真ならば、秘密図書館を開いた時にNewMessageDialogを表示する
	#endregion 可変データ

	/// <summary>
	/// Restores both persisted values, so UpdateReleaseVoice compares the new count against the
	/// highest count from earlier sessions.
	/// </summary>
	private UserUnitVoices() {
		IsNextLibraryOpenMessage 	= PlayerPrefs.GetInt(UserUnitVoices.IS_NEXT_LIBRARY_OPEN_MESSAGE, 0); 	// 0は偽
		mReleaseRecordCounter 		= PlayerPrefs.GetInt(UserUnitVoices.RELEASE_RECORD_COUNTER, 0);
	}

	/**
	 * データを作成
	 * **/
	private Data CreateData(JSONObject iJSonObject) {
		Data param;
		
		param = new Data ();
		int[] aVoiceLocks		= new int[VOICE_PATTERN];
		param.Id = int.Parse (iJSonObject.GetField ("id").ToString ());
		// Kind and unit_id are shifted down by one, as in UnitBaseData.
		param.Kind = int.Parse (iJSonObject.GetField ("kind").ToString ()) - 1;			// -1 is Unit;
		param.UnitId = int.Parse (iJSonObject.GetField ("unit_id").ToString ()) - 1;	// -1 is Unit;
		// Key example: UnitId 4 and Kind 2 give (4 + 1) * 10 + 2 = 52; keys stay distinct only
		// while Kind is between 0 and 9.
		param.Key = ConversionKeyFromID (param.UnitId, param.Kind);

		for (int i = 0; i < VOICE_PATTERN; i++) {
			aVoiceLocks [i] = int.Parse (iJSonObject.GetField ("voice_lock_" + (i + 1)).ToString ());
			
			// 1が見つかっていて、0が見つかっていない
			if (aVoiceLocks [i] != 1) {
				// For locks 1,1,0,2,1,1,1 this adds 2 to the count.
				mRecordCounter++;
			}
		}
		
		param.VoiceLocks = aVoiceLocks;
		return param;
	}
	
	/**
	 * 上書き保存する
	 * **/
	public void UpdateData(String iString) {

		// The dictionary is cleared and reused rather than replaced, so LoadUserUnitVoice must
		// have created it before this call.
		mRecordCounter = 0;

		// 通信中にシーン移動する場合を考慮して、再度mListを作成する
		sInstance.mUserUnitVoices.Clear();
		
		JSONObject aJSonObject  = new JSONObject(iString);
		int aDataCount = aJSonObject.Count();
		
		for (int i = 0; i < aDataCount; i++) {
			Data aData = UserUnitVoices.GetInstance ().CreateData (aJSonObject [i]);
			// Dictionary.Add throws if two rows map to the same key.
			sInstance.mUserUnitVoices.Add (aData.Key, aData);
		}
		UserUnitVoices.UpdateReleaseVoice ();
	}

	/*
	 * 真ならば、秘密図書館を開いていなかった時にNewマークを表示する
	 * なのでここで偽をセットしておく
	 * Stateでの保存は出来ないので、isopenをGetで検出した時にそんしんfしておく必要がある
	 * そのためにカウンタの移動を秘密z図書館の開いた瞬間やめにしておく
	 */
	public static bool CheckReleaseVoice() {                                     
		// One-shot read: returns true once for each time the flag is raised, then stores 0 so
		// later calls return false.
		if (UserUnitVoices.GetInstance ().IsNextLibraryOpenMessage == 1) {
			UserUnitVoices.GetInstance ().IsNextLibraryOpenMessage = 0;
			PlayerPrefs.SetInt (UserUnitVoices.IS_NEXT_LIBRARY_OPEN_MESSAGE, UserUnitVoices.GetInstance ().IsNextLibraryOpenMessage);
			return true;
		} 
		return false;
	}
	
	/*
	 * カウンタが一定以上になったら真をセットする
	 * セットのみ　読んだところで消さない
	 */
	public static void UpdateReleaseVoice() {
		// Example: a stored count of 5 and a new count of 7 store 7 and set the flag; a later load
		// counting 6 changes nothing, so the flag rises only when the count passes its previous
		// high.
		if (UserUnitVoices.GetInstance ().mReleaseRecordCounter < UserUnitVoices.GetInstance ().mRecordCounter) {
			UserUnitVoices.GetInstance ().mReleaseRecordCounter = UserUnitVoices.GetInstance ().mRecordCounter;
			UserUnitVoices.GetInstance ().IsNextLibraryOpenMessage = 1;
			PlayerPrefs.SetInt (UserUnitVoices.IS_NEXT_LIBRARY_OPEN_MESSAGE, UserUnitVoices.GetInstance ().IsNextLibraryOpenMessage);
			PlayerPrefs.SetInt (UserUnitVoices.RELEASE_RECORD_COUNTER, UserUnitVoices.GetInstance ().mReleaseRecordCounter);
		}
	}

	#region 静的メソッド	
	public static UserUnitVoices GetInstance() {
		if(sInstance == null) {
			sInstance = new UserUnitVoices();
		}		
		return sInstance;
	}
	
	/**
	 * けしますな
	 * **/
	public static Data[] GetAll() {
		// Eventが開いていないとNoneになります.
		if(null == sInstance.mUserUnitVoices) { return null; }
		// Array order follows dictionary enumeration; sInstance must exist before this call.
		Data[] aData = sInstance.mUserUnitVoices.Values.ToArray();
		
		return aData;
	}
	
	/**
 * 取得
 * **/
	public static Data Get(int iId) {
		// With nothing loaded or the key absent, the result is a default Data with VoiceLocks
		// null.
		if (sInstance == null) {
			return new Data();
		}

		if(sInstance.mUserUnitVoices == null) { return new Data(); }
		if(sInstance.mUserUnitVoices.ContainsKey(iId) == false) { return new Data(); }

		Data aData = new Data ();
		sInstance.mUserUnitVoices.TryGetValue(iId, out aData);
		return aData;
	}
	
	public static Data Get(int iUnitId, int iKind) {
		// Takes the zero-based unit id and kind as stored in Data and builds the same key that
		// CreateData uses.
		int aKey = ConversionKeyFromID (iUnitId, iKind);
		Data aData = UserUnitVoices.Get (aKey);
		return aData;
	}
	
	/**
	 * 追加
	 * **/
	public static void Add(Data iData) {
		// A duplicate key is ignored; the error log appears only in debug builds because Debug is
		// the project wrapper.
		if (sInstance.mUserUnitVoices.ContainsKey(iData.Key)) {
			Debug.LogError("Dupulicate Key");
			return;
		}
		sInstance.mUserUnitVoices.Add (iData.Key, iData);
	}
	#endregion
	
	/**
	 * ディクショナリのキーを作成
	 * **/
	private static int ConversionKeyFromID(int iUnitId, int iKind) {
		// カインドの桁数に基づいて、ユニットの桁数を指示
		return (iUnitId + 1 ) * 10 + iKind;
	}

	/// <summary>
	/// Replaces the dictionary with a new one, rebuilds the count from scratch, then checks whether
	/// the unlock notice should be raised.
	/// </summary>
	public void LoadUserUnitVoice(String iStringData) {			

		JSONObject aJSonObject  = new JSONObject(iStringData);
		int aDataCount = aJSonObject.Count();
		
		// VoicesIdをキーにしただけのDictionary
		sInstance.mUserUnitVoices = new Dictionary<int, Data>();

		// 残件(発見していないVoice達)けイちょ
		mRecordCounter = 0;
		
		for (int i = 0; i < aDataCount; i++) {
			
			Data param = CreateData (aJSonObject [i]);

			sInstance.mUserUnitVoices.Add (param.Key, param);
		}

		UserUnitVoices.UpdateReleaseVoice ();
	}	
}

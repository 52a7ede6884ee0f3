/*
 * GameStrings
 * 
 * シーンを跨いで使うテキストのローカライズ対応のために使用するクラス。
 * シーンをまたいで存在するGameObjectにアタッチして使用する。
 */



using UnityEngine;
using System.Collections.Generic;

public class GameStrings : MonoBehaviour{
	
	private Dictionary<string, GameString> mDictionary; //キーでマッチする文字列、予めロードしておく仕組み。

	public enum LocalizeLocale{	//表示言語のenum
		Japanese		//日本語だけ
	}
	
	private LocalizeLocale mLocale; //実際の表示言語のenum 今は意味がないので日本語しか入っていない
	
	private static GameStrings sInstance;	//シーンを跨いで使う唯一のインスタンス

	
	
	// GameStringクラス
	// キーと文字列をkeyvalueで組み合わせて使う
	public class GameString {
		public string ID;
		public string Japanese;
	}


	//-------------------------------
	// GameStringsの関数とか
	//-------------------------------


	public static GameStrings GetInstance(){
		return sInstance;
	}
	
	public LocalizeLocale GetLocale(){
		return mLocale;
	}
	
	public void SetLocale(LocalizeLocale iLocale){
		this.mLocale = iLocale;
	}
	
	
	//Keyで検索をかけて、必要な文字列を返す。
	public string GetString(string iKey){
		// A missing key, or a locale with no case below, falls through to an empty string rather
		// than throwing.
		if(mDictionary.ContainsKey(iKey)) {
			switch (mLocale) {
				case LocalizeLocale.Japanese:
					return mDictionary[iKey].Japanese;

			}
		}
		return string.Empty;
	}


	//キーで検索を掛けて、検索でマッチしたら、文字列を変換して返す（sprintfみたいな動作）
	public string GetString(string iKey, params object[] iObjects){
		string text = GetString(iKey);
		// Empty text skips string.Format, so a missing key returns empty; a found value with more
		// placeholders than arguments makes Format throw FormatException.
		if(text == string.Empty){return text;}
		return string.Format(text, iObjects);
	}
	

	
	//Unityのタイミングでシーンが始まったタイミングで呼ばれる部分
	void Awake () {


		// A second copy, such as one in a scene loaded later, destroys its own object and stops,
		// so the first instance stays the one GetInstance returns.
		if(sInstance != null){
			Destroy(base.gameObject);
			return;
		}

		//既に存在していたら作られていない場合のみ処理。
		sInstance = this;
		DontDestroyOnLoad(base.gameObject);

		// Null selects the branch that reads the bundled text asset.
		Deserialize(null);
	}


	//文字列をデシリアライズする
	public void Deserialize(string iRawString){
		
		if(iRawString == null || iRawString == string.Empty){ //初期状態が無い状態でこの関数が呼ばれた場合

			mDictionary = new Dictionary<string, GameString>(); //辞書初期化
			TextAsset textAsset = Resources.Load<TextAsset>("Text/" + GetLanguage()); //言語ごとのテキストを読み込む
			string[] lines = textAsset.text.Split(new string[]{System.Environment.NewLine},System.StringSplitOptions.None); //改行で分割して配列にする

			foreach(string line in lines ){ //lineの数だけ回す
				string key = string.Empty;
				string value = string.Empty;

				if(line.Length <= 0){continue;}
				
				// Only the first comma splits: "a,b,c" gives key "a" and value "b,c"; a line
				// without a comma keeps an empty key and value.
				for(int i = 0; i < line.Length; i++){
					char c = line[i];
					if(c.ToString() == ","){
						key = line.Substring(0,i);
						value = line.Substring(i+1, line.Length - (i+1));
						break;
					}
				}

				value = value.Replace("\\n","\n"); //バックスラッシュで表示できないので置き換え

				// Add throws on a duplicate key, so two lines with the same key, or two lines
				// without a comma, stop loading.
				mDictionary.Add(key, new GameString{ID = key, Japanese = value}); //KVで対応表を作る
			}

		}
	}

	private string GetLanguage(){
		return "GameStrings_en";
	}
}

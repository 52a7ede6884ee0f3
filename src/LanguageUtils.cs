/*
 * 言語切り替え処理
 */
using UnityEngine;

public class LanguageUtils {

	public const string LANGUAGE_INGAME = "LANGUAGE_INGAME";

	public static TypeLanguage GetLanguage(){
		// Without a saved value it returns JP; a saved string that names no TypeLanguage member
		// makes Enum.Parse throw ArgumentException.
		return (TypeLanguage)System.Enum.Parse(typeof(TypeLanguage), UnityEngine.PlayerPrefs.GetString(LANGUAGE_INGAME,TypeLanguage.JP.ToString()));
	}

	public static void SetLanguage(TypeLanguage type){
		UnityEngine.PlayerPrefs.SetString(LANGUAGE_INGAME,type.ToString());
	}
}

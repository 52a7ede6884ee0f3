using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバー通信。リクエストは1つずつ順に、クエリをフォームにして POST する。結果のコールバックは
/// エンジンのフレーム内(コルーチン)で呼ばれる。
/// </summary>
public class APIConnector : SingletonMonoBehaviour<APIConnector>
{
	/** 通信中 */
	public bool nowConnecting = false;
	/** 順番待ちのリクエスト数 */
	public int waitConnectCount = 0;

	/// <summary>
	/// Posts query (may be null: an empty form) to url. onSuccess gets the answer text when the
	/// request ends without error; otherwise the error is logged and onError gets it.
	/// </summary>
	public void WWW(string url, Dictionary<string, string> query, Action<string> onSuccess = null, Action<string> onError = null)
	{
		StartCoroutine(_Connect(url, query, onSuccess, onError));
	}

	IEnumerator _Connect(string url, Dictionary<string, string> query, Action<string> onSuccess, Action<string> onError)
	{
		// Waits for the request before it to end, so answers come back in request order.
		waitConnectCount++;
		while (nowConnecting)
		{
			yield return null;
		}
		waitConnectCount--;
		nowConnecting = true;

		WWWForm form = new WWWForm();
		if (query != null)
		{
			foreach (KeyValuePair<string, string> pair in query)
			{
				form.AddField(pair.Key, pair.Value);
			}
		}

		WWW www = new WWW(url, form);
		while (!www.isDone)
		{
			yield return null;
		}

		nowConnecting = false;

		if (string.IsNullOrEmpty(www.error))
		{
			if (onSuccess != null)
			{
				onSuccess(www.text);
			}
		}
		else
		{
			Debug.LogError("APIConnector: " + url + " " + www.error);
			if (onError != null)
			{
				onError(www.error);
			}
		}
	}
}

using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 画面を撮影して保存する。描画が終わったフレームの終わりに撮り、保存できたら onCaptured を呼んで消える。
/// </summary>
public class CaptureScreenShot : MonoBehaviour
{
	private Action onCaptured;

	public static CaptureScreenShot Create(Action onCaptured)
	{
		CaptureScreenShot capture = new GameObject("CaptureScreenShot").AddComponent<CaptureScreenShot>();
		capture.onCaptured = onCaptured;
		capture.StartCoroutine(capture.Capture());
		return capture;
	}

	/// <summary>
	/// Each photo is kept under its time, e.g. "ScreenShot_20240131235959".
	/// </summary>
	private IEnumerator Capture()
	{
		yield return new WaitForEndOfFrame();
		string path = SavePNG.SaveScreenShot("ScreenShot_" + DateTime.Now.ToString("yyyyMMddHHmmss"));
		yield return StartCoroutine(SavePNG.FileSaveCheck(path));
		onCaptured();
		Destroy(gameObject);
	}
}

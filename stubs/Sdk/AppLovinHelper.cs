// Stand-in for the AppLovin video-ad helper (AppLovinHelper): no ad is shown. Over the next
// engine frames it reports a loaded ad, its start and a fully watched ad; with AD_STANDIN=fail it
// reports a failed load and nothing else. Each step prints.
using System;
using System.Collections;
using UnityEngine;

public static class AppLovinHelper
{
	/// <summary>
	/// Object that runs the reporting coroutines; kept across scenes, made again after an engine reset.
	/// </summary>
	private static Runner sRunner;

	public static void ShowAd(Action<bool> onLoad, Action<bool> onReward, Action onStart)
	{
		if (sRunner == null)
		{
			GameObject go = new GameObject("AppLovinHelper");
			UnityEngine.Object.DontDestroyOnLoad(go);
			sRunner = go.AddComponent<Runner>();
		}
		bool fail = Environment.GetEnvironmentVariable("AD_STANDIN") == "fail";
		Console.WriteLine("[Ad] ShowAd requested" + (fail ? " (AD_STANDIN=fail)" : string.Empty));
		sRunner.StartCoroutine(Play(fail, onLoad, onReward, onStart));
	}

	/// <summary>
	/// One report a frame: load, start, reward.
	/// </summary>
	private static IEnumerator Play(bool fail, Action<bool> onLoad, Action<bool> onReward, Action onStart)
	{
		yield return null;
		if (fail)
		{
			Console.WriteLine("[Ad] load failed");
			onLoad(false);
			yield break;
		}
		Console.WriteLine("[Ad] loaded");
		onLoad(true);
		yield return null;
		Console.WriteLine("[Ad] started");
		onStart();
		yield return null;
		Console.WriteLine("[Ad] watched, reward");
		onReward(true);
	}

	private class Runner : MonoBehaviour
	{
	}
}

/*
 * Forwards Unity error and exception log messages to Google Analytics as exception hits through a
 * GoogleAnalyticsV4 component on the same object. It subscribes in Awake, unsubscribes in
 * OnDestroy, and removes itself on the first error if that component is missing.
 */
using UnityEngine;
using System;

public class GAExcpeptionReporter : MonoBehaviour {

	private GoogleAnalyticsV4 mAnalytics = null;

	private void HandleLog(string iCondition, string iStackTrace, LogType iLogType) {
		if (iLogType != LogType.Exception && iLogType != LogType.Error)
		{
			return;
		}

		if (mAnalytics == null)
		{
			mAnalytics = GetComponent<GoogleAnalyticsV4>();
			if (mAnalytics == null)
			{
				Application.logMessageReceived -= HandleLog;
				Destroy(this);
				return;
			}
		}

		String lDescription = string.Empty;
		// A message containing SecurityException is reported as a fixed text with the user id,
		// replacing the message and stack trace.
		if (iCondition.Contains("SecurityException"))
		{
			lDescription = String.Format("MemoryError Detect uuid = {0}", GlobalData.Get().user_id);
		}
		else
		{
			lDescription = iCondition + Environment.NewLine + iStackTrace;
		}
		mAnalytics.LogException(new ExceptionHitBuilder().SetExceptionDescription(lDescription));
	}

	void Awake() {
		Application.logMessageReceived += HandleLog;
	}

	void OnDestroy() {
		Application.logMessageReceived -= HandleLog;
	}

}

// Stand-in for the Google Analytics plug-in's component (GoogleAnalyticsV4): each hit prints
// instead of being sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Console.WriteLine("[GA] event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}

	public void LogException(ExceptionHitBuilder builder)
	{
		Console.WriteLine("[GA] exception " + builder.GetExceptionDescription());
	}
}

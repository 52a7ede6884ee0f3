// Stand-in for the Adjust SDK's static entry point (com.adjust.sdk.Adjust): always enabled,
// and each tracked event prints its token instead of being sent.
using System;

namespace com.adjust.sdk
{
	public static class Adjust
	{
		public static bool isEnabled()
		{
			return true;
		}

		public static void trackEvent(AdjustEvent adjustEvent)
		{
			Console.WriteLine("[Adjust] trackEvent " + adjustEvent.eventToken);
		}
	}
}

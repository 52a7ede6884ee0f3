// Stand-in for the social-sharing plug-in (SocialConnector): a post prints what would be shared
// instead of opening the service.
using System;

public static class SocialConnector
{
	/// <summary>
	/// The order is fixed: callers index token arrays with the value (TWITTER 0, FACEBOOK 1, LINE 2).
	/// </summary>
	public enum ServiceType
	{
		TWITTER,
		FACEBOOK,
		LINE,
	}

	public static void PostMessage(ServiceType type, string message, string url, string imagePath)
	{
		Console.WriteLine("[Social] " + type + ": " + message + " " + url + " image=" + imagePath);
	}
}

// Stand-in for the Adjust SDK's event (com.adjust.sdk.AdjustEvent): holds the event token.
namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public readonly string eventToken;

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}
	}
}

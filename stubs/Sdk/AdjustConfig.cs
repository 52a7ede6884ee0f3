// Stand-in for the Adjust SDK's start-up settings (com.adjust.sdk.AdjustConfig). Only the type is
// named (IAdjust.start); the stand-in is never started, so it holds nothing.
namespace com.adjust.sdk
{
	public class AdjustConfig
	{
	}
}

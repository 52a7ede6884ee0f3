/*
 * Loads the Title scene, checks the table row counts it logs, the string table and the analytics
 * exception reporter, then drives the host's text commands to read a field, call a method, switch
 * to Room and quit.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheTitleSceneStartsTheGameAndTheHostAnswersItsCommands()
	{
		Load("Title");

		Assert.Contains("[Log] [Title] Unit: 17 rows", Output);
		Assert.Contains("[Log] [Title] RoomGiftOden: 5 rows", Output);
		Assert.NotNull(GameStrings.GetInstance());
		GoogleAnalyticsV4 analytics = GlobalData.Get().gaObj;
		Assert.NotNull(analytics.GetComponent<GAExcpeptionReporter>());

		Assert.Equal("0", Host.Run("get GlobalData.money"));
		Assert.Contains("name = Eldest", Host.Run("call UnitBaseData.Get 0 0"));
		Assert.Equal("scene Room", Host.Run("scene Room"));
		Host.Run("frames 2");
		Assert.NotNull(GameObject.Find("Canvas/RoomSceneManager"));
		Assert.True((bool)GameStrings.GetInstance(), "the strings live across scenes");
		Assert.Null(Host.Run("quit"));
	}
}

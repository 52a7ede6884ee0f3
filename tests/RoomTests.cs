/*
 * Drives the Room scene against the test server. It covers the saved deck walking in the room, the
 * one-time tutorial, giving rare oden by drag, the mother's daily pocket money, leaving, the
 * camera, and the rare oden videos. Begin starts the server and loads Title. EnterRoom writes the
 * tutorial flag and loads Room with three frames. Gift pauses every unit during the drag so its
 * target stays put, then reads the story dialog line by line. Restart drops GlobalData so later
 * reads come from PlayerPrefs, which shows what was saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The room: the host's Room scene, driven the way its buttons and the oden drag do.</summary>
public class RoomTests : GameTest
{
	/// <summary>
	/// Anchored position where the rare oden rests and every drag starts.
	/// </summary>
	private static readonly Vector2 ODEN_HOME = new Vector2(1018f, 90f);

	private static RoomSceneManager Manager { get { return RoomSceneManager.instance; } }
	private static ModalRoomStory Story { get { return Find<ModalRoomStory>("ModalCanvas/ModalRoomStory(Clone)"); } }
	private static ModalMessage Message { get { return Find<ModalMessage>("ModalCanvas/ModalMessage(Clone)"); } }
	private static GameObject MovieButton { get { return Manager.mMovieButtonObj; } }
	private int Count(string text) { return Output.Split(text).Length - 1; }
	private static Vector2 Pos(Component c) { return ((RectTransform)c.transform).anchoredPosition; }

	private void Begin()
	{
		StartServer();
		Load("Title");
	}

	private static void EnterRoom(int tutorialFlag = 1)
	{
		// A flag of 0 makes the room open its tutorial, as the tests that pass 0 find it open; the
		// default 1 leaves it closed.
		GlobalData.Get().room_tutorial_flag = tutorialFlag;
		Load("Room");
		Frames(3);
	}

	private static PointerEventData At(Vector2 pos) { return new PointerEventData { position = pos }; }

	/// <summary>Drags the rare oden onto unit i (held still meanwhile) and reads its lines to the end.</summary>
	private static string[] Gift(int i)
	{
		SeriesUnit unit = Manager.seriesView.SeriesUnits[i];
		Manager.seriesView.SetPauseUnitAll(true);
		// Dropped 50 above the unit's anchored position.
		Engine.Drag(Manager.mGiftRareOden.gameObject, ODEN_HOME, Pos(unit) + new Vector2(0f, 50f));
		Manager.seriesView.SetPauseUnitAll(false);
		FramesUntil(() => Story != null);
		ModalRoomStory story = Story;
		var lines = new System.Collections.Generic.List<string>();
		// Each line is recorded before TouchNext, until the close animation begins.
		while (!story.closeAnimationNow) {
			lines.Add(story.speakerName.text + ": " + story.word.text);
			story.TouchNext();
		}
		FramesUntil(() => Story == null);
		return lines.ToArray();
	}

	[Fact]
	public void EnteringShowsTheSavedDeckWalkingInTheRoomAndTheTutorialOnce()
	{
		GlobalData gd = GlobalData.Get();
		SortieDeck deck = gd.GetRoomDeckData();
		// Slot 1 is emptied and slot 3 becomes the ex ally 130, so three units appear, with the
		// background taken from PlayerPrefs.
		deck.sortie_unit_id[1] = -1;
		deck.sortie_unit_id[3] = 130;
		deck.sortie_unit_kind[3] = UnitBaseData.KIND_UNIT_ALLY_EX;
		gd.pocket_money_lv = 2;
		gd.pocket_money_exp = 25;
		gd.GameDataSave();
		PlayerPrefs.SetString(RoomBackImageData.PREFS_KEY, "03");
		Restart();
		Begin();
		EnterRoom(0);

		var units = Manager.seriesView.SeriesUnits;
		Assert.Equal(new[] { "chara_1001_301", "chara_1003_301", "chara_2131_301" }, units.Select(u => u.GetComponent<Image>().sprite.name));
		Assert.Equal(new[] { 140f, 460f, 620f }, units.Select(u => Pos(u).x));
		Assert.Equal("room_bg_03", Manager.seriesView.mBgImage.sprite.name);
		Assert.Equal("2", Manager.mPocketMoney.mLvText.text);
		Assert.Equal("35", Manager.mPocketMoney.mNeedLvUpText.text);
		Assert.True(Manager.mUIMother.activeSelf);
		Assert.True(MovieButton.activeSelf);

		// They walk within the walls; the floating one under its lower ceiling.
		for (int n = 0; n < 40; n++) {
			Frames(30);
			foreach (SeriesUnit u in units) {
				Vector2 p = Pos(u);
				Assert.InRange(p.y, 50f, u == units[2] ? 160f : 250f);
				Assert.InRange(p.x, 54f + 191f * p.y / 300f, 1090f - 290f * p.y / 260f);
			}
		}
		Assert.NotEqual(140f, Pos(units[0]).x);

		// The tutorial holds the buttons until it is closed, and is closed for good.
		Assert.False(Manager.ButtonEnable);
		Find<ModalCommonTutorial>("ModalCanvas/ModalCommonTutorial(Clone)").TouchNext();
		Assert.True(Manager.ButtonEnable);

		// A maintenance start 20.5 minutes ahead raises a notice on the next frame.
		PlayerPrefs.SetString("MAINTENANCE_START_TIME", DateTime.Now.AddMinutes(20.5).ToString("yyyy-MM-dd HH:mm"));
		Frames(1);
		Assert.Equal("Maintenance Notice", Message.title.text);

		// After a restart without the background key, the tutorial stays closed and the default
		// background shows.
		Restart();
		PlayerPrefs.DeleteKey(RoomBackImageData.PREFS_KEY);
		Load("Room");
		Frames(3);
		Assert.Null(GameObject.Find("ModalCanvas/ModalCommonTutorial(Clone)"));
		Assert.True(Manager.ButtonEnable);
		Assert.Equal("room_bg_01", Manager.seriesView.mBgImage.sprite.name);
	}

	[Fact]
	public void GivingRareOdenSpeaksLevelsUpAndTellsTheStory()
	{
		Begin();
		GlobalData gd = GlobalData.Get();
		gd.addOden(3);
		EnterRoom();
		GiftRareOden oden = Manager.mGiftRareOden;
		SeriesUnit first = Manager.seriesView.SeriesUnits[0];
		Vector2 start = Pos(first);

		// Too little: the need shows, nobody comes, nothing is given.
		oden.OnBeginDrag(At(ODEN_HOME));
		Assert.True(oden.mNeedText.gameObject.activeSelf);
		Assert.Equal("5", oden.mNeedText.text);
		Frames(20);
		Assert.Equal(start, Pos(first));
		oden.OnEndDrag(At(Pos(first) + new Vector2(0f, 50f)));
		Frames(70);
		Assert.Null(Story);
		Assert.Equal(3, gd.getOden());
		Assert.False(oden.mNeedText.gameObject.activeSelf);

		// Enough: they come towards it.
		gd.addOden(97);
		Vector2 target = new Vector2(600f, 200f);
		float far = (target - Pos(first)).magnitude;
		oden.OnBeginDrag(At(target));
		Frames(20);
		Assert.True((target - Pos(first)).magnitude < far - 5f);
		oden.OnEndDrag(At(new Vector2(1100f, 600f)));
		Assert.Equal(100, gd.getOden());

		// One gift costs 5 oden and gives 5 experience. It also counts mission 103001. No server
		// call is made yet and no words are saved yet.
		string[] word = Gift(0);
		Assert.Single(word);
		Assert.Matches("^Eldest: (This oden is the best!|Got any more of these\\?)$", word[0]);
		Assert.Equal(95, gd.getOden());
		Assert.Equal(5, gd.pocket_money_exp);
		Assert.Equal(1, PlayerPrefs.GetInt("MissionCount_103001", 0));
		Assert.Equal(0, Count("/user_room_gift_oden"));
		Assert.Equal("", PlayerPrefs.GetString("room_played_words", ""));

		Gift(1);
		Gift(2);
		// The fourth gift raises the level and shows the three-line story. The pending group ids
		// 1, 2, 3, 2 go to the server, one per gift in order.
		Assert.Equal(new[] { "Eldest: Mom raised our pocket money! Thanks for the oden!", "Second: Now I can finally buy new sunglasses.",
			"Third: Let's save it this time, everyone." }, Gift(1));
		FramesUntil(() => Output.Contains("\"total_gift\":20"));
		Assert.Contains("/user_room_gift_oden {group_ids=[1,2,3,2]}", Output);
		Assert.Equal(2, gd.pocket_money_lv);
		Assert.Equal(20, gd.pocket_money_exp);
		Assert.Equal("40", Manager.mPocketMoney.mNeedLvUpText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("MissionCount_103002", 0));

		// Level 3 has no story: the unit's level-3 word, kept and saved with those since the story.
		Gift(1);
		Assert.Equal(new[] { "Third: That's a lot of oden..." }, Gift(2));
		Assert.Equal(3, gd.pocket_money_lv);
		Assert.Matches("^\\{\"2\":\\[[56]\\],\"3\":\\[11\\]\\}$", PlayerPrefs.GetString("room_played_words", ""));
		Assert.Equal(40, gd.getOden());
	}

	[Fact]
	public void TheMotherGivesTodaysPocketMoneyOnce()
	{
		Begin();
		EnterRoom(0);
		// While the tutorial is open the mother sends nothing.
		Manager.TouchMother();
		Frames(5);
		Assert.Equal(0, Count("/user_room_pocket_money"));

		Find<ModalCommonTutorial>("ModalCanvas/ModalCommonTutorial(Clone)").TouchNext();
		Assert.Equal(0, GlobalData.Get().money);
		// Once the tutorial is closed, the server's 100 coins arrive with the item dialog and the
		// mother's emotion. The mother then fades out within 50 frames.
		Manager.TouchMother();
		FramesUntil(() => Find<ModalItemGet>("ModalCanvas/ModalItemGet(Clone)") != null);
		Assert.Equal(100, GlobalData.Get().money);
		ModalItemGet modal = Find<ModalItemGet>("ModalCanvas/ModalItemGet(Clone)");
		Assert.Equal("Today's Pocket Money", modal.title.text);
		Assert.Equal("Mom gave you 100 Coins!", modal.message.text);
		Assert.Equal("item_1", modal.icon.sprite.name);
		Assert.Equal("x100", modal.amount.text);
		Assert.True(Manager.mUIMotherEmotion.activeSelf);
		Frames(20);
		Assert.True(Manager.mUIMother.GetComponent<CanvasRenderer>().GetAlpha() < 1f);
		Frames(30);
		Assert.False(Manager.mUIMother.activeSelf);

		// A second touch sends no request after the mother has left.
		Manager.TouchMother();
		Frames(5);
		Assert.Equal(1, Count("/user_room_pocket_money"));
		Assert.Equal(100, GlobalData.Get().money);

		// After a restart the mother is back, but the server has nothing more today.
		Restart();
		Load("Room");
		Frames(3);
		// After a restart the mother is back and the server is asked again, but no coins or dialog
		// follow.
		Manager.TouchMother();
		FramesUntil(() => Count("/user_room_pocket_money") == 2);
		Frames(40);
		Assert.Null(GameObject.Find("ModalCanvas/ModalItemGet(Clone)"));
		Assert.True(Manager.mUIMother.activeSelf);
		Assert.Equal(100, GlobalData.Get().money);
	}

	[Fact]
	public void LeavingSendsPendingGiftsSavesWordsAndLoadsTheNextScene()
	{
		Begin();
		EnterRoom(0);
		// With the tutorial open, Back and Team do nothing, and Back is also ignored during a
		// drag.
		Manager.TouchBack();
		Manager.TouchRoomTeam();
		Assert.Equal("Room", SceneManager.GetActiveScene().name);

		Find<ModalCommonTutorial>("ModalCanvas/ModalCommonTutorial(Clone)").TouchNext();
		GlobalData.Get().addOden(100);
		Manager.mGiftRareOden.OnBeginDrag(At(ODEN_HOME));
		Manager.TouchBack();
		Assert.Equal("Room", SceneManager.GetActiveScene().name);
		Manager.mGiftRareOden.OnEndDrag(At(ODEN_HOME));

		Gift(0);
		RoomSceneManager room = Manager;
		// Leaving sends the pending gift, plays the cancel sound, saves the played words and loads
		// the map; the old manager then ignores Team.
		room.TouchBack();
		Assert.Contains("/user_room_gift_oden {group_ids=[1]}", Output);
		Assert.Contains("[Audio] SoundManager: BUTTON_CANCEL", Output);
		Assert.Equal("Map", SceneManager.GetActiveScene().name);
		Assert.StartsWith("{\"1\":[", PlayerPrefs.GetString("room_played_words", ""));
		room.TouchRoomTeam();
		Assert.Equal("Map", SceneManager.GetActiveScene().name);

		EnterRoom();
		Manager.TouchRoomTeam();
		// Everything printed before the first RoomTeam load must end with the OK sound, so the
		// sound plays before the scene changes.
		Assert.EndsWith("[Audio] SoundManager: BUTTON_OK", Output.Split("[Log] LoadLevel: RoomTeam")[0].TrimEnd());
		Assert.Equal("RoomTeam", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheCameraPausesHidesTheUiSavesAShotAndFlashes()
	{
		Begin();
		EnterRoom();
		SeriesUnit unit = Manager.seriesView.SeriesUnits[0];
		// mbPause is private, so it is read by reflection.
		FieldInfo paused = typeof(SeriesUnit).GetField("mbPause", BindingFlags.NonPublic | BindingFlags.Instance);

		// Right after an action button touch, the camera is ignored for that frame.
		unit.TouchActionButton();
		Manager.TouchCamera();
		Assert.True(Manager.mUIParent.activeSelf);
		Assert.False((bool)paused.GetValue(unit));
		Frames(1);

		// A camera touch hides the UI and pauses the units until a screenshot is saved in DataDir.
		// The flash then fades out over about a second.
		Manager.TouchCamera();
		Assert.False(Manager.mUIParent.activeSelf);
		Assert.True((bool)paused.GetValue(unit));
		FramesUntil(() => Manager.mUIParent.activeSelf);
		Assert.False((bool)paused.GetValue(unit));
		Assert.Single(Directory.GetFiles(DataDir, "ScreenShot_*.png"));
		Assert.Contains("[Audio] SoundManager: CAMERA", Output);
		Assert.True(Manager.mCameraFade.gameObject.activeSelf);
		Frames(30);
		Assert.InRange(Manager.mCameraFade.GetAlpha(), 0.1f, 0.9f);
		Frames(40);
		Assert.False(Manager.mCameraFade.gameObject.activeSelf);
	}

	[Fact]
	public void VideosGiveRareOdenUpToTheDailyLimit()
	{
		Begin();
		GlobalData gd = GlobalData.Get();
		int answered = 0;
		// Three views are counted first, 5 rare oden each, leaving two for today.
		for (int i = 0; i < 3; i++) RoomMovieReward.GetRoomMovieReward(json => answered++);
		FramesUntil(() => answered == 3);
		Assert.Equal(15, gd.getOden());

		EnterRoom();
		Assert.True(MovieButton.activeSelf);
		Manager.ToucheButtonMovie();
		var modal = Find<ModalSelectYesNo>("ModalCanvas/ModalSelectYesNo(Clone)");
		Assert.Equal("Free Rare Oden", modal.title.text);
		Assert.Equal("Watch a short video to get free rare oden?", modal.message.text);
		// While the dialog is open the action button counts as touched and Back is ignored.
		Assert.True(Manager.seriesView.touchedActionButton());
		Manager.TouchBack();
		Assert.Equal("Room", SceneManager.GetActiveScene().name);
		modal.TouchYes();
		Assert.False(MovieButton.activeSelf);
		Assert.True(Manager.seriesView.touchedActionButton());
		FramesUntil(() => Message != null);
		Assert.Equal("You got 5 Rare Oden!", Message.title.text);
		Assert.Equal("You can watch up to 5 videos a day.\n1 left today.", Message.message.text);
		Assert.Equal(20, gd.getOden());
		Assert.Equal(4, gd.room_movie_data.user_count);
		Assert.True(Manager.ButtonEnable);

		// A video that fails to load gives back the room's input and music, and no oden.
		Environment.SetEnvironmentVariable("AD_STANDIN", "fail");
		EnterRoom();
		Manager.ToucheButtonMovie();
		Find<ModalSelectYesNo>("ModalCanvas/ModalSelectYesNo(Clone)").TouchYes();
		FramesUntil(() => Message != null);
		Assert.Equal("Error", Message.title.text);
		Assert.True(Manager.ButtonEnable);
		Assert.True(SingletonMonoBehaviour<SoundManager>.Instance.GetComponents<AudioSource>().Single(a => a.loop).isPlaying);
		Assert.Equal(20, gd.getOden());
		Environment.SetEnvironmentVariable("AD_STANDIN", null);

		// No: the button goes for this visit, and no video plays.
		EnterRoom();
		Manager.ToucheButtonMovie();
		Find<ModalSelectYesNo>("ModalCanvas/ModalSelectYesNo(Clone)").TouchNo();
		Assert.False(MovieButton.activeSelf);
		Assert.True(Manager.ButtonEnable);
		// Two ads so far, the success and the failure; saying no plays none.
		Assert.Equal(2, Count("[Ad] ShowAd"));

		// Made again in the same visit, the button starts afresh: its video is rewarded.
		RoomMovieButtonManager.Create(MovieButton);
		Frames(60);
		Assert.True(MovieButton.activeSelf);
		Manager.ToucheButtonMovie();
		Find<ModalSelectYesNo>("ModalCanvas/ModalSelectYesNo(Clone)").TouchYes();
		FramesUntil(() => Message != null);
		Assert.Equal("You have watched all 5 videos for today.\nCome back tomorrow!", Message.message.text);

		// The server's count holds after a restart: no button.
		Restart();
		EnterRoom();
		// After a restart the server's count removes the manager, and the button stays hidden.
		FramesUntil(() => GameObject.Find("RoomMovieButtonManager") == null);
		Assert.False(MovieButton.activeSelf);

		// With a full stock of oden there is no button at all.
		gd = GlobalData.Get();
		// With full oden the button stays hidden and no video data is requested.
		gd.addOden(gd.ODEN_MAX);
		int asked = Count("/room_movie_reward_data");
		EnterRoom();
		Frames(10);
		Assert.False(MovieButton.activeSelf);
		Assert.Equal(asked, Count("/room_movie_reward_data"));
	}
}

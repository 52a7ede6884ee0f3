/*
 * Plays the Map scene against the test server and checks the diamond movie button. It covers the
 * enemy walker revealing it, its sprite loop, the ally picking it up, the yes/no dialog, the ad,
 * and the daily limit of five videos. LoadMap starts the server and counts earlier views through
 * MovieReward.GetMovieReward before the map loads, so the server holds the daily count. Until runs
 * plain frames and asserts. FramesUntil also sleeps between frames for server replies.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The map's diamond button: MapMovieButtonManager.Create as the Map scene calls it.</summary>
public class MapMovieButtonTests : GameTest
{
	/// <summary>
	/// GameObject.Find returns only active objects, so this is null while the button is hidden.
	/// </summary>
	private GameObject Button { get { return GameObject.Find("Canvas/MovieButton"); } }

	private static UnitBaseSimple Walker { get { return Find<UnitBaseSimple>("Canvas/UnitParent/UnitBaseSimple(Clone)"); } }

	private static float X(Component c) { return ((RectTransform)c.transform).anchoredPosition.x; }

	private int Count(string text) { return Output.Split(text).Length - 1; }

	/// <summary>Loads the map after the given views were counted through the game's own reward request.</summary>
	private void LoadMap(int views = 0)
	{
		StartServer();
		Load("Title");
		int answered = 0;
		// Each reply bumps the counter, and the map loads only once every view has been answered.
		for (int i = 0; i < views; i++) MovieReward.GetMovieReward(json => answered++);
		FramesUntil(() => answered == views);
		Load("Map");
	}

	/// <summary>Frames until the condition holds, without waiting for the server.</summary>
	private static void Until(Func<bool> condition, int max = 1800)
	{
		for (int i = 0; i < max && !condition(); i++) Frames(1);
		Assert.True(condition());
	}

	private void Reveal()
	{
		Until(() => GameObject.Find("Canvas/MovieButton") != null, 1200);
	}

	/// <summary>Taps the button and answers the dialog.</summary>
	private void Answer(bool yes)
	{
		// Calls the manager's OpenSelectModal directly, as a tap on the button would.
		Find<MapMovieButtonManager>("MapMovieButtonManager").OpenSelectModal();
		var modal = Find<ModalSelectYesNo>("ModalCanvas/ModalSelectYesNo(Clone)");
		Assert.Equal("Free Diamonds", modal.title.text);
		Assert.Equal("Watch a short video to get free diamonds?", modal.message.text);
		if (yes) modal.TouchYes(); else modal.TouchNo();
	}

	private static ModalMessage Message { get { return Find<ModalMessage>("ModalCanvas/ModalMessage(Clone)"); } }

	[Fact]
	public void TheMapsButtonIsRevealedAndAWatchedVideoGivesDiamonds()
	{
		LoadMap();
		Reveal();
		Answer(true);
		FramesUntil(() => Message != null);
		Assert.Equal("You got 1 Diamonds!", Message.title.text);
		Assert.Equal("You can watch up to 5 videos a day.\n4 left today.", Message.message.text);
		Assert.Equal(1, GlobalData.Get().store_coin);
	}

	[Fact]
	public void TheDailyLimitEndsTheWalksAndTheLastViewSaysSo()
	{
		// Four views are already counted, so this video is the fifth.
		LoadMap(4);
		Reveal();
		Answer(true);
		FramesUntil(() => Message != null);
		Assert.Equal("You have watched all 5 videos for today.\nCome back tomorrow!", Message.message.text);
		Assert.Equal(5, GlobalData.Get().movie_reward_user_count);

		// Reloaded after the limit, the map drops its button manager, and for 15 s neither a
		// walker nor the button appears.
		Load("Map");
		FramesUntil(() => GameObject.Find("MapMovieButtonManager") == null);
		Frames(900);
		Assert.Null(Walker);
		Assert.Null(Button);
	}

	[Fact]
	public void WalkersRevealTheButtonAndTheAllyPicksItUp()
	{
		LoadMap();
		int frames = 0;
		// The enemy appears about one second after the load, near x 1245, and walks left about 110
		// per second.
		Until(() => { frames++; return Walker != null; });
		Assert.InRange(frames, 59, 63);
		UnitBaseSimple enemy = Walker;
		Assert.Equal(2, enemy.unitData.kind);
		Assert.Contains(enemy.unitData.id, new[] { 0, 1, 6, 7, 9 });
		float x = X(enemy);
		Assert.InRange(x, 1240f, 1250f);
		Frames(60);
		Assert.InRange(x - X(enemy), 108f, 112f);

		Reveal();
		Assert.InRange(X(enemy), 536f, 540f);
		// Console lines end with Environment.NewLine; putting it in the pattern keeps longer names
		// such as MovieButton3 from counting.
		Assert.Equal(1, Count("[Anim] MovieButton: MovieButton" + Environment.NewLine));
		// The diamond: frames 01-07 for 0.1 s each, 08 held 1.2 s, then again from 01.
		var image = Find<Image>("Canvas/MovieButton/Image");
		// One sprite name per frame for 130 frames; runs keeps only changes, and Substring(14)
		// drops the "diamond_anime_" prefix. Frame 08 holds about 72 frames, 1.2 s.
		var seen = Enumerable.Range(0, 130).Select(i => { Frames(1); return image.sprite.name; }).ToList();
		var runs = seen.Select((s, i) => (s, i)).Where(p => p.i == 0 || seen[p.i - 1] != p.s).Select(p => p.s).ToList();
		Assert.Equal(new[] { "01", "02", "03", "04", "05", "06", "07", "08", "01" }, runs.Take(9).Select(s => s.Substring(14)));
		Assert.InRange(seen.Count(s => s == "diamond_anime_08"), 71, 73);

		Until(() => Walker == null);
		frames = 0;
		// After the enemy leaves, the ally appears about 5 s (298 to 302 frames) later, just off
		// the left edge.
		Until(() => { frames++; return Walker != null; });
		Assert.InRange(frames, 298, 302);
		UnitBaseSimple ally = Walker;
		Assert.Equal(0, ally.unitData.kind);
		Assert.InRange(ally.unitData.id, 0, 5);
		Assert.InRange(X(ally), -100f, -90f);

		// The ally stops near x 541 with emotion 17. The pickup animation starts about 1.5 s
		// later, while the ally stays put and the diamond shows frame 09.
		Until(() => ally.emotion.gameObject.activeSelf);
		Assert.Equal("emotion_17", ally.emotion.GetComponent<Image>().sprite.name);
		x = X(ally);
		Assert.InRange(x, 540f, 542f);
		frames = 0;
		Until(() => { frames++; return Output.Contains("MovieButton: MovieButton3"); });
		Assert.InRange(frames, 89, 94);
		Assert.Equal(x, X(ally));
		Assert.Equal("diamond_anime_09", image.sprite.name);

		// 0.75 s later the button flies to the ally's head and shrinks over 1 s, then hides.
		GameObject button = Button;
		// Halfway through the flight the scale is near 0.5. At the end the button sits on the
		// ally's head at 450 plus half the sprite's height (a height of 200 gives 550), with scale
		// zero, and then hides.
		Until(() => button.GetComponent<MyTween>() != null);
		Frames(30);
		Assert.InRange(button.transform.localScale.x, 0.45f, 0.55f);
		Until(() => !button.activeSelf);
		float head = 450f + ((RectTransform)ally.animeSprite.transform).sizeDelta.y * 0.5f;
		Assert.Equal(new Vector2(x, head), ((RectTransform)button.transform).anchoredPosition);
		Assert.Equal(Vector3.zero, button.transform.localScale);
		Frames(2);
		Assert.False(button.GetComponent<Button>().interactable);
		Assert.Equal("emotion_18", ally.emotion.GetComponent<Image>().sprite.name);
		Assert.True(ally.emotion.gameObject.activeSelf);
		Until(() => Walker == null);
	}

	[Fact]
	public void NoHidesTheButtonAndATapKeepsItFromTheAlly()
	{
		LoadMap();
		Reveal();
		GameObject button = Button;
		// Saying no hides the button at once; the enemy walks off past x -100 and no ally comes.
		Answer(false);
		Frames(1);
		Assert.False(button.activeSelf);
		UnitBaseSimple enemy = Walker;
		Until(() => Walker == null);
		Assert.True(X(enemy) <= -100f);
		Frames(600);
		Assert.Null(Walker);

		// A tap before the ally arrives: the ally stops, shows BAD and leaves the button.
		Load("Map");
		Reveal();
		Until(() => Walker == null);
		Until(() => Walker != null);
		Find<MapMovieButtonManager>("MapMovieButtonManager").OpenSelectModal();
		UnitBaseSimple ally = Walker;
		Until(() => ally.emotion.gameObject.activeSelf);
		Until(() => ally.emotion.GetComponent<Image>().sprite.name != "emotion_17", 300);
		Assert.Equal("emotion_19", ally.emotion.GetComponent<Image>().sprite.name);
		Assert.DoesNotContain("MovieButton3", Output);
		Assert.Null(Button.GetComponent<MyTween>());
		Assert.True(Button.activeSelf);
		Assert.False(Button.GetComponent<Button>().interactable);
		Until(() => Walker == null);
		Assert.Equal(0, Count("/movie_reward {"));

		// No while the ally stands at the button: it shows BAD and walks off.
		Load("Map");
		Reveal();
		Until(() => Walker == null);
		Until(() => Walker != null && Walker.emotion.gameObject.activeSelf);
		ally = Walker;
		Answer(false);
		Until(() => ally.emotion.GetComponent<Image>().sprite.name == "emotion_19", 300);
		Until(() => Walker == null);
		Assert.DoesNotContain("Exception", Output);
	}

	[Fact]
	public void YesPlaysOneAdAndRewardsOnceOrShowsTheAdError()
	{
		LoadMap();
		SoundManager sound = SingletonMonoBehaviour<SoundManager>.Instance;
		sound.playBgm(1);
		Reveal();
		GameObject button = Button;
		UnitBaseSimple enemy = Walker;
		Answer(true);
		// While the ad plays the looping music stops. The enemy is destroyed and the button hidden
		// the next frame. When the reward message appears, bgm_02 is playing.
		var bgm = sound.GetComponents<AudioSource>().Single(a => a.loop);
		Assert.False(bgm.isPlaying);
		Frames(1);
		Assert.True(enemy == null);
		Assert.False(button.activeSelf);
		FramesUntil(() => Message != null);
		Assert.True(bgm.isPlaying);
		Assert.Equal("bgm_02", bgm.clip.name);
		Message.TouchOk();
		// A second yes plays no second ad and sends no second reward.
		Answer(true);
		Frames(120);
		Assert.Equal(1, Count("[Ad] ShowAd requested"));
		Assert.Equal(1, Count("/movie_reward {"));
		// Dropping GlobalData rereads it from PlayerPrefs, so the diamond must have been saved.
		Restart();
		Assert.Equal(1, GlobalData.Get().store_coin);

		// With the ad set to fail, the error message shows, and no reward request or diamond
		// follows.
		Environment.SetEnvironmentVariable("AD_STANDIN", "fail");
		Load("Map");
		Reveal();
		Answer(true);
		FramesUntil(() => Message != null);
		Assert.Equal("Error", Message.title.text);
		Assert.Equal("The video could not be played to the end.\nNo reward was given.", Message.message.text);
		Frames(60);
		Assert.Equal(1, Count("/movie_reward {"));
		Assert.Equal(1, GlobalData.Get().store_coin);
	}
}

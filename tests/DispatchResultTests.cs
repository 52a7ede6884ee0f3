/*
 * Drives the DispatchResult scene frame by frame and checks its timeline for a departure and for
 * each return outcome: success, great success, failure and worst. Every test starts with Begin.
 * Begin loads Title and may reseed the engine. It then writes the end flag, the dispatch id and
 * the result into GlobalData and DispatchResultData, and loads the scene. mTime follows the scene
 * clock at 60 frames a second so Until can jump to an absolute second; only Run advances it.
 * Checks read printed output, sprite names and the anchored positions of the units that Units
 * collects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Result = DispatchResultData.Result;

/// <summary>The dispatch result scene: the host's DispatchResult scene as the map leaves it.</summary>
public class DispatchResultTests : GameTest
{
	/// <summary>
	/// Seconds run since the scene began, at 1/60 s per frame; Begin does not clear it, so a test
	/// that restarts the scene and then uses Until must zero it first.
	/// </summary>
	private float mTime;

	/// <summary>Starts the scene for a departure (end false) or a return with its outcome. A seed makes the
	/// variant pick the engine's first random draw (failure seed 6: the sun, seed 10: the cannon).</summary>
	private DispatchResultSceneManager Begin(bool end, Result result = Result.Success, int seed = 0, int id = 2, bool frame = true)
	{
		Load("Title");
		// A seed of 0 means no reseed; the variable is set only around Engine.Reset so later
		// resets are unseeded, and scenes are registered again after the reset in the same order
		// the GameTest constructor uses.
		if (seed != 0) {
			Environment.SetEnvironmentVariable("GAME_SEED", seed.ToString());
			Engine.Reset();
			Environment.SetEnvironmentVariable("GAME_SEED", null);
			Scenes.Register();
		}
		// Written before LoadScene so the scene starts with this test's end flag, dispatch id and
		// result.
		GlobalData.Get().dispatchResultEndFlag = end;
		GlobalData.Get().dispatchResultId = id;
		DispatchResultData.Set(new DispatchResultData.Data(result));
		SceneManager.LoadScene("DispatchResult");
		// With frame false the scene is loaded but has not run a frame yet, so a test can change
		// objects before anything starts.
		if (frame) Run(1);
		return Find<DispatchResultSceneManager>("Canvas/DispatchResultSceneManager");
	}

	/// <summary>
	/// Every frame run through here also moves mTime, which keeps Until's arithmetic right; e.g. at
	/// mTime 1.0, Until(1.5f) runs RoundToInt(0.5 * 60) = 30 frames.
	/// </summary>
	private void Run(int frames) { Frames(frames); mTime += frames / 60f; }

	/// <summary>Runs frames until the scene's clock reaches the given second.</summary>
	private void Until(float second) { Run(Mathf.RoundToInt((second - mTime) * 60f)); }

	private static List<UnitDispatch> Units()
	{
		var units = new List<UnitDispatch>();
		for (int i = 0; i < 3; i++) {
			// Enumerating a Transform yields inactive children as well, so units that are not
			// shown yet are still collected.
			foreach (Transform t in GameObject.Find("Canvas/UnitParent" + i).transform) units.Add(t.GetComponent<UnitDispatch>());
		}
		// Sorting by kind * 1000 + id puts allies (kind 0) before guests: ally 5 keys to 5, guest
		// kind 1 id 130 to 1130.
		return units.OrderBy(u => u.unitData.kind * 1000 + u.unitData.id).ToList();
	}

	private static float X(Component c) { return ((RectTransform)c.transform).anchoredPosition.x; }
	private static float Y(string path) { return ((RectTransform)GameObject.Find(path).transform).anchoredPosition.y; }
	private static string Sprite(string path) { return Find<Image>(path).sprite.name; }
	private static int Shown(List<UnitDispatch> units) { return units.Count(u => u.gameObject.activeSelf); }
	private static string Scene { get { return SceneManager.GetActiveScene().name; } }
	/// <summary>
	/// Splitting on the text yields one more piece than there are matches; e.g. "a_x_" split on "_"
	/// gives three pieces for two matches.
	/// </summary>
	private int Count(string text) { return Output.Split(text).Length - 1; }

	[Fact]
	public void ADepartureSendsSixAlliesOutOneASecondThenLoadsTheMap()
	{
		Begin(false);
		Assert.Equal("battle_bg_01_04", Sprite("Canvas/BackImage"));
		Assert.True(GlobalData.Get().dispatchResultFlag);
		Assert.Same(GameObject.Find("Canvas/EffectPanel").transform, GlobalData.Get().effectPanel);
		List<UnitDispatch> units = Units();
		// Six allies with ids 0 to 5 are created, but only the first is active when the scene
		// starts.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, units.Select(u => u.unitData.id));
		Assert.Equal(1, Shown(units));
		Assert.Matches("voice_(1|2|6)\n", Output);
		Assert.Equal("chara_1001_201", units[0].animeSprite.sprite.name);
		// Six frames in, the home sprite is already pulsing past scale 1.05.
		Run(6);
		Assert.True(GameObject.Find("Canvas/Home/AnimeSprite").transform.localScale.x > 1.05f);
		float x = X(units[0]);
		// After one second the first unit stands 100 to the right and stays there even when Update
		// is called again; its sprite has changed and the second unit has appeared, one unit per
		// second.
		Run(60);
		Assert.Equal(x + 100f, X(units[0]), 0);
		units[0].Update();
		Assert.Equal(x + 100f, X(units[0]), 0);
		Assert.Equal("chara_1001_202", units[0].animeSprite.sprite.name);
		Assert.Equal(2, Shown(units));
		Assert.Matches("voice_(58|61|62)\n", Output);
		var emoted = new HashSet<UnitDispatch>();
		// Frame by frame up to 12.9 s, every unit that shows any of the three emotion sprites at
		// any moment is recorded; all six must have done so.
		while (mTime < 12.9f) {
			Run(1);
			emoted.UnionWith(units.Where(u => u.emotion.gameObject.activeInHierarchy
				&& new[] { "emotion_17", "emotion_18", "emotion_19" }.Contains(u.emotion.GetComponent<Image>().sprite.name)));
		}
		Assert.Equal(6, emoted.Count);
		Assert.True(units.All(u => X(u) > 400f));
		Assert.Matches("voice_(289|290|293)\n", Output);
		Assert.Equal("DispatchResult", Scene);
		// A quarter second later (15 frames) the Map scene has replaced this one.
		Run(15);
		Assert.Equal("Map", Scene);
	}

	[Fact]
	public void ASuccessWalksTheUnitsHomeThenWinsWithAPulse()
	{
		Begin(true, Result.Success);
		Assert.Equal("battle_bg_01_05", Sprite("Canvas/BackImage"));
		List<UnitDispatch> units = Units();
		// On a return only one unit is active at the start, and one second later it has walked to
		// x 1050.
		UnitDispatch first = units.Single(u => u.gameObject.activeSelf);
		Run(60);
		Assert.Equal(1050f, X(first), 0);
		// The win sound must fall between 14.9 s and 15.1 s, together with the success music and
		// word.
		Until(14.9f);
		Assert.DoesNotContain("BATTLE_WIN", Output);
		Until(15.1f);
		Assert.Contains("BATTLE_WIN", Output);
		Assert.Contains("bgm_02", Output);
		Assert.Equal("success_text_01", Sprite("Canvas/EndEffect/word1"));
		// GameObject.Find returns only active objects, so the lose backdrop is absent or hidden on
		// a win.
		Assert.Null(GameObject.Find("Canvas/EndEffect/loseBack"));
		Until(15.8f);
		// By 15.8 s the flash shows a light sprite and the word is pulsed above scale 1.2.
		Assert.StartsWith("light_0", Sprite("Canvas/EndEffect/flash"));
		Assert.True(GameObject.Find("Canvas/EndEffect/word1").transform.localScale.x > 1.2f);
		Until(17f);
		// Two seconds after the win no dialog has opened by itself; it waits for a tap.
		Assert.Null(GameObject.Find("ModalCanvas"));
	}

	[Fact]
	public void AGreatSuccessBringsAGuestAndPulsesBothWords()
	{
		Begin(true, Result.Great);
		List<UnitDispatch> units = Units();
		// A great success adds a seventh unit, a kind 1 guest with id 130, which the Units sort
		// places last.
		Assert.Equal(7, units.Count);
		Assert.Equal(1, units.Last().unitData.kind);
		Assert.Equal(130, units.Last().unitData.id);
		Until(15.8f);
		Assert.Contains("BATTLE_WIN", Output);
		Assert.Equal("greatsuccess_text_01", Sprite("Canvas/EndEffect/word1"));
		Assert.Equal("greatsuccess_text_02", Sprite("Canvas/EndEffect/word2"));
		Assert.NotNull(GameObject.Find("Canvas/EndEffect/flash"));
		Assert.True(GameObject.Find("Canvas/EndEffect/word1").transform.localScale.x > 1.1f);
		Assert.True(GameObject.Find("Canvas/EndEffect/word2").transform.localScale.x > 1.1f);
	}

	[Fact]
	public void AFailureKnocksUnitsBackByTheirWeightUnderTheCannonOrTheFallingSun()
	{
		// Seed 10 picks the cannon. The weights come out as 70 to 500 in sort order.
		Begin(true, Result.Failure, seed: 10);
		List<UnitDispatch> units = Units();
		Assert.Equal(new[] { 70f, 100f, 200f, 300f, 400f, 500f }, units.Select(u => (float)u.unitData.weight));
		// The bomb animation starts between 13.45 s and 13.6 s with the cut-in sound. The effect
		// sound follows by 15.7 s.
		Until(13.45f);
		Assert.DoesNotContain("ParentsBom", Output);
		Until(13.6f);
		Assert.Contains("[Anim] ParentsCannon: ParentsBom", Output);
		Assert.Contains("BATTLE_BOM_CUTIN", Output);
		Assert.DoesNotContain("BATTLE_BOM_EFFECT", Output);
		Until(15.7f);
		Assert.Contains("BATTLE_BOM_EFFECT", Output);
		Until(16.4f);
		// From 16.4 s each unit's end point is its current x plus its weight, so heavier units fly
		// farther; e.g. weight 70 from x 500 should end at 570, within 1.2.
		float[] target = units.Select(u => X(u) + (float)u.unitData.weight).ToArray(), last = new float[6];
		int dead = 0;
		string deadSprite = null;
		// Until 19.4 s each frame keeps the last x of every unit that still exists (a destroyed
		// Unity object compares equal to null), the most death effects seen at once on
		// EffectPanel, and the first effect's sprite.
		while (mTime < 19.4f) {
			Run(1);
			for (int i = 0; i < 6; i++) if (units[i] != null) last[i] = X(units[i]);
			Transform panel = GameObject.Find("Canvas/EffectPanel").transform;
			dead = Math.Max(dead, panel.childCount);
			if (panel.childCount > 0) deadSprite = panel.GetChild(0).GetComponent<Image>().sprite?.name ?? deadSprite;
		}
		Assert.All(units, u => Assert.True(u == null));
		for (int i = 0; i < 6; i++) Assert.True(Math.Abs(target[i] - last[i]) < 1.2f, i + ": " + last[i] + " vs " + target[i]);
		Assert.Equal(6, dead);
		Assert.Equal("dead_01", deadSprite);
		Assert.Equal(6, Count("_knock_back\n"));
		Assert.Equal(6, Count("_dead\n"));
		// The lose sound comes only after the units are gone, and the lose backdrop then slides
		// from a y between 300 and 369 down to 0 by 20.7 s.
		Assert.DoesNotContain("BATTLE_LOSE", Output);
		Until(19.6f);
		Assert.Contains("BATTLE_LOSE", Output);
		Assert.InRange(Y("Canvas/EndEffect/loseBack"), 300f, 369f);
		Assert.Null(GameObject.Find("Canvas/EndEffect/flash"));
		Until(20.7f);
		Assert.Equal(0f, Y("Canvas/EndEffect/loseBack"), 0);
		Assert.Equal("failure_text_01", Sprite("Canvas/EndEffect/word1"));

		// Begin does not clear mTime, so it is zeroed here before the second run of the scene.
		mTime = 0f;
		// Seed 6 picks the falling sun instead: it starts at y 452, lands at 200 by 7.6 s, rolls
		// 250 to the right over the next second and stops once the lose sound has played.
		Begin(true, Result.Failure, seed: 6);
		Assert.Equal(452f, Y("Canvas/Sun"));
		Until(7.6f);
		Assert.Equal(200f, Y("Canvas/Sun"), 0);
		float x = X(Find<SunDispatch>("Canvas/Sun"));
		Until(8.6f);
		Assert.Equal(x + 250f, X(Find<SunDispatch>("Canvas/Sun")), 0);
		Until(11.6f);
		Assert.Contains("BATTLE_LOSE", Output);
		x = X(Find<SunDispatch>("Canvas/Sun"));
		Run(30);
		Assert.Equal(x, X(Find<SunDispatch>("Canvas/Sun")));
	}

	[Fact]
	public void TheWorstOutcomeShowsOneStrangerAndBothLosingWords()
	{
		Begin(true, Result.Worst);
		// The worst outcome has one unit, id 235. It is hidden until after 1.9 s, then appears
		// left of x 1150. By 9.6 s it is gone and the home is pulsing.
		UnitDispatch unit = Units().Single();
		Assert.Equal(235, unit.unitData.id);
		Until(1.9f);
		Assert.False(unit.gameObject.activeSelf);
		Until(3f);
		Assert.True(unit.gameObject.activeSelf);
		Assert.True(X(unit) < 1150f);
		Until(9.6f);
		Assert.False(unit.gameObject.activeSelf);
		Assert.True(GameObject.Find("Canvas/Home/AnimeSprite").transform.localScale.x > 1.05f);
		Until(12.1f);
		Assert.Contains("BATTLE_LOSE", Output);
		Until(13.5f);
		Assert.Equal("ebacle_text_01", Sprite("Canvas/EndEffect/word1"));
		Assert.Equal("ebacle_text_02", Sprite("Canvas/EndEffect/word2"));
		Assert.Null(GameObject.Find("Canvas/EndEffect/flash"));
	}

	[Fact]
	public void TouchSkipEndsEveryStepAtOnce()
	{
		// Skipping at 1.5 s plays the OK sound last and brings on the win within two frames.
		// Exactly two units are left shown, and none of them moves over the next second.
		DispatchResultSceneManager manager = Begin(true, Result.Success);
		List<UnitDispatch> units = Units();
		Until(1.5f);
		manager.TouchSkip();
		Assert.EndsWith("BUTTON_OK\n", Output);
		Run(2);
		Assert.Contains("BATTLE_WIN", Output);
		Assert.Equal(2, Shown(units));
		float[] xs = units.Select(X).ToArray();
		Run(60);
		Assert.Equal(xs, units.Select(X));
		Assert.Equal(2, Shown(units));

		// A skip during a departure loads the map within two frames.
		Begin(false).TouchSkip();
		Run(2);
		Assert.Equal("Map", Scene);
	}

	[Fact]
	public void ATapOpensTheDispatchsResultWhoseCloseReturnsToTheMap()
	{
		DispatchResultSceneManager manager = Begin(true, Result.Worst);
		// A tap while the scene is still playing opens nothing, and neither does the skip that
		// follows; the result dialog needs a tap after the end effect has played.
		Engine.Tap();
		Run(2);
		manager.TouchSkip();
		Run(2);
		Assert.Null(GameObject.Find("ModalCanvas"));
		Run(90);
		Engine.Tap();
		Run(2);
		// The tap hides the end effect and its words, and opens the dialog filled from dispatch id
		// 2; a second tap must not open another one.
		Assert.Null(GameObject.Find("Canvas/EndEffect"));
		Assert.False(manager.mEndEffect.word1.activeSelf || manager.mEndEffect.word2.activeSelf);
		var modal = Find<ModalDispatchResult>("ModalCanvas/ModalDispatchResult(Clone)");
		Assert.Equal("Treasure Hunt in the Hills", modal.dispatchName.text);
		Assert.Equal("★★", modal.difficulty.text);
		Assert.Equal("Coins x800\nRare Oden x5", modal.rewards.text);
		Engine.Tap();
		Run(2);
		Assert.Equal(1, GameObject.Find("ModalCanvas").transform.childCount);
		Assert.True(GlobalData.Get().dispatchResultEndFlag);
		// Closing the dialog clears the end flag and loads the map.
		modal.Close();
		Run(1);
		Assert.False(GlobalData.Get().dispatchResultEndFlag);
		Assert.Equal("Map", Scene);

		// Dispatch id 99 opens a dialog with all three texts empty and no NullReferenceException
		// printed; 92 frames is the same 90 + 2 wait as above.
		Begin(true, Result.Worst, id: 99).TouchSkip();
		Run(92);
		Engine.Tap();
		Run(2);
		modal = Find<ModalDispatchResult>("ModalCanvas/ModalDispatchResult(Clone)");
		Assert.Equal("", modal.dispatchName.text + modal.difficulty.text + modal.rewards.text);
		Assert.DoesNotContain("NullReferenceException", Output);
	}

	[Fact]
	public void NothingAdvancesWhileTheZoomImageIsShown()
	{
		// The scene is not run before the zoom image is shown, so nothing can start first.
		Begin(false, frame: false);
		// Transform.Find also finds inactive children, which GameObject.Find would not.
		GameObject zoom = GameObject.Find("FadeCanvas").transform.Find("ImageZoom").gameObject;
		zoom.SetActive(true);
		// Twenty seconds pass with no voice, no unit and no scene change; one frame after the zoom
		// is hidden, the timeline starts.
		Run(20 * 60);
		Assert.DoesNotContain("voice_", Output);
		Assert.Equal(0, Shown(Units()));
		Assert.Equal("DispatchResult", Scene);
		zoom.SetActive(false);
		Run(1);
		Assert.Contains("voice_", Output);
		Assert.Equal(1, Shown(Units()));
	}
}

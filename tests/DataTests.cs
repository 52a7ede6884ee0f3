/*
 * Checks the static master data tables (units, unit groups, voices), the player's unit voice
 * locks, the game strings and language setting, and the logging and analytics exception reporting.
 * Master data loads from bundled JSON when the Title scene loads, or from a saved copy under
 * DataDir. Tests that load their own rows call Restore in finally so later tests read the bundled
 * rows again. Log and report results are read from Output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests : GameTest
{
	/// <summary>Runs act in an Update, as a game component would.</summary>
	private class Faulty : MonoBehaviour
	{
		public Action act;

		/// <summary>
		/// An exception thrown here reaches the engine's log the way any component's Update
		/// exception does.
		/// </summary>
		void Update() { act(); }
	}

	private static string Res(string name)
	{
		return Resources.Load<TextAsset>("MasterData/" + name).text;
	}

	private static IMasterData[] MasterData()
	{
		// The three tables that Restore and the load test walk through, each with its own GetName.
		return new IMasterData[] { UnitBaseData.GetInstance(), UnitGroupData.GetInstance(), Voices.GetInstance() };
	}

	/// <summary>Puts back the bundled rows that other tests read (the data is static).</summary>
	private static void Restore()
	{
		foreach (IMasterData data in MasterData()) {
			data.Delete();
			data.LoadFromJSON(Res(data.GetName()));
		}
	}

	/// <summary>The first bundled unit row with other keys; info is raw JSON string text.</summary>
	private static string Row(int id, int unitId, int kind, int groupId, string info)
	{
		JsonNode row = JsonNode.Parse(Res("Unit"))[0];
		row["id"] = id;
		row["unit_id"] = unitId;
		row["kind"] = kind;
		row["group_id"] = groupId;
		row["cost"] = 250;
		row["info"] = "INFO";
		return row.ToJsonString().Replace("\"INFO\"", "\"" + info + "\"");
	}

	[Fact]
	public void TheTitleLoadsTheMasterDataAndALaterRunReadsTheSavedCopy()
	{
		// Loading Title fills every table and writes each bundled text unchanged to
		// MasterData/<name>.json under DataDir.
		Load("Title");
		Assert.Equal("Eldest", UnitBaseData.Get(0, 0).name);
		Assert.Equal(100, UnitBaseData.Get(0, 0).cost.Get());
		int units = UnitBaseData.GetLength(0), groups = UnitGroupData.Length, voices = Voices.GetAll().Length;
		Assert.True(units > 0 && groups > 0 && voices > 0);
		foreach (IMasterData data in MasterData()) {
			Assert.Equal(Res(data.GetName()), File.ReadAllText(Path.Combine(DataDir, "MasterData", data.GetName() + ".json")));
			data.Delete();
		}
		Assert.Equal(0, UnitBaseData.GetLength(0));

		foreach (IMasterData data in MasterData()) {
			// LoadLocalData reads those saved copies back, giving the same counts and values.
			data.LoadLocalData();
		}
		Assert.Equal(units, UnitBaseData.GetLength(0));
		Assert.Equal(groups, UnitGroupData.Length);
		Assert.Equal(voices, Voices.GetAll().Length);
		Assert.Equal(300f, UnitBaseData.Get(0, 0).max_hp.Get());
	}

	[Fact]
	public void UnitDecimalsReadTheSameWhereTheDecimalSeparatorIsAComma()
	{
		// Unit decimals must parse with '.' even when the current culture uses ','; the culture is
		// put back in finally.
		CultureInfo culture = CultureInfo.CurrentCulture;
		try {
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Load("Title");
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
		UnitBaseData.Data unit = UnitBaseData.Get(0, 0);
		Assert.Equal((0.3f, 1.5f, 0.5f), (unit.attack_befor.Get(), unit.attack_speed.Get(), unit.attack_wait.Get()));
	}

	[Fact]
	public void UnitRowsAreKeyedOneLessWithTheirTextRestoredInBothForms()
	{
		UnitBaseData units = UnitBaseData.GetInstance();
		try {
			units.Delete();
			string list = "[" + Row(90, 7, 2, 5, @"line one\nsays <ApostrophesSymbol>hi<ApostrophesSymbol>") + "," + Row(91, 3, 5, 5, "x") + "]";
			units.LoadFromJSON(list);
			// unit_id and kind are stored one lower, and the row is found as Get(kind − 1, unit_id
			// − 1), so kind 2, unit 7 is Get(1, 6). The name comes from the copied first bundled
			// row.
			UnitBaseData.Data row = UnitBaseData.Get(1, 6);
			Assert.Equal((90, 6, 1, "Eldest"), (row.id, row.unit_id, row.kind, row.name));
			// <ApostrophesSymbol> becomes a double quote and the written \n becomes a newline.
			Assert.Equal("line one\nsays \"hi\"", row.info);
			Assert.Equal(250, row.cost.Get());
			// A missing key gives a row whose fields are null rather than a null row.
			Assert.Null(UnitBaseData.Get(1, 5).name);
			Assert.Null(UnitBaseData.Get(9, 6).cost);
			// GetLength counts rows per stored kind: kind 2 falls at index 1, kind 5 at index 4,
			// and index 9 has none.
			Assert.Equal((1, 1, 0), (UnitBaseData.GetLength(1), UnitBaseData.GetLength(4), UnitBaseData.GetLength(9)));
			Assert.Equal(2, UnitBaseData.GetListByGroupID(5).Count);
			Assert.Empty(UnitBaseData.GetListByGroupID(77));
			// Loading rows with the same keys again throws ArgumentException.
			Assert.Throws<ArgumentException>(() => units.LoadFromJSON(list));

			// The per-kind form: rows under "Unit", \u0022 kept as the placeholder in the saved copy.
			units.LoadFromJSON("{\"Unit\":[" + Row(92, 4, 6, 1, @"a \u0022q\u0022\nb") + "]}", 6);
			Assert.Equal("a \"q\"\nb", UnitBaseData.Get(5, 3).info);
			Assert.Contains("<ApostrophesSymbol>q", File.ReadAllText(Path.Combine(DataDir, "MasterData", "Unit_6.json")));
			units.Delete();
			units.LoadLocalData(6);
			Assert.Equal("a \"q\"\nb", UnitBaseData.Get(5, 3).info);
			Assert.Equal(1, UnitBaseData.GetLength(5));
		} finally {
			Restore();
		}
	}

	[Fact]
	public void GroupsAreFoundByIdAndGroupWithTheLastRowWinning()
	{
		UnitGroupData groups = UnitGroupData.GetInstance();
		try {
			// All three rows are counted, but a lookup by id or group_id gives the last row with
			// that key, here B.
			groups.LoadFromJSON("[{\"id\":1,\"group_id\":3,\"show_flg\":1,\"name\":\"A\"},{\"id\":1,\"group_id\":3,\"show_flg\":0,\"name\":\"B\"},"
				+ "{\"id\":2,\"group_id\":4,\"show_flg\":1,\"name\":\"C\"}]");
			Assert.Equal(3, UnitGroupData.Length);
			Assert.Equal(("B", 0), (UnitGroupData.Get(1).name, UnitGroupData.Get(1).show_flg));
			Assert.Equal("B", UnitGroupData.GetByGroupId(3).name);
			Assert.Equal("C", UnitGroupData.GetByGroupId(4).name);
			Assert.Equal((0, null), (UnitGroupData.Get(99).id, UnitGroupData.GetByGroupId(99).name));
			// Reading the saved copy adds its rows to those already held, 3 → 6, and id 1 still
			// gives B.
			groups.LoadLocalData();
			Assert.Equal(6, UnitGroupData.Length);
			Assert.Equal("B", UnitGroupData.Get(1).name);
			// IsYongin is true only for group ids 24 to 28.
			for (int id = 23; id <= 29; id++) {
				Assert.Equal(id >= 24 && id <= 28, UnitGroupData.IsYongin(id));
			}
		} finally {
			Restore();
		}
	}

	[Fact]
	public void VoicesLoadAndANewVoiceNoticeShowsOnceAcrossARestart()
	{
		try {
			// Unlike groups, reading the saved voice copy still leaves a single voice.
			Voices.GetInstance().LoadFromJSON("[{\"id\":5,\"group_id\":2,\"group_voice_id\":3,\"rare\":1}]");
			Voices.GetInstance().LoadLocalData();
			Assert.Single(Voices.GetAll());
			Assert.Equal((2, 3, 1), (Voices.Get(5).GroupId, Voices.Get(5).VoiceId, Voices.Get(5).Rare));
			// An unknown voice id gives a voice whose Id is 0.
			Assert.Equal(0, Voices.Get(1).Id);
		} finally {
			Restore();
		}

		// sInstance is cleared by reflection so UserUnitVoices starts from a fresh instance.
		FieldInfo instance = typeof(UserUnitVoices).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static);
		instance.SetValue(null, null);
		Func<int, string> voices = found => "[{\"id\":1,\"kind\":1,\"unit_id\":1," + Locks(found) + "},{\"id\":2,\"kind\":2,\"unit_id\":1," + Locks(0) + "}]";
		UserUnitVoices.GetInstance().LoadUserUnitVoice(voices(2));
		// Locks(2) marks voices 1 and 2 as found (0). The row for unit 1, kind 1 is Get(0, 0), and
		// the one for kind 2 is Get(0, 1).
		Assert.Equal(new[] { 0, 0, 1, 1, 1, 1, 1 }, UserUnitVoices.Get(0, 0).VoiceLocks);
		Assert.Equal(2, UserUnitVoices.Get(0, 1).Id);
		Assert.Null(UserUnitVoices.Get(1, 0).VoiceLocks);
		// A newly found voice is reported once, and the same data again reports nothing. A third
		// found voice clears lock index 2.
		Assert.True(UserUnitVoices.CheckReleaseVoice());
		Assert.False(UserUnitVoices.CheckReleaseVoice());
		UserUnitVoices.GetInstance().UpdateData(voices(2));
		Assert.False(UserUnitVoices.CheckReleaseVoice());
		UserUnitVoices.GetInstance().UpdateData(voices(3));
		Assert.Equal(0, UserUnitVoices.Get(0, 0).VoiceLocks[2]);

		// After Engine.Reset and a fresh instance, one notice shows again, and loading the already
		// seen locks adds no other.
		Engine.Reset();
		instance.SetValue(null, null);
		Assert.True(UserUnitVoices.CheckReleaseVoice());
		Assert.False(UserUnitVoices.CheckReleaseVoice());
		UserUnitVoices.GetInstance().LoadUserUnitVoice(voices(3));
		Assert.False(UserUnitVoices.CheckReleaseVoice());
	}

	/// <summary>voice_lock_1..7, the first found ones 0 (found), the rest 1.</summary>
	private static string Locks(int found)
	{
		string text = "";
		for (int i = 1; i <= 7; i++) {
			text += (i > 1 ? "," : "") + "\"voice_lock_" + i + "\":" + (i <= found ? 0 : 1);
		}
		return text;
	}

	[Fact]
	public void TheTitleMakesTheStringsOnceAndTextsAndLanguageAreRead()
	{
		Load("Title");
		GameStrings strings = GameStrings.GetInstance();
		// GetString formats its arguments into the text; an unknown key gives an empty string,
		// with or without arguments.
		Assert.Equal("Diamonds: 5", strings.GetString("HAVING_DIAMOND_COUNTS", 5));
		Assert.Equal("You have watched all 3 videos for today.\nCome back tomorrow!", strings.GetString("MOVIE_REWARD_STORECOIN_SUCCESS_MAX_MESSAGE", 3));
		Assert.Equal("", strings.GetString("NO_SUCH_KEY"));
		Assert.Equal("", strings.GetString("NO_SUCH_KEY", 3));
		// A second GameStrings is destroyed within a frame, and reloading Title keeps the first
		// instance.
		GameStrings copy = new GameObject("Copy").AddComponent<GameStrings>();
		Frames(1);
		Assert.True(copy == null);
		Load("Title");
		Assert.Same(strings, GameStrings.GetInstance());

		GameObject label = new GameObject("Label");
		label.AddComponent<Text>();
		label.AddComponent<LocalTextSetting>();
		Assert.StartsWith("<size=34>Diamonds x10</size>", label.GetComponent<Text>().text);
		Assert.Equal("Remaining Time", TextID.MAP_REMAINING_TIME.GetDescription());
		// An undefined TextID value describes as its number, and an int that is not a TextID
		// throws ArgumentException.
		Assert.Equal("9999", ((TextID)9999).GetDescription());
		Assert.Throws<ArgumentException>(() => 5.GetDescription());

		// The language defaults to JP, a set language persists across Engine.Reset, and an unknown
		// stored value throws.
		Assert.Equal(TypeLanguage.JP, LanguageUtils.GetLanguage());
		LanguageUtils.SetLanguage(TypeLanguage.EN);
		Engine.Reset();
		Assert.Equal(TypeLanguage.EN, LanguageUtils.GetLanguage());
		PlayerPrefs.SetString(LanguageUtils.LANGUAGE_INGAME, "XX");
		Assert.Throws<ArgumentException>(() => LanguageUtils.GetLanguage());
	}

	[Fact]
	public void ErrorsAndExceptionsTheEngineLogsAreSentToAnalytics()
	{
		Load("Title");
		// Errors are reported as "[GA] exception", warnings are not, and an uncaught Update
		// exception is reported with its type and message.
		Debug.LogError("boom");
		Debug.LogWarning("careful");
		new GameObject("Broken").AddComponent<Faulty>().act = () => throw new InvalidOperationException("broken update");
		HackProofInt value = new HackProofInt(1, "DataTests.Reporter");
		// After Set(9, false), a Get from an Update reports a MemoryError with the user id and no
		// SecurityException.
		value.Set(9, false);
		new GameObject("Tampered").AddComponent<Faulty>().act = () => value.Get();
		Frames(1);
		Assert.Contains("[GA] exception boom", Output);
		Assert.DoesNotContain("[GA] exception careful", Output);
		Assert.Contains("[GA] exception InvalidOperationException: broken update\n", Output);
		Assert.Contains("[GA] exception MemoryError Detect uuid = " + GlobalData.Get().user_id + "\n", Output);
		Assert.DoesNotContain("[GA] exception SecurityException", Output);

		Engine.Reset();
		// A reporter added alone is gone by the next frame, and adding GoogleAnalyticsV4
		// afterwards does not bring reporting back.
		GameObject lone = new GameObject("Lone");
		lone.AddComponent<GAExcpeptionReporter>();
		Debug.LogError("first");
		Frames(1);
		Assert.True(lone.GetComponent<GAExcpeptionReporter>() == null);
		lone.AddComponent<GoogleAnalyticsV4>();
		Debug.LogError("second");
		Assert.DoesNotContain("[GA] exception second", Output);
	}

	[Fact]
	public void LogsCarryTheirTagAndPrintOnlyInADebugBuild()
	{
		// Each tag adds its own prefix, while tag 7 prints with none.
		FormattedLog.LogScene("at {0}", "Map");
		FormattedLog.LogAssetBundles("bundle {0}", "units");
		FormattedLog.Log(FormattedLog.Tag.NETWORK, "sent {0} bytes", 12);
		FormattedLog.Log((FormattedLog.Tag)7, "plain");
		Assert.Contains("[Log] [Scene]at Map\n[Log] [Bundles:g]bundle units\n[Log] [Network:c]sent 12 bytes\n[Log] plain\n", Output);
		// A malformed format string throws FormatException.
		Assert.Throws<FormatException>(() => FormattedLog.LogScene("broken {"));

		int mark = Output.Length;
		try {
			// With isDebugBuild false nothing is printed, not even Title's load log. The flag is
			// set back in finally so other tests keep their output.
			UnityEngine.Debug.isDebugBuild = false;
			Load("Title");
			Debug.LogError("hidden");
			FormattedLog.LogScene("hidden");
		} finally {
			UnityEngine.Debug.isDebugBuild = true;
		}
		Assert.Equal("", Output.Substring(mark));
		Load("Title");
		Assert.Contains("[Log] [Title] Unit: ", Output.Substring(mark));
	}
}

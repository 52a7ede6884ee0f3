using System;
using System.IO;
using System.Reflection;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each test starts from a reset engine, its own GAME_DATA_DIR and a fresh GlobalData, with the host's recipes
/// registered. Output printed by the game, the stand-ins and the server is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataDir;
	private readonly StringWriter mOutput = new StringWriter();
	private readonly TextWriter mConsole = Console.Out;
	private StandInServer mServer;

	protected GameTest()
	{
		DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("AD_STANDIN", null);
		Console.SetOut(mOutput);
		Engine.Reset();
		Restart();
		Scenes.Register();
	}

	protected string Output { get { return mOutput.ToString(); } }

	/// <summary>A new start of the program over the same data folder: GlobalData is read back from PlayerPrefs.</summary>
	protected static void Restart()
	{
		typeof(GlobalData).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	protected void StartServer()
	{
		mServer = StandInServer.Start(0);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", mServer.Url);
	}

	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Frames(1);
	}

	protected static void Frames(int count, float seconds = 1f / 60f)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame(seconds);
		}
	}

	/// <summary>Runs frames until the condition holds (server answers come back on other threads).</summary>
	protected static void FramesUntil(Func<bool> condition, int max = 600)
	{
		for (int i = 0; i < max && !condition(); i++) {
			Engine.Frame(1f / 60f);
			System.Threading.Thread.Sleep(2);
		}
		if (!condition()) {
			throw new TimeoutException("condition not reached");
		}
	}

	protected static T Find<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		return go == null ? null : go.GetComponent<T>();
	}

	public void Dispose()
	{
		if (mServer != null) {
			mServer.Stop();
		}
		Console.SetOut(mConsole);
	}
}

using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The shared helper: the server stand-in on a free loopback port, the game started as the host
/// starts it, and frames ticked until what a test waits for shows.
/// </summary>
public sealed class TestGame : IDisposable
{
	public readonly GameServer mServer;

	public TestGame(params string[] settings)
	{
		Engine.Reset();
		Engine.ThrowErrors = true;
		string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
		mServer = new GameServer(settings);
		mServer.Start(0);
		Start();
	}

	/// <summary>Starts the game again as a new run of the host would, on the same data folder.</summary>
	public void Start()
	{
		Engine.Reset();
		Scenes.Boot("127.0.0.1", mServer.Port, "1.0");
		Until(() => Application.loadedLevelName != "");
	}

	public void Do(string command)
	{
		Program.Do(command);
	}

	/// <summary>Ticks frames until the condition holds (fails after 10 s).</summary>
	public void Until(Func<bool> condition)
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out; screen:\n" + Program.Screen());
			Engine.Tick();
			Thread.Sleep(1);
		}
	}

	/// <summary>Ticks frames until the screen shows the text.</summary>
	public void See(string text)
	{
		Until(() => Program.Screen().Contains(text));
	}

	/// <summary>Lets a few frames pass, for what must not happen.</summary>
	public void Frames(int frames)
	{
		for (int i = 0; i < frames; ++i)
		{
			Engine.Tick();
			Thread.Sleep(2);
		}
	}

	public string Dialog
	{
		get
		{
			MessageBox box = GameManager.sGameFunctionMgr;
			return box != null && box.mDialog.activeSelf ? box.mText.text : null;
		}
	}

	public void Register(string name, string password)
	{
		Until(() => Application.loadedLevelName == "LoginScene");
		Do("type LoginFunction.mRegisterAcount " + name);
		Do("type LoginFunction.mRegisterCode " + password);
		Do("type LoginFunction.mRegisterCode2 " + password);
		Do("click LoginFunction.OnRegisterOk");
		Until(() => Application.loadedLevelName == "MainScene");
	}

	public void Login(string name, string password)
	{
		Until(() => Application.loadedLevelName == "LoginScene");
		Do("type LoginFunction.mLoginAcount " + name);
		Do("type LoginFunction.mLoginCode " + password);
		Do("click LoginFunction.OnLLoginClick");
		Until(() => Application.loadedLevelName == "MainScene");
	}

	public void Dispose()
	{
		Engine.Reset();
		mServer.Stop();
	}
}

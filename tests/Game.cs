using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game as the program joins it: a fresh save, fresh singletons, the example's
/// scene, the server stand-in on a free port with http_proxy pointed at it, and what the game
/// prints.
/// </summary>
public sealed class Game : IDisposable
{
	public readonly Server server;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string[] config;
	public bool quit;

	public Game(params string[] config)
	{
		this.config = config;
		for (int i = 0; i + 1 < config.Length; i += 2)
			Environment.SetEnvironmentVariable("UMENG_" + config[i], config[i + 1]);
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
		server = new Server(0, Path.Combine(AppContext.BaseDirectory, "apps.json"));
		server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		Application.quitting += OnQuit;
		Console.SetOut(output);
		Start();
	}

	void OnQuit()
	{
		quit = true;
	}

	/// <summary>A new start of the game on the same save.</summary>
	public void Start()
	{
		Engine.Reset();
		foreach (Type type in typeof(GameController).Assembly.GetTypes())
		{
			FieldInfo instance = type.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
			if (instance != null)
				instance.SetValue(null, null);
		}
		BadmintonCountUI.preTimeScale = 1;
		Badminton.isNight = false;
		Scene.Load();
		Engine.Step();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Application.quitting -= OnQuit;
		server.Stop();
		for (int i = 0; i + 1 < config.Length; i += 2)
			Environment.SetEnvironmentVariable("UMENG_" + config[i], null);
	}

	public string Output
	{
		get { return output.ToString(); }
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Label(string name)
	{
		return Get<UILabel>(name).text;
	}

	public static string Text(string key)
	{
		return TextMgr.getInstance().getText(key);
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static GameController Data
	{
		get { return GameController.getInstance(); }
	}

	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++)
			Engine.Step();
	}

	public void Click(string name)
	{
		Assert.True(Scene.Click(name), "nothing to click: " + name);
		Engine.Step();
	}

	public void Name(string name = "player")
	{
		Assert.True(Scene.SubmitName(name));
		Engine.Step();
	}

	/// <summary>Through the tutorial into the first round, with the stock the test sets.</summary>
	public void Tutorial()
	{
		Click("SingleButton");
		for (int i = 0; i < 4; i++)
		{
			Click("GuideButton");
			Wait(2);
		}
	}

	/// <summary>
	/// Plays the running round to its score screen: taps(shot, isHigh) gives the seconds after
	/// the serve to tap at.
	/// </summary>
	public void Play(Func<int, bool, float[]> taps)
	{
		TrackMgr track = Get<TrackMgr>("TrackMgr");
		int shot = 0;
		List<int> tapFrames = new List<int>();
		for (int frame = 0; !track.scoreUI.gameObject.activeInHierarchy; frame++)
		{
			Assert.True(frame < 20000, "the round does not end");
			if (track.maoHit.isPlaying)
			{
				track.maoHit.isPlaying = false;
				foreach (float after in taps(shot++, track.xiamu.anim.state != "ready"))
					tapFrames.Add(frame - 1 + (int)Math.Round(after / (Engine.FrameTime * Time.timeScale)));
			}
			if (tapFrames.Remove(frame))
				Engine.Tap();
			Engine.Step();
		}
	}

	/// <summary>A tap in the middle of each shot's good window.</summary>
	public static float[] Perfect(int shot, bool isHigh)
	{
		return new float[] { isHigh ? 0.8f : 0.4f };
	}

	/// <summary>A first round, through the tutorial, quit after a few serves, to its score screen.</summary>
	public void QuickRound(string name = "player")
	{
		Name(name);
		Tutorial();
		Wait(7);
		Click("QuitButton");
		Wait(12);
	}

	public void Device(string method, string arg = null)
	{
		Engine.SendLater("GameMgr", method, arg);
		Engine.Step();
	}

	public static void Stock(int count)
	{
		Data.addBadminton(count - Data.getBadmintonCount());
	}

	public static void PostScore(string board, string user, int score)
	{
		WWWForm form = new WWWForm();
		form.AddField("username", user);
		form.AddField("highscore", "" + score);
		Assert.Null(new WWW("http://highscore.test/SimpleHighscore/request/user/" + board, form).error);
	}
}

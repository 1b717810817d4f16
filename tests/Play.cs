// Runs the example's scene for a test, with its own saved values, and keeps what the stand-ins print.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	private StringWriter log = new StringWriter();
	private TextWriter console = Console.Out;
	public string prefs = Path.GetTempFileName();

	/// <summary>Starts the scene with these saved values, given as key=value.</summary>
	public Play(params string[] saved)
	{
		File.WriteAllLines(prefs, saved);
		AdMobPlugin.refuseAds = false;
		AdMobPlugin.twitterPresent = true;
		Console.SetOut(log);
		Restart();
	}

	public void Restart() { Scene.Build(prefs); }
	public string Log { get { return log.ToString(); } }
	public int Count(string line) { return Log.Split('\n').Count(l => l.Contains(line)); }
	public void Wait(float seconds) { Host.Run(seconds); }
	public bool Tap(string name) { return Host.Tap(GameObject.Find(name)); }
	public static T Find<T>(string name) where T : Component { return MyMono.Find<T>(name); }
	public static GameplayLogic.State State { get { return Find<GameplayLogic>("gameplay").gameState; } }

	/// <summary>True when a text with these words is shown (its TextManager says so).</summary>
	public static bool Shown(string words)
	{
		return UnityEngine.Object.FindObjectsOfType<TextManager>().Any(t => t.IsVisible() && t.textMesh != null && t.textMesh.text == words);
	}

	/// <summary>Presses Play after the intro and taps the character until the round is ready to end.</summary>
	public void StartRound(int taps)
	{
		Wait(2f);
		Assert.True(Tap("playBtn"));
		Wait(1.5f);
		for (int i = 0; i < taps; i++) { Tap("shuffler"); Wait(0.25f); }
	}

	/// <summary>Runs until time is up, then until the menu is back.</summary>
	public void EndRound()
	{
		for (int i = 0; i < 5000 && State != GameplayLogic.State.GAME_OVER; i++) Host.Frame();
		Assert.Equal(GameplayLogic.State.GAME_OVER, State);
		Wait(2f);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}

// Starts the game on the engine stand-in and plays what is typed on standard input, one command a
// line: "tap NAME", "wait SECONDS", "screen". The first frame runs before the first command, as a
// player's does before it can be touched. The saved values go to the file named as the first
// argument (prefs.txt by default), so they survive a restart.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scene.Build(args.Length > 0 ? args[0] : "prefs.txt");
		Host.Frame();
		string line;
		float seconds;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ');
			if (words[0] == "tap" && words.Length == 2)
			{
				if (!Host.Tap(GameObject.Find(words[1]))) Console.WriteLine(words[1] + " can't be tapped now");
			}
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Host.Run(seconds);
			else if (words[0] == "screen") { Console.WriteLine(Time.time.ToString("0.00") + " screen:"); Scene.Print(); }
			else if (words[0] != "") Console.WriteLine("commands: tap NAME, wait SECONDS, screen");
		}
	}
}

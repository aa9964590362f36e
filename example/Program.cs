using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part of the engine: takes the screen size as the engine's player does, loads the
/// scene, then turns one typed command a line into what the engine would deliver, runs a few frames
/// and prints the screen as text.
/// </summary>
public static class Program
{
	private const string Usage = "commands: tap | up | down | point | pipe | fall | pass | press NAME | back | wait S\n"
		+ "buttons: mute, unmute, achievements, leaderboard, facebook, twitter, rate";

	private static int Option(string[] args, string name, int fallback)
	{
		int i = Array.IndexOf(args, name);
		return i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1], CultureInfo.InvariantCulture) : fallback;
	}

	public static void Main(string[] args)
	{
		Screen.width = Option(args, "-screen-width", 1920);
		Screen.height = Option(args, "-screen-height", 1080);
		bool quit = false;
		Application.quitting += () => quit = true;
		Scene scene = Scene.Load();
		Console.WriteLine(scene.Describe());
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + string.Join(" ", words));
			bool done = true;
			switch (words[0] + (words.Length > 1 ? " _" : "")) {
			case "tap": scene.Tap(); break;
			case "up": scene.Swipe(200); break;
			case "down": scene.Swipe(-200); break;
			case "point": done = scene.Point(); break;
			case "pipe": done = scene.Pipe(); break;
			case "fall": scene.Fall(); break;
			case "pass": scene.Pass(); break;
			case "back": scene.Back(); break;
			case "press _": done = scene.buttons.ContainsKey(words[1]) && scene.Press(words[1]); break;
			case "wait _": scene.Frames((int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.fixedDeltaTime)); break;
			default: Console.WriteLine(Usage); continue;
			}
			if (!done) {
				Console.WriteLine("not on screen now");
			}
			scene.Frames(5);
			Console.WriteLine(scene.Describe());
		}
	}
}

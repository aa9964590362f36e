using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game on a fresh scene with its own preferences file, and reads what the
/// engine stand-in printed (sounds, URLs, ads, reports).
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter printed = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();
	protected Scene scene;

	protected GameTest()
	{
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Console.SetOut(printed);
		Screen.width = 1920;
		Screen.height = 1080;
		scene = Scene.Load();
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	protected string Printed()
	{
		string text = printed.ToString();
		printed.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// Stores an encrypted best score and starts the game again.
	/// </summary>
	protected void StoreBest(int best)
	{
		scene.mainCamera.GetComponent<PlayerPrefManager>().SetString("GOAWAY", "" + best);
		scene = Scene.Load();
	}

	protected void GameOverAndWait()
	{
		scene.Fall();
		scene.Frames(20);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}

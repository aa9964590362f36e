/*
 * Drives whole runs through the scene helpers: a tap starts a run, swipes jump and roll, Point and
 * Pass carry the hero through score triggers and ground pieces, and Pipe or Fall end it. Each test
 * checks game state, canvases, hero physics and animator flags, and the text Printed returns.
 * Printed is called first to drop earlier output, so only the step under test is read. Order
 * matters: swipes and points are sent only after the starting tap, and after game over a tap is
 * ignored until 15 frames have passed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	/// <summary>
	/// Gathers the x of every live flat and hole ground piece, in the order Live gives them, so the
	/// laid track can be compared with exact arrays.
	/// </summary>
	private float[] GroundXs()
	{
		return scene.Live("flatground", "holeground").Select(g => g.transform.position.x).ToArray();
	}

	[Fact]
	public void TapStartsTheRun()
	{
		// The sky material is taken before the run so its texture offset can be followed: it grows
		// by 0.01 per running frame and is still within 0 to 1 after 150 more frames.
		Material sky = scene.background.GetComponent<Renderer>().material;
		scene.Tap();
		scene.Frames(1);
		Assert.Equal(GameControllerScript.STARTED, scene.game.GetGameState());
		Assert.False(scene.menuCanvas.activeSelf);
		Assert.True(scene.gameCanvas.activeSelf);
		Assert.True(scene.princessParent.GetComponent<Animator>().GetBool("Runaway"));
		Assert.Equal(9.8f, scene.hero.GetComponent<Rigidbody2D>().velocity.x, 3);
		Vector3 cam = scene.mainCamera.transform.position;
		// The camera sits 2 units ahead of the hero, at height 0 and depth -10.
		Assert.Equal((scene.hero.transform.position.x + 2, 0f, -10f), (cam.x, cam.y, cam.z));
		float offset = sky.mainTextureOffset.x;
		scene.Frames(1);
		Assert.Equal(offset + 0.01f, sky.mainTextureOffset.x, 4);
		scene.Frames(150);
		Assert.InRange(sky.mainTextureOffset.x, 0f, 1f);
		// A second tap during a run leaves it started and the game canvas showing.
		scene.Tap();
		Assert.Equal(GameControllerScript.STARTED, scene.game.GetGameState());
		Assert.True(scene.gameCanvas.activeSelf);
	}

	[Fact]
	public void SwipesJumpAndRoll()
	{
		scene.Tap();
		Printed();
		scene.Swipe(200);
		Vector2 velocity = scene.hero.GetComponent<Rigidbody2D>().velocity;
		// The jump sets vertical speed to 15 and takes forward speed from 9.8 to 9.4; x is rounded
		// to three places to absorb float error.
		Assert.Equal((9.4f, 15f), ((float)System.Math.Round(velocity.x, 3), velocity.y));
		Assert.Contains("sound: jump", Printed());
		Animator anim = scene.hero.GetComponent<Animator>();
		scene.Swipe(-200);
		Assert.True(anim.GetBool("Roll"));
		Assert.Contains("sound: roll", Printed());

		// With the hero lifted to y 5 a down swipe does not roll; once back at y 0 the roll shows
		// within two frames.
		scene.hero.transform.position = new Vector3(0, 5, -9);
		scene.Frames(1);
		scene.Swipe(-200);
		scene.Frames(1);
		Assert.False(anim.GetBool("Roll"));
		scene.hero.transform.position = new Vector3(0, 0, -9);
		scene.Frames(2);
		Assert.True(anim.GetBool("Roll"));
	}

	[Fact]
	public void LeavingAPointTriggerScores()
	{
		// With a stored best of 2, the hiscore line reads 2 at the second point and rises to 3
		// only when the score passes it.
		StoreBest(2);
		scene.Tap();
		Printed();
		Assert.True(scene.Point());
		Assert.Equal(("1", "1"), (scene.score.text, scene.scoreShadow.text));
		Assert.Contains("sound: point", Printed());
		scene.Point();
		Assert.Equal("HISCORE: 2\nNOOB", scene.hiscore.text);
		scene.Point();
		Assert.Equal("HISCORE: 3\nNOOB", scene.hiscore.text);
	}

	[Fact]
	public void EveryTenPointsLevelsUp()
	{
		Animator hero = scene.hero.GetComponent<Animator>();
		AudioSource music = scene.game.BGMusicManager.GetComponent<AudioSource>();
		scene.Tap();
		Printed();
		// Ten points reach the first level: after one frame forward speed is 9.9, which is 9.8
		// plus 0.1, music pitch is 1.02 and the hero becomes apprentice.
		for (int i = 0; i < 10; i++) {
			scene.Point();
		}
		scene.Frames(1);
		Assert.Equal(9.9f, scene.hero.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(1.02f, music.pitch, 4);
		Assert.Contains("sound: levelup", Printed());
		Assert.True(scene.levelUp.GetComponent<Animator>().GetBool("Show"));
		Assert.True(scene.speechbubble.activeSelf);
		Assert.Equal("apprentice", hero.runtimeAnimatorController.name);
		scene.Frames(101);
		Assert.False(scene.speechbubble.activeSelf);

		for (int i = 0; i < 10; i++) {
			scene.Point();
		}
		// At the second level the hero is mid jump, so speed (10.0) and pitch (1.03) change at
		// once, but the knight controller waits until Idle plays.
		hero.Play("Jump");
		scene.Frames(1);
		Assert.Equal(10.0f, scene.hero.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(1.03f, music.pitch, 4);
		Assert.False(scene.speechbubble.activeSelf);
		Assert.Equal("apprentice", hero.runtimeAnimatorController.name);
		hero.Play("Idle");
		scene.Frames(1);
		Assert.Equal("knight", hero.runtimeAnimatorController.name);
	}

	[Fact]
	public void GroundIsLaidAndRecycled()
	{
		// Before the run, three flat pieces lie 4 units apart from 1.8, with no holes or pipes.
		Assert.Equal(new[] { 1.8f, 5.8f, 9.8f }, GroundXs());
		Assert.Empty(scene.Live("holeground", "Pipe"));
		scene.Tap();
		GameObject first = scene.Live("flatground").First();
		// Each Pass sends the oldest piece to x -100 and lays one 4 units past the last, so 1.8,
		// 5.8, 9.8 becomes 5.8, 9.8, 13.8.
		scene.Pass();
		Assert.Equal(-100f, first.transform.position.x);
		Assert.Equal(new[] { 5.8f, 9.8f, 13.8f }, GroundXs());
		Assert.Empty(scene.Live("holeground", "Pipe"));
		scene.Pass();
		Assert.Equal(new[] { 9.8f, 13.8f, 17.8f }, GroundXs());
		// The piece laid at 17.8 carries the single pipe, at height 3.
		Vector3 pipe = scene.Live("Pipe").Single().transform.position;
		Assert.Equal((17.8f, 3f), (pipe.x, pipe.y));
		// Over 30 more passes the count stays at three, so each new piece is matched by one
		// recycled.
		for (int i = 0; i < 30; i++) {
			scene.Pass();
			Assert.Equal(3, GroundXs().Length);
		}
	}

	[Fact]
	public void HittingAPipeEndsTheGame()
	{
		scene.Tap();
		scene.Point();
		scene.Point();
		Printed();
		Material sky = scene.background.GetComponent<Renderer>().material;
		// Hitting a pipe after two points plays three sounds, reports 2 to the leaderboard and
		// stores the best through the manager, whose 2 differs from the raw preference.
		Assert.True(scene.Pipe());
		string printed = Printed();
		foreach (string sound in new[] { "collision", "gameover", "newbest" }) {
			Assert.Contains("sound: " + sound, printed);
		}
		Assert.Contains("reported YOUR_LEADERBOARD_ID: score 2", printed);
		Assert.True(scene.gameOverCanvas.activeSelf);
		Assert.False(scene.gameCanvas.activeSelf);
		Assert.Equal(("SCORE: 2", "BEST: 2", true), (scene.finalScore.text, scene.best.text, scene.newBest.enabled));
		Assert.Equal("2", scene.mainCamera.GetComponent<PlayerPrefManager>().GetString("GOAWAY"));
		Assert.NotEqual("2", PlayerPrefs.GetString("GOAWAY"));
		Assert.True(scene.hero.GetComponent<Animator>().GetBool("Dead"));
		Assert.False(scene.game.BGMusicManager.GetComponent<AudioSource>().isPlaying);
		float offset = sky.mainTextureOffset.x;
		// A tap right after game over changes neither the state nor the sky; after 15 frames a tap
		// goes back to not started.
		scene.Tap();
		Assert.Equal(GameControllerScript.GAMEOVER, scene.game.GetGameState());
		Assert.Equal(offset, sky.mainTextureOffset.x);
		scene.Frames(15);
		scene.Tap();
		Assert.Equal(GameControllerScript.NOTSTARTED, scene.game.GetGameState());
	}

	[Fact]
	public void FallingBehindEndsTheGame()
	{
		scene.Tap();
		scene.Fall();
		Assert.True(scene.hero.GetComponent<Animator>().GetBool("Dead"));
		Assert.True(scene.hero.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(GameControllerScript.GAMEOVER, scene.game.GetGameState());
		Assert.True(scene.gameOverCanvas.activeSelf);
		Assert.Equal("BEST: 0", scene.best.text);
	}

	[Fact]
	public void TapAfterGameOverRestarts()
	{
		scene.Tap();
		scene.Point();
		scene.Pass();
		// The tap after the wait resets menu, score, ground, and hero position and physics;
		// vectors are compared as strings to drop float noise.
		GameOverAndWait();
		scene.Tap();
		Assert.True(scene.menuCanvas.activeSelf);
		Assert.Equal("0", scene.score.text);
		Assert.False(scene.newBest.enabled);
		Assert.Equal(new[] { 1.8f, 5.8f, 9.8f }, GroundXs());
		Assert.Equal(new Vector3(0, 0, -9).ToString(), scene.hero.transform.position.ToString());
		Assert.False(scene.hero.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(scene.background.GetComponent<Renderer>().material.name.Last(), scene.midground.GetComponent<Renderer>().material.name.Last());
		scene.Frames(1);
		Assert.Equal(new Vector3(2, 0, -10).ToString(), scene.mainCamera.transform.position.ToString());

		// Games repeat until the played count is a multiple of five; the tap after one more game
		// over shows, destroys and reloads an interstitial, in that order.
		while (scene.game.GetGamesPlayed() % 5 != 0) {
			GameOverAndWait();
			scene.Tap();
		}
		GameOverAndWait();
		Printed();
		scene.Tap();
		Assert.Matches("interstitial .* shown\\s+ad: interstitial .* destroyed\\s+ad: interstitial .* loaded", Printed());
	}
}

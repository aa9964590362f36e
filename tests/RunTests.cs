using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	private float[] GroundXs()
	{
		return scene.Live("flatground", "holeground").Select(g => g.transform.position.x).ToArray();
	}

	[Fact]
	public void TapStartsTheRun()
	{
		Material sky = Of<Renderer>(scene.background).material;
		scene.Tap();
		scene.Frames(1);
		Assert.Equal(GameControllerScript.STARTED, scene.game.GetGameState());
		Assert.False(scene.menuCanvas.activeSelf);
		Assert.True(scene.gameCanvas.activeSelf);
		Assert.True(Of<Animator>(scene.princessParent).GetBool("Runaway"));
		Assert.Equal(9.8f, Of<Rigidbody2D>(scene.hero).velocity.x, 3);
		Vector3 cam = scene.mainCamera.transform.position;
		Assert.Equal((scene.hero.transform.position.x + 2, 0f, -10f), (cam.x, cam.y, cam.z));
		float offset = sky.mainTextureOffset.x;
		scene.Frames(1);
		Assert.Equal(offset + 0.01f, sky.mainTextureOffset.x, 4);
		scene.Frames(150);
		Assert.InRange(sky.mainTextureOffset.x, 0f, 1f);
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
		Vector2 velocity = Of<Rigidbody2D>(scene.hero).velocity;
		Assert.Equal((9.4f, 15f), ((float)System.Math.Round(velocity.x, 3), velocity.y));
		Assert.Contains("sound: jump", Printed());
		Animator anim = Of<Animator>(scene.hero);
		scene.Swipe(-200);
		Assert.True(anim.GetBool("Roll"));
		Assert.Contains("sound: roll", Printed());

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
		Of<PlayerPrefManager>(scene.mainCamera).SetString("GOAWAY", "2");
		scene = Scene.Load();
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
		Animator hero = Of<Animator>(scene.hero);
		AudioSource music = Of<AudioSource>(scene.game.BGMusicManager);
		scene.Tap();
		Printed();
		for (int i = 0; i < 10; i++) {
			scene.Point();
		}
		scene.Frames(1);
		Assert.Equal(9.9f, Of<Rigidbody2D>(scene.hero).velocity.x, 3);
		Assert.Equal(1.02f, music.pitch, 4);
		Assert.Contains("sound: levelup", Printed());
		Assert.True(Of<Animator>(scene.levelUp).GetBool("Show"));
		Assert.True(scene.speechbubble.activeSelf);
		Assert.Equal("apprentice", hero.runtimeAnimatorController.name);
		scene.Frames(101);
		Assert.False(scene.speechbubble.activeSelf);

		for (int i = 0; i < 10; i++) {
			scene.Point();
		}
		hero.Play("Jump");
		scene.Frames(1);
		Assert.Equal(10.0f, Of<Rigidbody2D>(scene.hero).velocity.x, 3);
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
		Assert.Equal(new[] { 1.8f, 5.8f, 9.8f }, GroundXs());
		Assert.Empty(scene.Live("holeground", "Pipe"));
		scene.Tap();
		GameObject first = scene.Live("flatground").First();
		scene.Pass();
		Assert.Equal(-100f, first.transform.position.x);
		Assert.Equal(new[] { 5.8f, 9.8f, 13.8f }, GroundXs());
		Assert.Empty(scene.Live("holeground", "Pipe"));
		scene.Pass();
		Assert.Equal(new[] { 9.8f, 13.8f, 17.8f }, GroundXs());
		Vector3 pipe = scene.Live("Pipe").Single().transform.position;
		Assert.Equal((17.8f, 3f), (pipe.x, pipe.y));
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
		Material sky = Of<Renderer>(scene.background).material;
		Assert.True(scene.Pipe());
		string printed = Printed();
		foreach (string sound in new[] { "collision", "gameover", "newbest" }) {
			Assert.Contains("sound: " + sound, printed);
		}
		Assert.True(scene.gameOverCanvas.activeSelf);
		Assert.False(scene.gameCanvas.activeSelf);
		Assert.Equal(("SCORE: 2", "BEST: 2", true), (scene.finalScore.text, scene.best.text, scene.newBest.enabled));
		Assert.Equal("2", Of<PlayerPrefManager>(scene.mainCamera).GetString("GOAWAY"));
		Assert.NotEqual("2", PlayerPrefs.GetString("GOAWAY"));
		Assert.True(Of<Animator>(scene.hero).GetBool("Dead"));
		Assert.False(Of<AudioSource>(scene.game.BGMusicManager).isPlaying);
		float offset = sky.mainTextureOffset.x;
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
		Assert.True(Of<Animator>(scene.hero).GetBool("Dead"));
		Assert.True(Of<Rigidbody2D>(scene.hero).isKinematic);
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
		GameOverAndWait();
		scene.Tap();
		Assert.True(scene.menuCanvas.activeSelf);
		Assert.Equal("0", scene.score.text);
		Assert.False(scene.newBest.enabled);
		Assert.Equal(new[] { 1.8f, 5.8f, 9.8f }, GroundXs());
		Assert.Equal(new Vector3(0, 0, -9).ToString(), scene.hero.transform.position.ToString());
		Assert.False(Of<Rigidbody2D>(scene.hero).isKinematic);
		Assert.Equal(Of<Renderer>(scene.background).material.name.Last(), Of<Renderer>(scene.midground).material.name.Last());
		scene.Frames(1);
		Assert.Equal(new Vector3(2, 0, -10).ToString(), scene.mainCamera.transform.position.ToString());

		while (scene.game.GetGamesPlayed() % 5 != 0) {
			GameOverAndWait();
			scene.Tap();
		}
		GameOverAndWait();
		Printed();
		scene.Tap();
		Assert.Matches("interstitial .* shown\\s+ad: interstitial .* loaded", Printed());
	}
}

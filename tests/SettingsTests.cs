/*
 * Covers what lasts beyond a run or sits outside it: the encrypted high-score store, mute, moving
 * an old best, sign-in reports, share and rate links, ads, button feedback, layout by screen
 * shape, the back key and title bands. Scene.Load stands in for the next start and reads the same
 * preferences file the test set up. Band tests call HUDScript and GameControllerScript directly,
 * so band edges are reached without playing.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	/// <summary>
	/// Adds points without playing, drops earlier output and returns only what sharing printed; the
	/// score adds up across calls within a test.
	/// </summary>
	private string Share(int score)
	{
		for (int i = 0; i < score; i++) {
			scene.game.AddScore();
		}
		Printed();
		scene.game.ShareToTwitter();
		return Printed();
	}

	[Fact]
	public void HighScoreStoreKeepsValuesEncrypted()
	{
		PlayerPrefManager store = scene.mainCamera.GetComponent<PlayerPrefManager>();
		// The store round-trips through its own methods while the raw value differs; a missing key
		// and a value that isn't Base64 both read as empty.
		store.SetString("GOAWAY", "47");
		Assert.Equal("47", store.GetString("GOAWAY"));
		Assert.NotEqual("47", PlayerPrefs.GetString("GOAWAY"));
		Assert.Equal("", store.GetString("missing"));
		PlayerPrefs.SetString("broken", "not Base64!");
		Assert.Equal("", store.GetString("broken"));
	}

	[Fact]
	public void MuteHoldsAtTheNextStart()
	{
		AudioSource effects = scene.game.SoundManager.GetComponent<AudioSource>(), music = scene.game.BGMusicManager.GetComponent<AudioSource>();
		// Press tells whether the button was found; muting swaps the shown button and silences
		// effects and music.
		Assert.True(scene.Press("mute"));
		Assert.Equal((false, true), (scene.buttons["mute"].activeSelf, scene.buttons["unmute"].activeSelf));
		Assert.True(effects.mute && music.mute);
		// After a reload mute still holds, and the jump prints no sound.
		scene = Scene.Load();
		effects = scene.game.SoundManager.GetComponent<AudioSource>();
		Assert.Equal((false, true), (scene.buttons["mute"].activeSelf, scene.buttons["unmute"].activeSelf));
		Assert.True(effects.mute);
		scene.Tap();
		Printed();
		scene.Swipe(200);
		Assert.DoesNotContain("sound:", Printed());
		scene.Fall();
		scene.Frames(20);
		scene.Tap();
		// Unmuting after a finished game writes 0 under MUTED.
		Assert.True(scene.Press("unmute"));
		Assert.Equal((true, false), (scene.buttons["mute"].activeSelf, effects.mute));
		Assert.Equal(0, PlayerPrefs.GetInt("MUTED"));
	}

	[Fact]
	public void BestScoreIsReadBackAndAnOldOneMovedOnce()
	{
		// A plain best under DONTTOUCHTHIS is moved into the encrypted store at load and its key
		// emptied; a later plain 5 is ignored, so 47 remains.
		File.Delete(prefs);
		PlayerPrefs.SetInt("DONTTOUCHTHIS", 47);
		scene = Scene.Load();
		Assert.Equal("HISCORE: 47\nPALADIN", scene.hiscore.text);
		Assert.Equal("", PlayerPrefs.GetString("DONTTOUCHTHIS"));
		PlayerPrefs.SetInt("DONTTOUCHTHIS", 5);
		scene = Scene.Load();
		Assert.Equal("HISCORE: 47\nPALADIN", scene.hiscore.text);
		Assert.Equal("47", scene.mainCamera.GetComponent<PlayerPrefManager>().GetString("GOAWAY"));
	}

	[Fact]
	public void SignInReportsTheBestAndTheButtonsShowIt()
	{
		Printed();
		// Storing 100 reloads the game, and its sign-in reports the leaderboard score and only the
		// legend achievement; the buttons then show both without starting a run.
		StoreBest(100);
		string printed = Printed();
		Assert.Contains("reported YOUR_LEADERBOARD_ID: score 100", printed);
		Assert.Single(Regex.Matches(printed, "reported YOUR_ACHIEVEMENT_"));
		Assert.Contains("reported YOUR_ACHIEVEMENT_LEGEND_ID: 100%", printed);
		scene.Press("achievements");
		scene.Press("leaderboard");
		printed = Printed();
		Assert.Contains("achievements: YOUR_ACHIEVEMENT_LEGEND_ID 100%", printed);
		Assert.Contains("leaderboard: YOUR_LEADERBOARD_ID score 100", printed);
		Assert.Equal(GameControllerScript.NOTSTARTED, scene.game.GetGameState());
	}

	[Fact]
	public void ShareAndRateOpenTheirPages()
	{
		scene.Tap();
		scene.Point();
		scene.Point();
		scene.Point();
		GameOverAndWait();
		Printed();
		// After a three-point game the share and rate buttons open links with the score
		// form-escaped, and the game stays over.
		scene.Press("twitter");
		scene.Press("facebook");
		scene.Press("rate");
		string printed = Printed();
		Assert.Contains("open URL: http://twitter.com/share?text=OMG%21+This+game+is+ridiculous%21+I+scored+3+on+SaveThePrincess.+Get+it+here%3A&url=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.melbetra.savetheprincess&hashtags=SaveThePrincess,indiegames,indiedev\n", printed);
		Assert.Contains("open URL: http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3A%2F%2Fwww.facebook.com&name=Save+The+Princess&caption=I+just+scored+3+on+Save+The+Princess%21&", printed);
		Assert.Contains("open URL: market://details?id=com.melbetra.savetheprincess\n", printed);
		Assert.Equal(GameControllerScript.GAMEOVER, scene.game.GetGameState());
	}

	[Fact]
	public void AdsLoadAtWake()
	{
		// Startup output shows both ad units; at 1920 by 1080 the banner is a smart one, at 700 by
		// 400 a plain one.
		string printed = Printed();
		Assert.Contains("ad: banner YOUR_ANDROID_BANNER_AD_UNIT_ID SmartBanner at Bottom loaded", printed);
		Assert.Contains("ad: interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID loaded", printed);
		Screen.width = 700;
		Screen.height = 400;
		scene = Scene.Load();
		Assert.Contains("ad: banner YOUR_ANDROID_BANNER_AD_UNIT_ID Banner at Bottom loaded", Printed());
	}

	[Fact]
	public void ClickedButtonsShiftAndDimForAMoment()
	{
		Transform leaderboard = scene.buttons["leaderboard"].transform;
		Material shade = scene.buttons["leaderboard"].GetComponent<Renderer>().material;
		// Pressing achievements also lowers leaderboard by 0.05 and sets its alpha to 0.8; four
		// frames bring back -380 and full alpha.
		scene.Press("achievements");
		Assert.Equal((-380.05f, 0.8f), (leaderboard.localPosition.y, shade.color.a));
		Assert.Equal(-380.05f, scene.buttons["achievements"].transform.localPosition.y);
		scene.Frames(4);
		Assert.Equal((-380f, 1f), (leaderboard.localPosition.y, shade.color.a));
	}

	[Fact]
	public void SquarerScreensMoveTheLayout()
	{
		// At 1920 by 1080 the title sits at 450; at 1024 by 768 seven elements move, checked in
		// the order of the expected heights.
		Assert.Equal(450, scene.title.transform.localPosition.y);
		Screen.width = 1024;
		Screen.height = 768;
		scene = Scene.Load();
		Assert.Equal(new float[] { -200, -430, 600, 100, -200, -270, -270 }, new[] { scene.rollInstructions, scene.buttons["mute"], scene.title, scene.buttons["rate"], scene.finalScore.gameObject, scene.best.gameObject, scene.newBest.gameObject }.Select(g => g.transform.localPosition.y));
	}

	[Fact]
	public void BackKeyQuitsUnlessPausedAfterGameOver()
	{
		// Straight after a fall the back key does nothing; after 20 frames it quits.
		scene.Tap();
		scene.Fall();
		Printed();
		scene.Back();
		Assert.DoesNotContain("application quits", Printed());
		scene.Frames(20);
		scene.Back();
		Assert.Contains("application quits", Printed());
	}

	[Fact]
	public void HiscoreTitlesChangeAtTheBandEdges()
	{
		// Titles change at 10 and 100: 9 is noob, 10 apprentice, 99 legend, 100 god.
		HUDScript hud = scene.mainCamera.GetComponent<HUDScript>();
		foreach (var band in new[] { (9, "NOOB"), (10, "APPRENTICE"), (99, "LEGEND"), (100, "GOD") }) {
			hud.ShowHiscore(band.Item1);
			Assert.Equal("HISCORE: " + band.Item1 + "\n" + band.Item2, scene.hiscore.text);
		}
	}

	[Fact]
	public void AchievementTiersAreStrictlyPassed()
	{
		// Tiers need the score to pass an edge: 10 still reports noob, 11 apprentice, 100 legend,
		// 101 god.
		foreach (var tier in new[] { (10, "NOOB"), (11, "APPRENTICE"), (100, "LEGEND"), (101, "GOD") }) {
			Printed();
			scene.game.SaveAndSubmitScores(tier.Item1);
			Assert.Contains("reported YOUR_ACHIEVEMENT_" + tier.Item2 + "_ID", Printed());
		}
	}

	[Fact]
	public void TwitterTitlesChangeAtTheBandEdges()
	{
		// The totals come to 9, 10, 99 and 100 because each Share adds to the same score.
		Assert.Contains("text=OMG%21+This+game+is+ridiculous%21+I+scored+9+", Share(9));
		Assert.Contains("text=I+hate+this+game...+I+scored+10+", Share(1));
		Assert.Contains("text=I%27m+a+LEGEND%21+I+scored+99+", Share(89));
		Assert.Contains("text=I+AM+GOD%21%21%21+I+scored+100+", Share(1));
	}
}

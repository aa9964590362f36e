/*
 * Runs the game's lifecycle and shared state. Awake gathers references to the scrollers, spawner,
 * music, sound, player, HUD and ads. Start activates Google Play Games, signs in and calls Init to
 * show the menu. StartGame moves from the menu to play, and AddScore counts points and raises the
 * level every 10 points. GameOver stops scrolling, spawning, input and music and submits a new
 * best. RestartGame returns to the menu and every fifth time shows an interstitial. The mute
 * choice is stored in PlayerPrefs and applied again on each Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;


public class GameControllerScript : MonoBehaviour
{
	public GameObject MenuCanvas;
	public GameObject GameOverCanvas;
	public GameObject LevelUpObj;
	public GameObject Background;
	public GameObject MidGround;
	public GameObject MuteButton;
	public GameObject UnmuteButton;
	public Text currentScoreText;
	public Text currentScoreShadow;
	public GameObject GameCanvas;
	public GameObject BGMusicManager;
	private BGMusicScript BGMusicManagerScript;
	/// <summary>
	/// Holds NOTSTARTED, STARTED or GAMEOVER; StartGame and GameOver check it, so repeated calls do
	/// nothing.
	/// </summary>
	private int gameState;
	private GroundSpawn groundSpawnerScript;
	private BGScrollerScript bgScroller;
	private BGScrollerScript mgScroller;
	private Platformer2DUserControl userControl;
	private PlatformerCharacter2D character;
	private HUDScript hud;
	private UserInputScript userInput;
	private GoogleAdsScript googleadsscript;
	/// <summary>
	/// Best score, read from the HUD in Start and raised in GameOver when a run beats it.
	/// </summary>
	private int hiScore;
	public AudioClip gamestartSound;
	public GameObject SoundManager;
	SoundManagerScript sms;
	private bool isMuted;
	public const int NOTSTARTED = 0;
	public const int STARTED = 1;
	public const int GAMEOVER = 2;
	private int currentScore;
	/// <summary>
	/// LevelUp compares against this, so each level is applied only once.
	/// </summary>
	private int currentLevel = 1;
	/// <summary>
	/// Added to STARTSPEED at 0.1 for each level above 1; for example, level 4 gives 9.8 + 0.3 =
	/// 10.1.
	/// </summary>
	private float speedBonus;
	public GameObject princess;
	public GameObject princessParent;
	Animator princessAnimator;
	public GameObject speechbubble;
	public GameObject player;
	public GameObject camera;
	private const string MUTEDKEY = "MUTED";
	/// <summary>
	/// Static, so the count is shared by every instance and kept across scene loads.
	/// </summary>
	static int gamesPlayed = 0;
	/// <summary>
	/// RestartGame shows an interstitial when gamesPlayed is a multiple of this.
	/// </summary>
	private const int ADFREQUENCY = 5;
	/// <summary>
	/// Points per level; AddScore levels up each time the score reaches a multiple of it.
	/// </summary>
	private const int LEVELUPFREQUENCY = 10;
	private const float STARTSPEED = 9.8f;
	private const string androidURL = "https://play.google.com/store/apps/details?id=com.melbetra.savetheprincess";
	private string downloadURL = "market://details?id=com.melbetra.savetheprincess";
	public const string level1 = "NOOB";
	public const string level2 = "APPRENTICE";
	public const string level3 = "JOURNEYMAN";
	public const string level4 = "KNIGHT";
	public const string level5 = "PALADIN";
	public const string level6 = "WARRIOR";
	public const string level7 = "MASTER";
	public const string level8 = "GRANDMASTER";
	public const string level9 = "HERO";
	public const string level10 = "LEGEND";
	public const string level11 = "GOD";
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	private const string TWITTER_URL = "http://twitter.com/share";
	/// <summary>
	/// Achievement IDs that SubmitAchievements picks from, one for each 10-point band of the score.
	/// </summary>
	private const string achievementGod = "YOUR_ACHIEVEMENT_GOD_ID";
	private const string achievementLegend = "YOUR_ACHIEVEMENT_LEGEND_ID";
	private const string achievementHero = "YOUR_ACHIEVEMENT_HERO_ID";
	private const string achievementGrandmaster = "YOUR_ACHIEVEMENT_GRANDMASTER_ID";
	private const string achievementMaster = "YOUR_ACHIEVEMENT_MASTER_ID";
	private const string achievementWarrior = "YOUR_ACHIEVEMENT_WARRIOR_ID";
	private const string achievementPaladin = "YOUR_ACHIEVEMENT_PALADIN_ID";
	private const string achievementKnight = "YOUR_ACHIEVEMENT_KNIGHT_ID";
	private const string achievementJourneyman = "YOUR_ACHIEVEMENT_JOURNEYMAN_ID";
	private const string achievementApprentice = "YOUR_ACHIEVEMENT_APPRENTICE_ID";
	private const string achievementNoob = "YOUR_ACHIEVEMENT_NOOB_ID";
	private const string leaderboard = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Caches references before any Start runs, so Init and the public methods can use them. The
	/// scene must have these objects assigned, an object tagged GroundSpawner, and these components
	/// on the main camera.
	/// </summary>
	void Awake()
	{
		bgScroller = Background.GetComponent<BGScrollerScript>();
		mgScroller = MidGround.GetComponent<BGScrollerScript>();
		groundSpawnerScript = GameObject.FindGameObjectWithTag("GroundSpawner").GetComponent<GroundSpawn>();
		BGMusicManagerScript = BGMusicManager.GetComponent<BGMusicScript>();
		sms = SoundManager.GetComponent<SoundManagerScript>();
		princessAnimator = princessParent.GetComponent<Animator>();
		userControl = player.GetComponent<Platformer2DUserControl>();
		character = player.GetComponent<PlatformerCharacter2D>();
		googleadsscript = Camera.main.GetComponent<GoogleAdsScript>();
		hud = Camera.main.GetComponent<HUDScript>();
		userInput = Camera.main.GetComponent<UserInputScript>();
		
		// GetInt returns 0 for a missing key, so a first launch starts unmuted.
		isMuted = PlayerPrefs.GetInt(MUTEDKEY) == 1;
	}

	/// <summary>
	/// Mutes effects and music and saves the choice, so later Init calls and launches keep it; the
	/// button swap shows Unmute in place of Mute.
	/// </summary>
	public void Mute(){
		sms.Mute();
		BGMusicManagerScript.Mute();
		PlayerPrefs.SetInt(MUTEDKEY,1);
		MuteButton.SetActive(false);
		UnmuteButton.SetActive(true);
		isMuted = true;
	}
	
	public void Unmute(){
		sms.Unmute();
		BGMusicManagerScript.Unmute();
		PlayerPrefs.SetInt(MUTEDKEY,0);
		MuteButton.SetActive(true);
		UnmuteButton.SetActive(false);
		isMuted = false;
	}
	
	/// <summary>
	/// Resets to the menu state: the menu canvas is on, the game and game-over canvases are off,
	/// the level is 1 with base speed and music pitch 1, and the saved mute choice is applied
	/// again. It also increments gamesPlayed, so every pass through the menu is counted.
	/// </summary>
	private void Init()
	{
		gamesPlayed++;
		gameState = NOTSTARTED;
		currentLevel = 1;
		speechbubble.SetActive (false);
		GameCanvas.SetActive(false);
		MenuCanvas.SetActive(true);
		GameOverCanvas.SetActive(false);
		BGMusicManagerScript.PlayBackgroundMusic();
		BGMusicManagerScript.SetBGMusicPitch(1.0f);
		
		//CALCULATE SPEED
		speedBonus = (currentLevel == 0) ? 0.0f : (currentLevel-1) * 0.1f;

		character.SetMaxSpeed(STARTSPEED + speedBonus);
		
		// The level-1 look is only queued; the character applies it once its animator reaches
		// Idle.
		character.SwitchLevel(1);
		if (isMuted) {
			MuteButton.SetActive(false);
			UnmuteButton.SetActive(true);
			sms.Mute();
			BGMusicManagerScript.Mute();
		} else {
			MuteButton.SetActive(true);
			UnmuteButton.SetActive(false);
			sms.Unmute();
			BGMusicManagerScript.Unmute();
		}
	}

	// Use this for initialization
	void Start ()
	{
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;

		// Activate the Google Play Games platform
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		#region Social
		// The best score is read before sign-in, so the callback submits the stored value.
		hiScore = hud.GetHiScore();
		// The callback runs when sign-in finishes; on success the stored best is reported again.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				SaveAndSubmitScores(hiScore);
			}
		});


		
		#endregion
		
		// Start runs after every Awake in the scene, so the cached components already exist here.
		Init();
	}
	
	public void ShowAd() {
		googleadsscript.ShowInterstitial();
	}
	
	public int GetGamesPlayed() {
		return gamesPlayed;	
	}
	
	/// <summary>
	/// Applies a new level once. Max speed rises by 0.1 and music pitch by 0.01 per level; level 3
	/// gives speed 10.0 and pitch 1.03. The speech bubble shows on even levels, the level-up sound
	/// and animation play, and the character's new look is queued.
	/// </summary>
	private void LevelUp(int level) {
		if (currentLevel != level) {
			speedBonus = (level-1) * 0.1f;
			character.SetMaxSpeed(STARTSPEED + speedBonus);
			BGMusicManagerScript.SetBGMusicPitch(1 + level * 0.01f);
			if (level % 2 == 0) {
				StartCoroutine(ShowSpeechBubble(2.0f));
			}
			currentLevel = level;
			sms.PlayLevelUpSound();
			LevelUpObj.GetComponent<Animator>().SetTrigger("Show");
			character.SwitchLevel(level);
		}
	}

	public int GetGameState ()
	{
		return gameState;
	}

	public void AddScore ()
	{
		// The HUD keeps the running score; the text and its shadow are kept identical.
		currentScore = hud.IncreaseScore(1);
		currentScoreText.text = string.Empty + currentScore;
		currentScoreShadow.text = currentScoreText.text;
		sms.PlayPointSound();
		// A score of 10 gives level 2, 20 gives level 3, and so on; the non-zero test keeps a
		// score of 0 from matching.
		if ((currentScore % LEVELUPFREQUENCY == 0) && (currentScore != 0)) {
			LevelUp((currentScore/LEVELUPFREQUENCY)+1);
		}
	}

	public void RestartGame ()
	{
		// The count is tested before Init increments it. After the first Init sets it to 1, the
		// fifth, tenth and later multiples of five restarts show an ad.
		if (gamesPlayed % ADFREQUENCY == 0) {
			ShowAd();
		}
		
		Init();
		// Init resets the level but not the score, so the score is cleared here.
		currentScore = 0;
		currentLevel = 1;
		
		currentScoreText.text = string.Empty + currentScore;
		currentScoreShadow.text = currentScoreText.text;
		
		groundSpawnerScript.Restart();
		hud.Restart();
		princessAnimator.SetTrigger("Reset");
		player.transform.position = new Vector3(0,0,-9);
		// Rebind returns the player's Animator to its defaults, clearing the dead pose.
		player.GetComponent<Animator>().Rebind();
		
		// The body was made kinematic on death; this hands it back to physics.
		player.transform.GetComponent<Rigidbody2D>().isKinematic = false;
		player.GetComponent<Platformer2DUserControl>().Restart();
		bgScroller.Restart();
		mgScroller.Restart();
		
		//choose randomly the background image
		int i = UnityEngine.Random.Range(0,bgScroller.materials.Length);
		bgScroller.SetMaterial(i);
		mgScroller.SetMaterial(i);
		
		camera.GetComponent<CameraRunnerScript>().RestartCamera();

	}
	
	public void Collide(){
		sms.PlayCollision();
		
		GameOver();
	}

	/// <summary>
	/// Acts only when not already STARTED. It hides the menu, starts spawning, lets the character
	/// take swipes and sets the princess running.
	/// </summary>
	public void StartGame ()
	{
		if (GetGameState() != STARTED) {
			gameState = STARTED;
			MenuCanvas.SetActive(false);
			GameCanvas.SetActive(true);
			
			groundSpawnerScript.Begin();
			
			userControl.startListening();
			princessAnimator.SetBool("Runaway", true);
			currentScoreText.enabled = true;
			currentScoreShadow.enabled = true;
		}
	}
	
	IEnumerator ShowSpeechBubble(float seconds)
	{
		speechbubble.SetActive(true);
		yield return new WaitForSeconds(seconds);	
		speechbubble.SetActive(false);
	}
	
	public void SaveAndSubmitScores(int score){
		SubmitLeaderboard(score);
		SubmitAchievements(score);
	}
	
	IEnumerator GameOverPause(float seconds)
	{
		userInput.StopListening();
		yield return new WaitForSeconds(seconds);
		userInput.StartListening();
	}

	/// <summary>
	/// The state guard makes a second call do nothing, for example when Collide and the destroyer
	/// trigger both fire. The run's score is then compared with the best.
	/// </summary>
	public void GameOver ()
	{
		if (GetGameState() != GAMEOVER) {
			gameState = GAMEOVER;
			sms.PlayGameOverSound();
			princessAnimator.SetBool("Runaway", false);
			bgScroller.Stop();
			mgScroller.Stop();
			
			StartCoroutine(GameOverPause(0.3f));
			
			GameOverCanvas.SetActive(true);
			GameCanvas.SetActive(false);
			speechbubble.gameObject.SetActive(false);
			
			userControl.stopListening();
			groundSpawnerScript.End();
			hud.End();
			BGMusicManagerScript.StopBackgroundMusic();
			
			// A new best is reported to the leaderboard and achievements at once.
			if (currentScore > hiScore) {
				hiScore = currentScore;
				sms.PlayNewBestSound();
				hud.ShowNewBest();
				SaveAndSubmitScores(hiScore);
			}

		}
	}
	
	public void RateApp()
	{
		Application.OpenURL(downloadURL);	
	}
	
	private void SubmitLeaderboard(int score)
	{
		// post to leader board
		Social.ReportScore(score,leaderboard, (bool success) => {
		// handle success or failure
		});

	}
	
	/// <summary>
	/// Reports a single achievement at 100%, chosen by the highest band the score is above. Over
	/// 100 gives God, 91–100 Legend, down to 11–20 Apprentice, and 10 or less Noob; for example, 45
	/// gives Paladin.
	/// </summary>
	private void SubmitAchievements(int score){
		
		string achievement = achievementNoob;
		if (score > 100){
			 achievement = achievementGod;
		} else if (score > 90){
			 achievement = achievementLegend;
		} else if (score > 80){
			 achievement = achievementHero;
		} else if (score > 70){
			 achievement = achievementGrandmaster;
		} else if (score > 60){
			 achievement = achievementMaster;
		} else if (score > 50){
			 achievement = achievementWarrior;
		} else if (score > 40){
			 achievement = achievementPaladin;
		} else if (score > 30){
			 achievement = achievementKnight;
		} else if (score > 20){
			 achievement = achievementJourneyman;
		} else if (score > 10){
			 achievement = achievementApprentice;
		}
		Social.ReportProgress(achievement, 100.0f, (bool success) => {
			// handle success or failure
		});
	}
	
	public void ShowAchievements() {
		Social.ShowAchievementsUI();
	}
	
	public void ShowLeaderboard() {
		Social.ShowLeaderboardUI();
	}
	
	/// <summary>
	/// Picks a line by the 10-point band of the current score (35 gives the fourth line), appends
	/// the score, and opens a Twitter share page with the text and link escaped.
	/// </summary>
	public void ShareToTwitter() {
		string title = string.Empty;
		if (currentScore < 10){
			title = "OMG! This game is ridiculous!";
		} else if (currentScore < 20){
			title = "I hate this game...";
		} else if (currentScore < 30){
			title = "Rocking this game, baby.";
		} else if (currentScore < 40){
			title = "Why you go missing, princess?!";
		} else if (currentScore < 50){
			title = "Kicking ass and taking names!";
		} else if (currentScore < 60){
			title = "Woooop!!";
		} else if (currentScore < 70){
			title = "Whaaaaat!!! NOOOOOO!";
		} else if (currentScore < 80){
			title = "Almost beat this game!";
		} else if (currentScore < 90){
			title = "SO CLOSE!";
		} else if (currentScore < 100){
			title = "I'm a LEGEND!";
		} else {
			title = "I AM GOD!!!";
		}
		title = title + " I scored "+currentScore+" on SaveThePrincess. Get it here:";
		string link = androidURL;
		string hashtags ="SaveThePrincess,indiegames,indiedev";
		Application.OpenURL(TWITTER_URL + "?text=" + WWW.EscapeURL(title) + "&url=" + WWW.EscapeURL(link )+"&hashtags="+hashtags);
	}
	
	/// <summary>
	/// Builds a Facebook feed dialog URL with each value escaped except the app id, and opens it.
	/// </summary>
	public void ShareToFacebook()
	{
		string link = "http://www.facebook.com";
		string title = "Save The Princess";
		string message = "I just scored "+currentScore+" on Save The Princess!";
		string description = "Android: https://play.google.com/store/apps/details?id=com.melbetra.savetheprincess iOS: http://itunes.apple.com/app/id939334249";
		string picture = "http://melbetra.example/icon.png";
		string redirect_uri = "http://www.facebook.com";
		Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID + "&link=" + WWW.EscapeURL(link ) + "&name=" + WWW.EscapeURL(title) + "&caption=" + WWW.EscapeURL(message) + "&description=" + WWW.EscapeURL(description) + "&picture=" + WWW.EscapeURL(picture) + "&redirect_uri=" + WWW.EscapeURL(redirect_uri));
	}
}

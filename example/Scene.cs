using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the game's scene would hold, laid out by the host: the objects that the scripts look up, with
/// their scripts and the values a scene sets on them. Art and sound are blank placeholders named after
/// what they are. It also turns a player's actions into the input, collisions and clicks that the
/// engine would deliver.
/// </summary>
public class Scene
{
	public const int GroundLayer = 8;
	public GameObject controller, mainCamera, hero, spawner, destroyer, menuCanvas, gameCanvas, gameOverCanvas;
	public GameObject background, midground, levelUp, princessParent, speechbubble, title, jumpInstructions, rollInstructions;
	public GameControllerScript game;
	public Text score, scoreShadow, hiscore, finalScore, best, newBest;
	public CircleCollider2D heroCollider;
	public readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	private readonly Dictionary<string, string> clicks = new Dictionary<string, string>();
	private static readonly string[] skins = { "noob", "apprentice", "knight", "yellow", "purple", "brown", "blue", "master", "grandmaster", "gray", "god" };

	/// <summary>
	/// Lays out a fresh scene and runs its first frames.
	/// </summary>
	public static Scene Load()
	{
		Engine.Clear();
		Scene scene = new Scene();
		scene.Build();
		scene.Frames(3);
		return scene;
	}

	private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	private static T Blank<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	private static Text MakeText(string name, GameObject canvas, float y)
	{
		return Make(name, canvas, 0, y).AddComponent<Text>();
	}

	private static GameObject Piece(string tag, float width, float height, int layer)
	{
		GameObject piece = Make(tag, null, -100, -100, tag);
		piece.layer = layer;
		piece.AddComponent<SpriteRenderer>().bounds = new Bounds { size = new Vector3(width, height, 0) };
		piece.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return piece;
	}

	private GameObject Button(string name, GameObject canvas, float x, float y, string click)
	{
		GameObject button = Make(name, canvas, x, y, "Button");
		button.AddComponent<SpriteRenderer>().material = Blank<Material>(name);
		button.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
		button.AddComponent<ButtonScript>();
		buttons[name] = button;
		clicks[name] = click;
		return button;
	}

	private static Material[] Materials(string name)
	{
		return new[] { 1, 2, 3 }.Select(i => Blank<Material>(name + " " + i)).ToArray();
	}

	private static GameObject Scroller(string name, float speed)
	{
		GameObject layer = Make(name);
		BGScrollerScript scroller = layer.AddComponent<BGScrollerScript>();
		scroller.speed = speed;
		scroller.materials = Materials(name);
		layer.AddComponent<Renderer>().material = scroller.materials[0];
		return layer;
	}

	/// <summary>
	/// Made in an order in which what the game controller reads in its Start has started before it.
	/// </summary>
	private void Build()
	{
		GameObject sound = Make("SoundManager");
		sound.AddComponent<AudioSource>();
		SoundManagerScript sms = sound.AddComponent<SoundManagerScript>();
		sms.collisionSound = Blank<AudioClip>("collision");
		sms.pointSound = Blank<AudioClip>("point");
		sms.levelUpSound = Blank<AudioClip>("levelup");
		sms.gameOverSound = Blank<AudioClip>("gameover");
		sms.newBestSound = Blank<AudioClip>("newbest");
		sms.jumpSound = Blank<AudioClip>("jump");
		sms.rollSound = Blank<AudioClip>("roll");
		GameObject music = Make("BGMusicManager");
		music.AddComponent<AudioSource>().clip = Blank<AudioClip>("music");
		music.AddComponent<BGMusicScript>();

		menuCanvas = Make("MenuCanvas");
		gameCanvas = Make("GameCanvas");
		gameOverCanvas = Make("GameOverCanvas");
		title = Make("Title", menuCanvas, 0, 450);
		jumpInstructions = Make("JumpInstructions", menuCanvas, -300, -150);
		rollInstructions = Make("RollInstructions", menuCanvas, 300, -150);
		hiscore = MakeText("HiscoreText", menuCanvas, 300);
		score = MakeText("ScoreText", gameCanvas, 400);
		scoreShadow = MakeText("ScoreShadow", gameCanvas, 400);
		score.text = scoreShadow.text = "0";
		finalScore = MakeText("FinalScore", gameOverCanvas, -150);
		best = MakeText("BestScore", gameOverCanvas, -220);
		newBest = MakeText("NewBest", gameOverCanvas, -220);
		Button("mute", menuCanvas, -300, -380, "Mute");
		Button("unmute", menuCanvas, -300, -380, "Unmute");
		Button("achievements", menuCanvas, -100, -380, "ShowAchievements");
		Button("leaderboard", menuCanvas, 100, -380, "ShowLeaderboard");
		Button("facebook", gameOverCanvas, -200, 150, "ShareToFacebook");
		Button("twitter", gameOverCanvas, 0, 150, "ShareToTwitter");
		Button("rate", gameOverCanvas, 200, 150, "RateApp");

		hero = Make("Hero", null, 0, 0, "Player");
		hero.transform.position = new Vector3(0, 0, -9);
		hero.AddComponent<Animator>().runtimeAnimatorController = Blank<RuntimeAnimatorController>(skins[0]);
		hero.AddComponent<Rigidbody2D>();
		heroCollider = hero.AddComponent<CircleCollider2D>();
		PlatformerCharacter2D character = hero.AddComponent<PlatformerCharacter2D>();
		foreach (string skin in skins) {
			typeof(PlatformerCharacter2D).GetField(skin).SetValue(character, Blank<RuntimeAnimatorController>(skin));
		}
		// A private serialized field, set as the scene loader sets it.
		typeof(PlatformerCharacter2D).GetField("whatIsGround", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(character, (LayerMask)(1 << GroundLayer));
		character.whiteflashGM = Make("WhiteFlash");
		character.whiteflashGM.AddComponent<GUITexture>().enabled = false;
		Platformer2DUserControl userControl = hero.AddComponent<Platformer2DUserControl>();
		userControl.minSwipeDistY = 50;
		userControl.minSwipeDistX = 50;
		Make("GroundCheck", hero, 0, -1);
		Make("CeilingCheck", hero, 0, 1);

		mainCamera = Make("Main Camera", null, 2, 0, "MainCamera");
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<PlayerPrefManager>();
		HUDScript hud = mainCamera.AddComponent<HUDScript>();
		hud.finalscore = finalScore;
		hud.bestScore = best;
		hud.newBest = newBest;
		hud.hiscoretext = hiscore;
		mainCamera.AddComponent<UserInputScript>();
		mainCamera.AddComponent<GoogleAdsScript>();
		mainCamera.AddComponent<CameraRunnerScript>().player = hero.transform;
		UIFixerScript fixer = mainCamera.AddComponent<UIFixerScript>();
		fixer.AchievementButton = buttons["achievements"];
		fixer.LeaderboardButton = buttons["leaderboard"];
		fixer.MuteButton = buttons["mute"];
		fixer.UnmuteButton = buttons["unmute"];
		fixer.FBButton = buttons["facebook"];
		fixer.TwitterButton = buttons["twitter"];
		fixer.RateButton = buttons["rate"];
		fixer.RollInstructions = rollInstructions;
		fixer.JumpInstructions = jumpInstructions;
		fixer.FinalScore = finalScore;
		fixer.BestScore = best;
		fixer.NewBest = newBest;
		fixer.Title = title;

		spawner = Make("GroundSpawner", null, 0, -3, "GroundSpawner");
		GameObject holeground = Piece("holeground", 4, 4, GroundLayer);
		holeground.AddComponent<PointDetectScript>();
		GameObject pipe = Piece("Pipe", 1, 4, 0);
		pipe.AddComponent<ObstacleScript>();
		pipe.AddComponent<PointDetectScript>();
		spawner.AddComponent<GroundSpawn>().obj = new[] { Piece("flatground", 4, 4, GroundLayer), holeground, pipe };
		destroyer = Make("Destroyer", mainCamera, -15, 0);
		destroyer.AddComponent<DestroyerScript>().GroundSpawnObj = spawner;

		controller = Make("GameController", null, 0, 0, "GC");
		game = controller.AddComponent<GameControllerScript>();
		game.MenuCanvas = menuCanvas;
		game.GameCanvas = gameCanvas;
		game.GameOverCanvas = gameOverCanvas;
		game.LevelUpObj = levelUp = Make("LevelUp", gameCanvas);
		levelUp.AddComponent<Animator>();
		game.Background = background = Scroller("Background", 0.01f);
		game.MidGround = midground = Scroller("MidGround", 0.02f);
		game.MuteButton = buttons["mute"];
		game.UnmuteButton = buttons["unmute"];
		game.currentScoreText = score;
		game.currentScoreShadow = scoreShadow;
		game.BGMusicManager = music;
		game.SoundManager = sound;
		game.princessParent = princessParent = Make("PrincessParent");
		princessParent.AddComponent<Animator>();
		game.speechbubble = speechbubble = Make("SpeechBubble");
		game.player = hero;
		game.camera = mainCamera;
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	private static void Touch(TouchPhase phase, Vector2 at)
	{
		Input.touches = new[] { new Touch { phase = phase, position = at } };
		Engine.Frame();
		Input.Clear();
	}

	public void Tap()
	{
		Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Touch(TouchPhase.Began, at);
		Touch(TouchPhase.Ended, at);
	}

	/// <summary>
	/// A swipe of dy pixels: up when positive, down when negative.
	/// </summary>
	public void Swipe(float dy)
	{
		Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 to = new Vector2(from.x, from.y + dy);
		Touch(TouchPhase.Began, from);
		Touch(TouchPhase.Moved, to);
		Touch(TouchPhase.Ended, to);
	}

	/// <summary>
	/// A touch on a shown button: selected in the event system, the mouse goes down on it, its click's
	/// method is called, then the touch ends. False when the button is not shown.
	/// </summary>
	public bool Press(string name)
	{
		GameObject button = buttons[name];
		if (!button.activeInHierarchy) {
			return false;
		}
		Vector2 at = Camera.main.WorldToScreenPoint(button.transform.position);
		EventSystem.current.SetSelectedGameObject(button);
		Input.mousePosition = at;
		Input.mouseButtonDown = true;
		Touch(TouchPhase.Began, at);
		controller.SendMessage(clicks[name], null);
		Touch(TouchPhase.Ended, at);
		EventSystem.current.SetSelectedGameObject(null);
		return true;
	}

	public void Back()
	{
		Input.keyDown = KeyCode.Escape;
		Engine.Frame();
		Input.Clear();
	}

	/// <summary>
	/// Live pieces with one of the tags, leftmost first: not the templates or pooled pieces, which wait
	/// off screen.
	/// </summary>
	public IEnumerable<GameObject> Live(params string[] tags)
	{
		return tags.SelectMany(GameObject.FindGameObjectsWithTag).Where(g => g.transform.position.y > -50).OrderBy(g => g.transform.position.x);
	}

	/// <summary>
	/// The leftmost live piece that fits, after passing ground (as the run would) until one is there.
	/// </summary>
	private GameObject Ahead(System.Func<GameObject, bool> fits)
	{
		for (int i = 0; i < 5 && !Live("flatground", "holeground", "Pipe").Any(fits); i++) {
			Pass();
		}
		return Live("flatground", "holeground", "Pipe").FirstOrDefault(fits);
	}

	/// <summary>
	/// The hero leaves a live point trigger.
	/// </summary>
	public bool Point()
	{
		GameObject trigger = Ahead(g => g.GetComponent<PointDetectScript>() != null);
		trigger?.SendMessage("OnTriggerExit2D", heroCollider);
		return trigger != null;
	}

	/// <summary>
	/// The hero runs into a live pipe: both get the collision.
	/// </summary>
	public bool Pipe()
	{
		GameObject pipe = Ahead(g => g.tag == "Pipe");
		if (pipe != null) {
			hero.SendMessage("OnCollisionEnter2D", new Collision2D(pipe.GetComponent<Collider2D>()));
			pipe.SendMessage("OnCollisionEnter2D", new Collision2D(heroCollider));
		}
		return pipe != null;
	}

	public void Fall()
	{
		destroyer.SendMessage("OnTriggerEnter2D", heroCollider);
	}

	/// <summary>
	/// The hero runs one piece's width on, as the run would carry him, and the leftmost live ground
	/// piece, with a pipe on it, enters the destroyer.
	/// </summary>
	public void Pass()
	{
		GameObject ground = Live("flatground", "holeground").First();
		hero.transform.position += new Vector3(ground.GetComponent<SpriteRenderer>().bounds.size.x, 0, 0);
		foreach (GameObject piece in Live("Pipe").Where(p => p.transform.position.x == ground.transform.position.x).Prepend(ground).ToArray()) {
			destroyer.SendMessage("OnTriggerEnter2D", piece.GetComponent<Collider2D>());
		}
	}

	public string Describe()
	{
		string shown = menuCanvas.activeSelf ? "menu" : gameCanvas.activeSelf ? "game" : gameOverCanvas.activeSelf ? "game over" : "none";
		string lines = "screen: " + shown + " | score " + score.text + " | " + hiscore.text.Replace("\n", " ");
		if (gameOverCanvas.activeSelf) {
			lines += " | " + finalScore.text + " | " + best.text + (newBest.enabled ? " | NEW BEST" : "");
		}
		lines += "\nbuttons: " + (buttons["mute"].activeSelf ? "mute" : "unmute");
		return lines + "\nhero: velocity " + hero.GetComponent<Rigidbody2D>().velocity + ", skin " + hero.GetComponent<Animator>().runtimeAnimatorController.name;
	}
}

/*
 * Builds the game's objects, wires their fields and then calls Host.Load, so Awake and OnEnable
 * see every field already set. Run turns each typed line into input, a collision or a direct call,
 * and advances game time in frames of a sixtieth of a second through Host.Frame. Prefab makes
 * templates kept out of Host.objects, so they get no life cycle and Show skips them. Show prints
 * the state of each active object.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the scene file would hold it, with the fields wired as the
/// Inspector would, and the player's actions as typed commands. The program and the tests load it.
/// </summary>
public class GameScene
{
	public const string Commands = "commands: wait S | key left|right | swipe left|right|up [PIXELS] | click left|right|store|back | hit TAG | leave TAG | spawn | newkey X Y Z | show";
	const float frameLength = 1f / 60;

	public readonly GameObject player, spawner, spectator, splashController, splashScreen, fadePanel, soundManager,
		leaderboardManager, adsManager, mainMenu, storeMenu, gameView, gameOverMenu;

	/// <param name="keyboard">Swipe2 drives the player from the arrow keys, and Swipe's own frame
	/// update is off (Swipe stays for its collisions).</param>
	public GameScene(bool keyboard)
	{
		// Reset comes first because each new GameObject adds itself to Host.objects, and objects
		// from an earlier scene would otherwise stay and be woken.
		Host.Reset();
		mainMenu = new GameObject("MainMenu");
		storeMenu = new GameObject("StoreMenu");
		var store = storeMenu.AddComponent<StoreMenu>();
		store.mainMenu = mainMenu;
		store.storeMenu = storeMenu;
		// Inactive at Load, so StoreMenu is not woken then; a later SetActive(true) wakes it
		// because the scene is loaded by that time.
		storeMenu.SetActive(false);
		gameView = new GameObject("GameView");
		gameOverMenu = new GameObject("GameOverMenu");
		gameOverMenu.SetActive(false);

		player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animation>().Play("run");
		player.AddComponent<PlayerMove>();
		var swipe = player.AddComponent<Swipe>();
		swipe.player = player.transform;
		swipe.playerObj = player;
		swipe.gameView = gameView;
		swipe.gameOverMenu = gameOverMenu;
		if (keyboard)
		{
			// Host.Collide sends to disabled behaviours too, so Swipe still gets its collisions.
			swipe.enabled = false;
			player.AddComponent<Swipe2>().player = player;
		}

		spawner = new GameObject("Spawner");
		var spawn = spawner.AddComponent<SpawnObstacles>();
		spawn.player = player;
		spawn.Coins = new[] { Prefab("Coin", 1), Prefab("BigCoin", 1) };
		spawn.key = Prefab("Key", 1);
		spawn.Obstacles = new[] { Prefab("Barrier", 0, "obstacles"), Prefab("Car", 0, "obstacles") };

		spectator = new GameObject("Spectator");
		spectator.AddComponent<Animator>();
		spectator.AddComponent<SpectatorsAnimation>();

		soundManager = new GameObject("SoundManager");
		var sound = soundManager.AddComponent<SoundManager>();
		sound.backgroundAudioSource = soundManager.AddComponent<AudioSource>();
		sound.backgroundMusic = new[] { new AudioClip { name = "MainMenuMusic" } };
		leaderboardManager = new GameObject("LeaderboardManager") { tag = "LeaderboardManager" };
		leaderboardManager.AddComponent<LeaderboardManager>();
		adsManager = new GameObject("AdsManager") { tag = "AdsManager" };
		adsManager.AddComponent<AdsManager>();

		splashScreen = new GameObject("SplashScreen");
		fadePanel = new GameObject("FadePanel");
		fadePanel.AddComponent<Image>().color = new Color(0, 0, 0, 1);
		splashController = new GameObject("SplashController");
		var splash = splashController.AddComponent<SplashControllerScript>();
		splash.splashScreen = splashScreen;
		splash.logoImage = splashScreen.AddComponent<Image>();
		splash.logoFrames = Enumerable.Range(0, 4).Select(i => new Sprite { name = "Logo" + i }).ToArray();
		splash.fadePanel = fadePanel;
		splash.splashAudioSource = splashController.AddComponent<AudioSource>();
		splash.splashAudioSource.clip = new AudioClip { name = "SplashSound" };
		splash.soundManager = soundManager;

		// Must follow all wiring, since Load sends Awake and OnEnable to every object that is
		// active at this point.
		Host.Load();
	}

	/// <summary>
	/// An object kept out of the scene: a template for copies, or what the player runs into.
	/// </summary>
	static GameObject Prefab(string name, float height, string tag = "Untagged")
	{
		var prefab = new GameObject(name) { tag = tag };
		prefab.transform.position = new Vector3(0, height, 0);
		// The constructor adds the object to the scene; removing it keeps it out of Frame and
		// Show.
		Host.objects.Remove(prefab);
		return prefab;
	}

	public void Wait(float seconds)
	{
		// The frame count is rounded: wait 1 gives 60 frames, wait 0.01 gives 0.6, rounded to 1
		// frame, and wait 0 gives none.
		for (int frame = 0; frame < Math.Round(seconds / frameLength); frame++)
			Host.Frame(frameLength);
	}

	void Touch(float x, float y, TouchPhase phase)
	{
		// Host.Frame clears input when it ends, so this touch lasts one frame.
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Host.Frame(frameLength);
	}

	/// <summary>
	/// Runs one command: an action that Unity's input, physics or UI would deliver. False when the
	/// line is not a command; a FormatException when a number in it is not one.
	/// </summary>
	public bool Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return false;
		string argument = words.Length > 1 ? words[1] : "";
		float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
		// For key, swipe and click the case is chosen by the first argument, and for all other
		// commands by the argument count: "newkey 1 2 3" becomes "newkey 3", "hit Car" becomes
		// "hit 1", and a bare "wait" becomes "wait 0", which falls to default.
		switch (words[0] + " " + (words[0] is "key" or "swipe" or "click" ? argument : (words.Length - 1).ToString()))
		{
			case "wait 1":
				Wait(Number(1));
				break;
			case "key left":
			case "key right":
				var key = argument == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow;
				// Down and up need separate frames, because each frame clears the key sets.
				Input.keysDown.Add(key);
				Host.Frame(frameLength);
				Input.keysUp.Add(key);
				Host.Frame(frameLength);
				break;
			case "swipe left":
			case "swipe right":
			case "swipe up":
				// The swipe goes from (500, 500) by the given pixels, 100 by default: "swipe up
				// 40" ends at (500, 540).
				float pixels = words.Length > 2 ? Number(2) : 100;
				float x = argument == "left" ? -pixels : argument == "right" ? pixels : 0;
				float y = argument == "up" ? pixels : 0;
				Touch(500, 500, TouchPhase.Began);
				Touch(500 + x, 500 + y, TouchPhase.Moved);
				Touch(500 + x, 500 + y, TouchPhase.Ended);
				break;
			case "click left":
				// Calls Swipe's methods directly, as a UI button would, with no input or frame.
				player.GetComponent<Swipe>().InitSwipe();
				player.GetComponent<Swipe>().MoveLeft();
				break;
			case "click right":
				player.GetComponent<Swipe>().InitSwipe();
				player.GetComponent<Swipe>().MoveRight();
				break;
			case "click store":
				storeMenu.SetActive(true);
				mainMenu.SetActive(false);
				break;
			case "click back":
				storeMenu.GetComponent<StoreMenu>().MainMenu();
				break;
			case "hit 1":
			case "leave 1":
				// The argument is both the name and the tag of a fresh object that is not in the
				// scene; "hit" sends OnCollisionEnter, and "leave" sends OnCollisionExit.
				Host.Collide(player, Prefab(argument, 0, argument), words[0] == "hit");
				break;
			case "spawn 0":
				spawner.GetComponent<SpawnObstacles>().ObstacleSpawner();
				break;
			case "newkey 3":
				// A word that is not a number throws a FormatException, which Run lets pass to its
				// caller.
				spawner.GetComponent<SpawnObstacles>().GenerateNewKey(new Vector3(Number(1), Number(2), Number(3)));
				break;
			case "show 0":
				Show();
				break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>
	/// What the screen would show: each active object, where it is and what it plays or shows.
	/// </summary>
	void Show()
	{
		Console.WriteLine($"time {Time.time:F2}");
		// Objects are listed in the order they were created; inactive objects and templates are
		// left out.
		foreach (var gameObject in Host.objects.Where(o => o.activeSelf))
		{
			string line = gameObject.name + " " + gameObject.transform.position;
			var animation = gameObject.GetComponent<Animation>();
			if (animation != null)
				line += " animation " + (animation.playing ?? "none");
			var animator = gameObject.GetComponent<Animator>();
			if (animator != null)
				line += " animator " + (animator.state ?? "none");
			var audio = gameObject.GetComponent<AudioSource>();
			if (audio != null)
				line += " audio " + audio.clip?.name + (audio.isPlaying ? " playing" : " stopped") + (audio.mute ? " muted" : "");
			var image = gameObject.GetComponent<Image>();
			if (image != null)
				line += $" image {image.sprite?.name ?? "none"} alpha {image.color.a:F2}";
			Console.WriteLine(line);
		}
	}
}

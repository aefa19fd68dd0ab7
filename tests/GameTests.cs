/*
 * Drives a GameScene through timed waits and typed commands, then asserts on the positions, active
 * flags, animation states and saved settings that result. Each test builds a new GameScene, and
 * the constructor points PlayerPrefs at a new temporary file, so settings such as Music and
 * GameOverCounter start unset. Spawned objects are found by the "(Clone)" suffix that
 * Object.Instantiate adds. Their positions are compared as sorted two-decimal strings, so the
 * order of spawning never matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each with a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// One sixtieth of a second, the smallest step the tests take. For example, 300 such waits make
	/// the five seconds behind the key test's frames % 300 check.
	/// </summary>
	const float frame = 1f / 60;
	/// <summary>
	/// Lane x values compared exactly with float equality: keyLanes for keys and obstacles,
	/// coinLanes for coin rows.
	/// </summary>
	static readonly float[] keyLanes = { -2.41f, 0.8f, 3.81f }, coinLanes = { 0.86f, -2.68f, 4.46f };

	public GameTests()
	{
		// xUnit makes a new instance for each test, so every test gets its own file. Read finds no
		// file, GetInt returns its default, and no SetInt reaches another test.
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	}

	/// <summary>
	/// Matches only names ending in a single "(Clone)", so the prefabs themselves are never
	/// counted.
	/// </summary>
	static List<GameObject> Clones(params string[] names) => Host.objects.Where(o => names.Any(n => o.name == n + "(Clone)")).ToList();

	/// <summary>
	/// Vector3.ToString rounds to two decimals, which hides float drift below 0.005; sorting the
	/// strings removes any dependence on spawn order.
	/// </summary>
	static List<string> Positions(IEnumerable<GameObject> objects) => objects.Select(o => o.transform.position.ToString()).OrderBy(p => p).ToList();

	/// <summary>
	/// The six opening coin rows, lifted 0.5 above the coin prefab's height of 1.
	/// </summary>
	static List<string> OpeningRows(float playerZ) =>
		new[] { (0.86f, 0f), (-2.68f, 0f), (4.46f, 0f), (-2.68f, 100f), (4.46f, 50f), (4.46f, 150f) }
			.SelectMany(row => Enumerable.Range(1, 5).Select(i => new Vector3(row.Item1, 1.5f, playerZ + row.Item2 + 10 * i).ToString())).OrderBy(p => p).ToList();

	/// <summary>
	/// Times the test covers: at 2.95 s the panel is opaque and silent; by 3.05 s sound plays; for
	/// 0.5 s the alpha drops every frame; at 6.95 s the splash still shows, by 7.05 s it is gone
	/// and menu music plays; by 8.05 s the fade panel is hidden and the leaderboard is ready.
	/// </summary>
	[Fact]
	public void SplashFadesTheLogoInThenOpensTheMainMenu()
	{
		var scene = new GameScene(false);
		var splash = scene.splashController.GetComponent<SplashControllerScript>();
		var fade = scene.fadePanel.GetComponent<Image>();
		var logo = scene.splashScreen.GetComponent<Image>();
		Assert.Equal(60, Application.targetFrameRate);
		scene.Wait(2.95f);
		Assert.False(scene.splashController.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, fade.color.a);
		Assert.Null(logo.sprite);

		scene.Wait(0.1f);
		Assert.True(scene.splashController.GetComponent<AudioSource>().isPlaying);
		for (int i = 0; i < 30; i++)
		{
			float alpha = fade.color.a;
			scene.Wait(frame);
			Assert.True(fade.color.a < alpha);
			// The logo index is (int)(Time.time * 15) wrapped by the frame count: at 3.2 s that is
			// frame 48 modulo the number of frames.
			Assert.Same(splash.logoFrames[(int)(Time.time * 15 % splash.logoFrames.Length)], logo.sprite);
		}

		scene.Wait(3.4f);
		Assert.True(scene.splashScreen.activeSelf);
		scene.Wait(0.1f);
		var music = scene.soundManager.GetComponent<AudioSource>();
		Assert.False(scene.splashScreen.activeSelf);
		Assert.True(music.isPlaying);
		Assert.Equal("MainMenuMusic", music.clip.name);
		Assert.True(scene.fadePanel.activeSelf);
		Assert.False(scene.leaderboardManager.GetComponent<LeaderboardManager>().ready);
		scene.Wait(1);
		Assert.False(scene.fadePanel.activeSelf);
		Assert.True(scene.leaderboardManager.GetComponent<LeaderboardManager>().ready);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void MusicIsMutedOnlyWhenTheUserTurnedItOff(int setting, bool muted)
	{
		// Saved before the scene is built, so its startup reads it. At 7.1 s the menu music has
		// started, as the splash test shows by 7.05 s.
		PlayerPrefs.SetInt("Music", setting);
		var scene = new GameScene(false);
		scene.Wait(7.1f);
		Assert.True(scene.soundManager.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(muted, scene.soundManager.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void EnableAndStartLayTheOpeningCoinRowsAheadOfThePlayer()
	{
		var scene = new GameScene(false);
		// One frame lets Start run. OpeningRows(0) expects 30 coins in six rows of five, 10 apart.
		scene.Wait(frame);
		Assert.Equal(OpeningRows(0), Positions(Clones("Coin", "BigCoin")));

		scene.Wait(2);
		var before = Clones("Coin", "BigCoin");
		// Turning the spawner off and on runs OnEnable again through SetActive and Host.Wake, so a
		// new set of rows is laid relative to the player's current z.
		scene.spawner.SetActive(false);
		scene.spawner.SetActive(true);
		Assert.Equal(OpeningRows(scene.player.transform.position.z), Positions(Clones("Coin", "BigCoin").Except(before)));
	}

	[Fact]
	public void KeysComeOnlyOnFiveSecondTicksAheadOfThePlayer()
	{
		var scene = new GameScene(false);
		var keys = new List<GameObject>();
		// 36000 frames are 600 s, so 120 five-second ticks. The upper bound of 119 requires that
		// at least one tick brings no key.
		for (int frames = 1; frames <= 36000; frames++)
		{
			scene.Wait(frame);
			var fresh = Clones("Key").Except(keys).ToList();
			if (fresh.Count == 0)
				continue;
			Assert.Single(fresh);
			Assert.Equal(1, frames % 300);
			var position = fresh[0].transform.position;
			Assert.Contains(position.x, keyLanes);
			Assert.Equal(1, position.y);
			// Compared to three decimals, because z comes from summed float steps.
			Assert.Equal(scene.player.transform.position.z + 10, position.z, 3);
			keys.AddRange(fresh);
		}
		Assert.InRange(keys.Count, 1, 119);
	}

	[Fact]
	public void GenerateNewKeyPutsOneKeyInALaneTenFurtherOn()
	{
		var scene = new GameScene(false);
		for (int i = 1; i <= 30; i++)
		{
			scene.Run("newkey 1 2 3");
			// Each command adds exactly one key, so the count equals the number of calls so far.
			Assert.Equal(i, Clones("Key").Count);
			var position = Clones("Key").Last().transform.position;
			Assert.Contains(position.x, new[] { -2.41f, 0.8f, 3.8f });
			Assert.Equal(2, position.y);
			Assert.Equal(13, position.z);
		}
	}

	[Fact]
	public void ObstacleSpawnerWaitsForTheIntervalThenLeavesALaneOpenOrLaysCoins()
	{
		var scene = new GameScene(false);
		scene.Wait(1);
		scene.Run("spawn");
		scene.Wait(0.5f);
		scene.Run("spawn");
		// Calls within the first interval add no obstacles; the 30 coins are the opening rows
		// alone.
		Assert.Empty(Clones("Barrier", "Car"));
		Assert.Equal(30, Clones("Coin", "BigCoin").Count);

		bool obstacles = false, coins = false;
		for (int i = 0; i < 30; i++)
		{
			// Each spawn is more than the 3 s interval after the one before; a second call at once
			// adds nothing.
			scene.Wait(3.1f);
			float playerZ = scene.player.transform.position.z;
			var before = Host.objects.ToList();
			scene.Run("spawn");
			scene.Run("spawn");
			var added = Host.objects.Except(before).ToList();
			// The obstacle case allows at most two obstacles in distinct lanes out of three, so
			// one lane always stays open.
			if (added.All(o => o.tag == "obstacles"))
			{
				obstacles = true;
				Assert.InRange(added.Count, 1, 2);
				Assert.All(added, o => Assert.Equal(playerZ + 10, o.transform.position.z, 3));
				Assert.Subset(keyLanes.ToHashSet(), added.Select(o => o.transform.position.x).ToHashSet());
				Assert.Equal(added.Count, added.Select(o => o.transform.position.x).Distinct().Count());
			}
			else
			{
				coins = true;
				Assert.Equal(5, added.Count);
				Assert.Equal(added, Clones("Coin", "BigCoin").Intersect(added));
				Assert.Single(added.Select(o => o.transform.position.x).Distinct(), x => coinLanes.Contains(x));
				Assert.All(added, o => Assert.Equal(1.5f, o.transform.position.y));
				// Rounding to three decimals absorbs float error in the offsets ahead of the
				// player.
				Assert.Equal(new[] { 20.0, 30, 40, 50, 60 }, added.Select(o => Math.Round(o.transform.position.z - playerZ, 3)));
			}
		}
		// The branch is random, so 30 rounds are needed to see both cases.
		Assert.True(obstacles && coins);
	}

	[Fact]
	public void SpectatorHoldsEachOfItsFourStatesForTenSeconds()
	{
		var scene = new GameScene(false);
		var animator = scene.spectator.GetComponent<Animator>();
		// Checks fall at 5, 15, 25, 35 and 45 s, mid-way through each 10 s state; the fifth check
		// wraps back to the first state.
		foreach (var state in new[] { "GrenadeThrow", "Idle_SexyDance", "Idle_CrossedArms", "Idle_HandOnHips", "GrenadeThrow" })
		{
			scene.Wait(5);
			Assert.Equal(state, animator.state);
			scene.Wait(5);
		}
	}

	[Fact]
	public void StoreBackButtonReturnsToTheMainMenu()
	{
		var scene = new GameScene(false);
		scene.Run("click store");
		scene.Run("click back");
		Assert.False(scene.storeMenu.activeSelf);
		Assert.True(scene.mainMenu.activeSelf);
	}

	[Fact]
	public void SwipesPastEightyPixelsChangeLaneOrJump()
	{
		var scene = new GameScene(false);
		Func<float> x = () => scene.player.transform.position.x;
		scene.Run("swipe left");
		scene.Wait(2);
		Assert.Equal(-2, x(), 2);
		scene.Wait(4);
		Assert.Equal(-5, x());
		scene.Run("swipe right 81");
		scene.Wait(6);
		Assert.Equal(0, x(), 3);

		// A distance of exactly 80 is below the threshold, so none of these three swipes moves or
		// jumps the player.
		scene.Run("swipe left 80");
		scene.Run("swipe right 80");
		scene.Run("swipe up 80");
		scene.Wait(1);
		Assert.Equal(0, x(), 3);
		Assert.Equal("run", scene.player.GetComponent<Animation>().playing);
		scene.Run("swipe up");
		Assert.Equal("jump_pose", scene.player.GetComponent<Animation>().playing);
		Assert.Equal(0, x(), 3);
		scene.Run("leave patch");
		Assert.Equal("run", scene.player.GetComponent<Animation>().playing);
	}

	[Fact]
	public void LaneButtonsCarryThePlayerOneLaneOverWhileItRuns()
	{
		foreach (var (button, side) in new[] { ("left", -1), ("right", 1) })
		{
			var scene = new GameScene(false);
			scene.Wait(1);
			var start = scene.player.transform.position;
			scene.Run("click " + button);
			scene.Wait(2);
			Assert.Equal(2 * side, scene.player.transform.position.x, 2);
			// At PlayerMove's default speed of 10, two seconds cover 20 along z, hence the bound
			// of 19.
			Assert.True(scene.player.transform.position.z > start.z + 19);
			while (side * scene.player.transform.position.x < 5)
				scene.Wait(frame);
			// The click came at 1 s, so reaching the outer lane takes about five seconds.
			Assert.InRange(Time.time - 1, 4.9f, 5.1f);
			scene.Wait(2);
			Assert.Equal(5 * side, scene.player.transform.position.x);
			Assert.Equal(start.y, scene.player.transform.position.y);
		}
	}

	[Fact]
	public void ObstacleHitEndsTheRunAndEverySecondGameOverShowsAnAd()
	{
		// Each round builds a new scene but the file stays the same, so GameOverCounter climbs
		// from 1 to 4 while the ad count restarts at 0; only even rounds show one ad.
		for (int gameOver = 1; gameOver <= 4; gameOver++)
		{
			var scene = new GameScene(false);
			scene.Wait(1);
			scene.Run("hit coin");
			Assert.False(scene.gameOverMenu.activeSelf);
			Assert.Equal(gameOver - 1, PlayerPrefs.GetInt("GameOverCounter", 0));

			scene.Run("hit obstacles");
			float z = scene.player.transform.position.z;
			Assert.Equal(scene.player.GetComponent<PlayerMove>().speed, z, 3);
			scene.Wait(1);
			Assert.Equal(z, scene.player.transform.position.z);
			Assert.True(scene.gameOverMenu.activeSelf);
			Assert.False(scene.gameView.activeSelf);
			Assert.False(scene.player.GetComponent<PlayerMove>().enabled);
			Assert.False(scene.player.GetComponent<Swipe>().enabled);
			Assert.Equal("idle", scene.player.GetComponent<Animation>().playing);
			Assert.Equal(gameOver, PlayerPrefs.GetInt("GameOverCounter", 0));
			Assert.Equal(gameOver % 2 == 0 ? 1 : 0, scene.adsManager.GetComponent<AdsManager>().interstitialsShown);
		}
	}

	[Fact]
	public void ArrowKeysMoveRightOnPressAndLeftOnRelease()
	{
		var scene = new GameScene(true);
		Func<float> x = () => scene.player.transform.position.x;
		scene.Run("key right");
		scene.Wait(0.5f);
		Assert.Equal(5, x(), 3);

		// Host.Frame clears these sets at its end, so keys added by hand apply only to the next
		// frame.
		Input.keysDown.Add(KeyCode.LeftArrow);
		Input.keysUp.Add(KeyCode.RightArrow);
		scene.Wait(0.5f);
		Assert.Equal(5, x(), 3);
		Input.keysUp.Add(KeyCode.LeftArrow);
		// One frame handles the left-key release before the half-second settle back to x 0.
		scene.Wait(frame);
		scene.Wait(0.5f);
		Assert.Equal(0, x(), 3);

		var body = scene.player.GetComponent<Rigidbody>();
		float velocity = body.velocity.z;
		scene.Wait(frame);
		// Rigidbody.AddForce adds to velocity, so forward speed keeps growing frame by frame.
		Assert.True(body.velocity.z > velocity);
	}
}

/*
 * Drives the game through the start's Load, Press and Frame calls and checks positions, texts and
 * the lines the stubs print. Capture swaps Console.Out so that each helper returns what the engine
 * and scripts printed. Load resets shared static state before a level is built. Put instantiates
 * from the runner's prefab fields, and Tagged reads the live scene sorted by z.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the start's own scenes frame by frame, as the start does.
public class GameTests {
	/// <summary>
	/// Restores the previous writer in finally, so a test that throws mid-frame still leaves later
	/// output on the console.
	/// </summary>
	static string Capture (Action action) {
		var was = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (was);
		}
		return output.ToString ();
	}

	/// <summary>
	/// Program, Engine, Application and PlayerPrefs are static and shared by all tests, so the quit
	/// flag and saved ints are reset before each level is built; Time.time is not reset. Returns
	/// null for the menu, which builds no runner.
	/// </summary>
	static karekterscripts Load (string level) {
		Application.quit = false;
		PlayerPrefs.ints.Clear ();
		Capture (() => Program.Load (level));
		return Program.runner;
	}

	/// <summary>
	/// Each call sets the tilt, so leaving it out means zero tilt, not the previous call's tilt.
	/// </summary>
	static string Play (int frames, float tilt = 0) {
		Input.acceleration = new Vector3 (tilt, 0, 0);
		return Capture (() => { for (int i = 0; i < frames; i++) Engine.Frame (); });
	}

	static string Press (string button) {
		return Capture (() => Program.Press (button));
	}

	/// <summary>
	/// The copy is in Engine.objects at once, but its scripts start on the next Frame; a default
	/// Quaternion gives zero angles.
	/// </summary>
	static Transform Put (Transform prefab, float x, float y, float z) {
		return GameObject.Instantiate (prefab, new Vector3 (x, y, z), new Quaternion ());
	}

	/// <summary>
	/// The start removed the prefabs from the scene, so only placed or spawned copies count;
	/// sorting by z lets callers use Single, Last and neighbour pairs.
	/// </summary>
	static Transform[] Tagged (string tag) {
		return Engine.objects.Where (g => g.tag == tag).Select (g => g.transform).OrderBy (t => t.position.z).ToArray ();
	}

	[Fact]
	public void RunGoesForwardByTimeStagesWithTheCameraOnZ () {
		var k = Load ("HareketSahnesi");
		var camera = GameObject.FindWithTag ("MainCamera").transform;
		Play (99, 1);
		Assert.Equal (40, k.transform.position.z, 3);
		Assert.Equal (29.6, camera.position.z, 3);
		Assert.Equal (0, camera.position.x);
		Assert.Equal ("5", k.timetext.text);
		k.time = 10.5f;
		Assert.Contains ("plays letsgo", Play (25));
		Assert.Equal (40, k.transform.position.z, 3);
		// Each pair is a run time and the z distance the runner is expected to cover in the one
		// frame played at that time.
		foreach (var (time, step) in new [] { (20f, 0.8f), (60, 1), (200, 1.5f), (300, 1.8f), (450, 2), (600, 2.5f) }) {
			k.time = time;
			var z = k.transform.position.z;
			Play (1);
			Assert.Equal (step, k.transform.position.z - z, 3);
		}
	}

	[Fact]
	public void SpawnsPickupsRarePickupsAndObstaclesInTheirOwnLanes () {
		var k = Load ("HareketSahnesi");
		var rare = Tagged ("Player").Single ();
		Assert.Equal ((2f, 50f), (rare.position.x, rare.position.z));
		Assert.InRange (k._PuanYaratPosiki - 50, 50, 200);
		Play (245);
		Assert.Empty (Tagged ("aslantag"));
		Play (10);
		var obstacle = Tagged ("aslantag").Single ();
		Assert.Equal (-2, obstacle.position.x);
		Assert.InRange (obstacle.position.z, 149.6f, 150);
		Assert.InRange (k._EngelYaratPos - 150, 60, 70);
		// Pickups within 2 of the runner's z are dropped, leaving only those still ahead in the
		// spawned row.
		var ahead = Tagged ("puantag").Where (t => t.position.z > k.transform.position.z + 2).ToArray ();
		Assert.InRange (k._PuanYaratPos - k.transform.position.z, 100, 105);
		Assert.Equal (k._PuanYaratPos - 5, ahead.Last ().position.z);
		Assert.All (ahead.Zip (ahead.Skip (1)), p => Assert.Equal (5, p.Second.position.z - p.First.position.z));
		// Bands of 25 in z, offset by 5, must each hold a single x, so each row of pickups keeps
		// to one lane.
		Assert.All (ahead.GroupBy (t => ((int) t.position.z - 5) / 25), lane => Assert.Single (lane.Select (t => t.position.x).Distinct ()));
	}

	[Fact]
	public void TiltSteersWithinTheClampAndTheMusicKeepsPlaying () {
		var k = Load ("HareketSahnesi");
		var music = k.GetComponent<AudioSource> ();
		Play (1, 0.5f);
		Assert.Equal (0.1, k.transform.position.x, 3);
		for (int i = 0; i < 20; i++) {
			Assert.DoesNotContain ("plays muzik", Play (1, 1));
			Assert.InRange (k.transform.position.x, -3, 3);
		}
		Assert.Equal (3, k.transform.position.x);
		Assert.True (music.isPlaying);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void TouchingAPickupScoresItAndSendsItUp () {
		var k = Load ("HareketSahnesi");
		var rare = Put (k._PuanPrefabsiki, 0.5f, 1, 3);
		Put (k._PuanPrefabs, 0, 1, 6).gameObject.tag = "Untagged";
		// Splitting on the sound's line gives one more piece than the number of times it was
		// printed, so Skip(1) counts the plays.
		Assert.Single (Play (15).Split ("plays puan").Skip (1));
		Assert.Equal ("100", k.scoreText.text);
		Assert.True (rare.position.y > 5 && rare.position.x < 0.5f && rare.eulerAngles.y > 20);
		Assert.DoesNotContain (rare.gameObject, Engine.objects);
		Play (10);
		Assert.Equal ("105", k.scoreText.text);
	}

	static string Crash (karekterscripts k) {
		// Placed 3 ahead in the runner's lane; neither box is a trigger, so the stub sends
		// OnCollisionEnter to both objects.
		Put (k._EngelPrefabs, 0, 0, 3);
		return Play (10);
	}

	[Fact]
	public void HittingAnObstacleEndsTheRun () {
		var k = Load ("HareketSahnesi");
		Assert.Contains ("asks for an interstitial ad", Crash (k));
		var z = k.transform.position.z;
		Play (5);
		Assert.Equal (z, k.transform.position.z);
		Assert.False (k.GetComponent<AudioSource> ().isPlaying);
		Assert.EndsWith ("oyunbitti tekraroyna", Program.Show ());
	}

	[Fact]
	public void PlayAgainStartsAFreshRun () {
		var k = Load ("HareketSahnesi");
		var gameOver = Program.swipe.oyunbittiGUI;
		Crash (k);
		Assert.Contains ("loads level HareketSahnesi", Press ("OynamayaDevam"));
		Assert.False (gameOver.activeSelf);
		Assert.True (k.enabled && k.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal ("HareketSahnesi score  time 3 x 0.00 z 0.40", Program.Show ());
	}

	[Fact]
	public void BackToMenuSavesTheBestScoreOnlyWhenBeaten () {
		foreach (var (score, best) in new [] { (50, 100), (150, 150) }) {
			var k = Load ("HareketSahnesi");
			// Set after Load, which clears the saved ints; a score of 50 keeps the best of 100,
			// and 150 replaces it.
			PlayerPrefs.SetInt ("HIGH_SCORE", 100);
			k.currentScore = score;
			Assert.Contains ("vibrates\nloads level MenuSahnesi", Press ("MenuGeriDonme"));
			Assert.Equal (score, GameValue.currentScore);
			Assert.Equal ($"MenuSahnesi score {score} best {best}", Program.Show ());
		}
	}

	[Fact]
	public void MenuShowsTheScoresAndLeadsOn () {
		// Set before Load because the static score survives the level change; best shows 0 because
		// Load cleared the saved ints.
		GameValue.currentScore = 35;
		Load ("MenuSahnesi");
		Assert.Equal ("MenuSahnesi score 35 best 0", Program.Show ());
		Assert.Contains ("vibrates\nloads level LoadinEkrani", Press ("Continyu"));
		Assert.NotNull (Program.runner);
		Load ("MenuSahnesi");
		Assert.Equal ("vibrates\nquits\n", Press ("ExitGame"));
		Assert.True (Application.quit);
	}

	[Fact]
	public void RateOpensTheStorePage () {
		foreach (var (level, button) in new [] { ("HareketSahnesi", "OranlamaButonu"), ("MenuSahnesi", "RateusGame") }) {
			Load (level);
			Assert.Equal ("vibrates\nopens https://play.google.com/store/apps/details?id=com.example.runnergame&hl=tr\n", Press (button));
		}
	}

	[Fact]
	public void ObstaclesAdvanceTowardTheRunner () {
		// At x 3 the obstacle's box misses the runner's, since 3 times 2 is not below their summed
		// width of 2.
		var obstacle = Put (Load ("HareketSahnesi")._EngelPrefabs, 3, 0, 50);
		Play (10);
		Assert.Equal (49.6, obstacle.position.z, 3);
	}

	[Fact]
	public void TheDestroyerBehindTheRunnerClearsWhatPasses () {
		var k = Load ("HareketSahnesi");
		// Each lies at z -4, behind the runner, spread in x but within the camera box's width of
		// 20.
		var passed = new [] { Put (k._EngelPrefabs, -5, 0, -4), Put (k._PuanPrefabs, 5, 1, -4), Put (k._PuanPrefabsiki, 7, 1, -4) };
		Play (10);
		Assert.All (passed, t => Assert.DoesNotContain (t.gameObject, Engine.objects));
	}
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the start's own scenes frame by frame, as the start does.
public class GameTests {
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

	static karekterscripts Load (string level) {
		Application.quit = false;
		PlayerPrefs.ints.Clear ();
		Capture (() => Program.Load (level));
		return Program.runner;
	}

	static string Play (int frames, float tilt = 0) {
		Input.acceleration = new Vector3 (tilt, 0, 0);
		return Capture (() => { for (int i = 0; i < frames; i++) Engine.Frame (); });
	}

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
		var ahead = Tagged ("puantag").Where (t => t.position.z > k.transform.position.z + 2).ToArray ();
		Assert.InRange (k._PuanYaratPos - k.transform.position.z, 100, 105);
		Assert.Equal (k._PuanYaratPos - 5, ahead.Last ().position.z);
		Assert.All (ahead.Zip (ahead.Skip (1)), p => Assert.Equal (5, p.Second.position.z - p.First.position.z));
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
}

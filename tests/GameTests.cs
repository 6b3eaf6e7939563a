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
}

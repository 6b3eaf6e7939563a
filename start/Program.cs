// The start does the engine's part: it builds each level's objects as its scene would, plays a
// typed tilt for one second of 50 frames, and presses a typed button on the scene's scripts.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static string level;
	public static karekterscripts runner;
	public static SwipeControl swipe;

	public static void Main () {
		Load ("HareketSahnesi");
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			if (float.TryParse (line, NumberStyles.Float, CultureInfo.InvariantCulture, out float tilt)) {
				Input.acceleration = new Vector3 (tilt, 0, 0);
				for (int i = 0; i < 50; i++)
					Engine.Frame ();
			} else {
				Press (line.Trim ());
			}
			Console.WriteLine (Show ());
		}
	}

	// As a button's On Click: the public method of that name on the scene's scripts, then the level it loads.
	public static void Press (string button) {
		foreach (var go in Engine.objects.ToArray ())
			foreach (var m in go.components.ToArray ())
				m.GetType ().GetMethod (button, Type.EmptyTypes)?.Invoke (m, null);
		if (Application.levelToLoad != null)
			Load (Application.levelToLoad);
	}

	public static void Load (string name) {
		Application.levelToLoad = null;
		Engine.Clear ();
		// The loading screen has no script: it leads on to the run.
		level = name == "LoadinEkrani" ? "HareketSahnesi" : name;
		runner = null;
		if (level == "MenuSahnesi") {
			var menu = new GameObject ("menu").AddComponent<LoseGame> ();
			menu.currentScoreText = Label ("score");
			menu.highScoreText = Label ("best");
		} else {
			var body = new GameObject ("runner");
			runner = body.AddComponent<karekterscripts> ();
			swipe = body.AddComponent<SwipeControl> ();
			body.AddComponent<AudioSource> ();
			body.AddComponent<Collider> ().size = new Vector3 (1, 3, 2);
			swipe.animator = body.AddComponent<Animator> ();
			swipe.karakter = runner;
			swipe.atayaksesi = new AudioClip { name = "muzik" };
			swipe.oyunbittiGUI = Panel ("oyunbitti");
			swipe.tekraroynaGUI = Panel ("tekraroyna");
			var camera = new GameObject ("camera") { tag = "MainCamera" };
			camera.transform.position = new Vector3 (0, 4, -10);
			camera.AddComponent<EnemyDestroyer> ();
			camera.AddComponent<Collider> ().size = new Vector3 (20, 20, 6);
			var obstacle = new GameObject ("engel") { tag = "aslantag" };
			obstacle.AddComponent<enemy> ();
			obstacle.AddComponent<Collider> ();
			Engine.objects.Remove (obstacle);
			runner._EngelPrefabs = obstacle.transform;
			runner._PuanPrefabs = Pickup ("puantag");
			runner._PuanPrefabsiki = Pickup ("Player");
			runner._PuanYaratPos = 10;
			runner._PuanYaratPosiki = 50;
			runner._EngelYaratPos = 150;
			runner._SagSoliki = 2;
			runner.RightLeft = -2;
			runner.letsgoses = new AudioClip { name = "letsgo" };
			runner.scoreText = Label ("score");
			runner.timetext = Label ("time");
		}
		Engine.Frame ();
	}

	static Text Label (string name) {
		return new GameObject (name).AddComponent<Text> ();
	}

	static GameObject Panel (string name) {
		var go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	// A prefab, kept out of the scene.
	static Transform Pickup (string tag) {
		var go = new GameObject ("puan") { tag = tag };
		go.AddComponent<puanscript> ().ses = new AudioClip { name = "puan" };
		go.AddComponent<Renderer> ();
		go.AddComponent<AudioSource> ();
		go.AddComponent<Collider> ().isTrigger = true;
		Engine.objects.Remove (go);
		return go.transform;
	}

	// The level, its texts, and in the run the runner's x and z and the end panels that show.
	public static string Show () {
		string s = level;
		foreach (var go in Engine.objects) {
			var text = go.GetComponent<Text> ();
			if (text != null)
				s += " " + go.name + " " + text.text;
		}
		if (runner != null) {
			s += string.Format (CultureInfo.InvariantCulture, " x {0:0.00} z {1:0.00}", runner.transform.position.x, runner.transform.position.z);
			foreach (var panel in new [] { swipe.oyunbittiGUI, swipe.tekraroynaGUI })
				if (panel.activeSelf)
					s += " " + panel.name;
		}
		return s;
	}
}

/*
 * Game-over screen: on load it shows the last run's score from GameValue and the stored high
 * score, and its buttons vibrate the device before loading the loading scene, opening the store
 * page or quitting.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoseGame : MonoBehaviour {
	public Text highScoreText;
	public Text currentScoreText;

	// Use this for initialization
	void Start () {
		currentScoreText.text = "" + GameValue.currentScore;
		highScoreText.text = "" +PlayerPrefs.GetInt ("HIGH_SCORE", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Continyu(){
		Handheld.Vibrate ();
		Application.LoadLevel ("LoadinEkrani");
	}

	public void RateusGame(){
		Handheld.Vibrate ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.runnergame&hl=tr");
	}
	public void ExitGame(){
		Handheld.Vibrate ();
		Application.Quit ();
	}


}

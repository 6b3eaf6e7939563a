/*
 * Moves the player sideways by device tilt and ends the run when it hits an object tagged
 * aslantag: that disables the karekterscripts component, stops the sound and shows both game-over
 * panels, after which the button methods restart the play scene or save the score and return to
 * the menu.
 */
using UnityEngine;
using System.Collections;

public class SwipeControl : MonoBehaviour {

	public Animator animator;
	public karekterscripts karakter;
	public GameObject oyunbittiGUI;
	public GameObject tekraroynaGUI;
	private AudioSource audio;

	public AudioClip atayaksesi;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	void Update () {
		transform.Translate ((Input.acceleration.x *Time.deltaTime* 10), 0f, 0f);
		Vector3 pos = transform.position;
		// Tilt is scaled to 10 units per second, then x is clamped so the player stays between -3
		// and 3.
		pos.x = Mathf.Clamp(pos.x, -3f, 3f);
		transform.position = pos;
		// The clip is set and played only while it differs from atayaksesi, so it starts once and
		// is not restarted on later frames.
		if (GetComponent<AudioSource>().clip != atayaksesi) {
			GetComponent <AudioSource> ().clip = 
				atayaksesi;
			GetComponent <AudioSource> ().Play ();

		}
	}

	void OnCollisionEnter (Collision col){
		if (col.gameObject.tag == "aslantag") {
			animator.SetBool ("run", true);
			ReklamScript.InsterstitialGoster ();
			// Disabling the component halts its Update, which stops forward movement, the timer
			// and all spawning.
			karakter.enabled = false;
			if(audio.isPlaying){
				audio.Stop ();
			}
			oyunbittiGUI.SetActive (true);
			tekraroynaGUI.SetActive (true);

	}

	}
	IEnumerator Example()
	{
		yield return new WaitForSeconds(.2f);

	}

	public void OynamayaDevam(){
		oyunbittiGUI.SetActive (false);
		karakter.enabled = true;
		animator.SetBool ("run", false);
		if(audio.isPlaying){
			audio.Stop ();
		}else{
		audio.Play ();
		
	}
		Application.LoadLevel ("HareketSahnesi");
	}



    

	public void MenuGeriDonme(){
		// Writes the score to GameValue and the high score before the scene changes.
		karakter.LoseGame ();
		Handheld.Vibrate ();
		Application.LoadLevel ("MenuSahnesi");
	}
	public void OranlamaButonu(){
		Handheld.Vibrate ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.runnergame&hl=tr");
	}


}

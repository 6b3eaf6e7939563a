/*
 * Moves the character forward along z on a time schedule, keeps the camera following on z, spawns
 * two kinds of collectibles and obstacles ahead of it, and adds score on pickups. Each spawner
 * keeps its own next z position, lane x and counter. It adds one object whenever that position is
 * less than 100 units ahead of the character. LoseGame must run before any scene that reads
 * GameValue or the high score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class karekterscripts : MonoBehaviour {
	private Transform mcam;
	private Vector3 _camPosVector;

	float _karekterYposHedef;
	public Transform _PuanPrefabs;
	public float _PuanYaratPos;
	public float _SagSol;
	public Transform _PuanPrefabsiki;
	public float _PuanYaratPosiki;
	public float _SagSoliki;

	public float _Puuansayaciki = 1;
	public float _EngelSayac = 1;
	public float _PuanSayac = 1;
	public Transform _EngelPrefabs;
	public float _EngelYaratPos;
	public float RightLeft;
	/// <summary>
	/// Starts at 3, so the first movement band applies from the very first frame.
	/// </summary>
	public float time = 3f;

	public int currentScore;
	public Text scoreText;
	public Text timetext;

	public AudioClip letsgoses;
	private AudioSource audio;

	void Start () {
		currentScore = 0;
		mcam = GameObject.FindWithTag("MainCamera").transform;
		// The camera-to-character offset is taken once here, and Update reuses it to keep the
		// camera at this z distance while its x and y stay put.
		_camPosVector = transform.position - mcam.position;
		mcam.position = transform.position - _camPosVector;

		audio = GetComponent<AudioSource> ();
	}

	// Update is called once per frame
	float _puanaci = 0;
	float _puanaciiki = 0;

	void Update () {
		time += Time.deltaTime;


		// Each step is a fixed distance per frame, not scaled by deltaTime. Between 10 and 11.1
		// seconds no movement band matches, so the character and camera hold still.
		if (time >= 3 && time <= 10) {

			Vector3 targetPosition = transform.position - _camPosVector;
			mcam.position = new Vector3 (mcam.position.x, mcam.position.y, targetPosition.z);
			transform.Translate (Vector3.forward * 0.4f, Space.World);



		}
		else if ( time >= 11 && time - Time.deltaTime < 11) {
			// This fires once, on the frame that reaches 11 s, at any frame rate.
			audio.PlayOneShot (letsgoses);

		
		}
		else if (time >= 11.1 && time <= 50) {

			Vector3 targetPosition = transform.position - _camPosVector;
			mcam.position = new Vector3 (mcam.position.x, mcam.position.y, targetPosition.z);
			transform.Translate (Vector3.forward * 0.8f, Space.World);

		} else if (time >= 50 && time <= 150) {

			Vector3 targetPosition = transform.position - _camPosVector;
			mcam.position = new Vector3 (mcam.position.x, mcam.position.y, targetPosition.z);
			transform.Translate (Vector3.forward * 1f, Space.World);

		}else if (time >= 150 && time <= 240) {
			Vector3 targetPosition = transform.position - _camPosVector;
			mcam.position = new Vector3 (mcam.position.x, mcam.position.y, targetPosition.z);
			transform.Translate (Vector3.forward * 1.5f, Space.World);

		}else if (time >= 240 && time <= 400) {
			Vector3 targetPosition = transform.position - _camPosVector;
			mcam.position = new Vector3 (mcam.position.x, mcam.position.y, targetPosition.z);
			transform.Translate (Vector3.forward * 1.8f, Space.World);

		}else if (time >=400 && time <=520) {
			Vector3 targetPosition = transform.position - _camPosVector;
			mcam.position = new Vector3 (mcam.position.x, mcam.position.y, targetPosition.z);
			transform.Translate (Vector3.forward * 2f, Space.World);
		}
		else  if (time >= 520) {
			Vector3 targetPosition = transform.position - _camPosVector;
			mcam.position = new Vector3 (mcam.position.x, mcam.position.y, targetPosition.z);
			transform.Translate (Vector3.forward * 2.5f, Space.World);
		}
			
		// The "0" format rounds to whole seconds, for example 12.6 shows as 13.
		timetext.text = (time).ToString("0");

		puanyarat ();
		puanyaratiki ();

		// This runs every frame, so a new coroutine starts each frame, and each one checks the
		// obstacle position 5 seconds later.
		StartCoroutine (engelyarat());

	}

	void puanyarat(){
		if (_PuanYaratPos - transform.position.z < 100) {
			Instantiate (_PuanPrefabs, new Vector3 (_SagSol, 1, _PuanYaratPos), Quaternion.Euler (new Vector3(90,_puanaci,0)));
			_puanaci += 20;
			_PuanYaratPos += 5;
			_PuanSayac++;
			// The counter starts at 1, so the first lane change comes after 4 spawns and each
			// later one after 5. Rounding a value between -2.6 and 4 gives a lane from -3 to 4.
			if (_PuanSayac > 4) {
				_PuanSayac = 0;
				_SagSol = Mathf.Round (Random.Range (-2.6f, 4f));
			}
		}
	}
	void puanyaratiki(){
		if (_PuanYaratPosiki - transform.position.z < 100) {
			Instantiate (_PuanPrefabsiki, new Vector3 (_SagSoliki, 1, _PuanYaratPosiki), Quaternion.Euler (new Vector3(90,_puanaciiki,0)));
			_puanaciiki += 20;
			// Spacing is 50 to 200 units, rounded. Because the counter starts at 1, the lane
			// changes on the first spawn and then on every second one.
			_PuanYaratPosiki += Mathf.Round(Random.Range (50f, 200f));
			_Puuansayaciki++;
			if (_Puuansayaciki > 1) {
				_Puuansayaciki = 0;
				_SagSoliki = Mathf.Round (Random.Range (-2.6f, 4f));
			}
		}
	}
	IEnumerator engelyarat()
	{
		yield return new WaitForSeconds(5f);
		if (_EngelYaratPos - transform.position.z < 100) {
			Instantiate (_EngelPrefabs, new Vector3 (RightLeft, 0, _EngelYaratPos), Quaternion.Euler (new Vector3(0,180,0)));
			_EngelYaratPos += Mathf.Round(Random.Range (60f, 70f));
			_EngelSayac++;
			if (_EngelSayac > 1) {
				_EngelSayac = 0;
				// Mathf.Round sends halves to the even integer, so the lane is an integer from -2
				// to 4.
				RightLeft = Mathf.Round( Random.Range (-2.5f,4.5f));
			}
		}
	}



	// Boxcoliderlar dokunma özelliği
	void OnTriggerEnter(Collider nesne){
		if (nesne.gameObject.tag == "puantag") {

			currentScore = currentScore + 5;
			// Setting this flag starts the pickup's fly-away animation, so the object must carry a
			// puanscript component.
			nesne.gameObject.GetComponent<puanscript> ()._carpti = true; 
			scoreText.text = (currentScore).ToString ();

		}else if(nesne.gameObject.tag == "Player"){
			// Objects tagged Player are worth 100 points instead of 5.
			currentScore = currentScore + 100;
			nesne.gameObject.GetComponent<puanscript> ()._carpti = true; 
			scoreText.text = (currentScore).ToString ();
		}
	}
	//Highscores

	public void LoseGame(){
		GameValue.currentScore = currentScore;

		int oldHighScore = PlayerPrefs.GetInt ("HIGH_SCORE", 0);
		// Only a strictly higher score replaces the stored one, so a tie keeps the old value.
		if (currentScore > oldHighScore) {
			PlayerPrefs.SetInt ("HIGH_SCORE", currentScore);
		}
	}
}

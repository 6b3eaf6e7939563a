/*
 * Spins a collectible each frame. Once karekterscripts sets _carpti, it spins faster, rises,
 * drifts sideways and plays its sound, then destroys itself above height 5.
 */
using UnityEngine;

public class puanscript : MonoBehaviour {
	[HideInInspector]
	public bool _carpti;
	private Color _puanrengi;
	private float _baslancicX;
	private float _donmehizi = 2;
	private float _colorAlpha = 1;
	public AudioClip ses;
	// Use this for initialization
	void Start () {
	_puanrengi = GetComponent<Renderer>().material.color;
	_baslancicX = transform.position.x;

	}

	// Update is called once per frame

	void Update () {
		transform.Rotate (Vector3.up * _donmehizi, Space.World);
		GetComponent<Renderer> ().material.color = new Color (_puanrengi.r, _puanrengi.g, _puanrengi.b, _colorAlpha);
	
		if (_carpti) {

			_donmehizi += Time.deltaTime * 30;
			transform.Translate (Vector3.up * 0.4f, Space.World);
			// Each frame the item moves sideways by 0.034 times its starting x. An item spawned at
			// x=3 moves 0.102 left per frame, toward the centre and past it.
			transform.Translate (Vector3.left * 0.034f * _baslancicX,Space.World);
					// Rising 0.4 per frame from y=1, the item passes 5 after about 11 frames.
					if (transform.position.y > 5) {
						Destroy (gameObject);
					}
					if (GetComponent<AudioSource>().clip != ses) {
						GetComponent <AudioSource> ().clip = 
						ses;
						GetComponent <AudioSource> ().Play ();

					}
		
		}
		
	}

}

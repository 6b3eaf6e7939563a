using UnityEngine;

public class EnemyDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
	void OnCollisionEnter (Collision col){
		if (col.gameObject.tag == "aslantag") {
			Destroy (col.gameObject);
		}
	}
	/// <summary>
	/// Both pickup tags scored in karekterscripts are removed when they enter this trigger.
	/// </summary>
	void OnTriggerEnter (Collider nesne){
		if (nesne.gameObject.tag == "puantag" || nesne.gameObject.tag == "Player") {
			Destroy (nesne.gameObject);
		}
	}
}

using UnityEngine;

public class enemy : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// This is a fixed step per frame, so the speed depends on the frame rate.
		transform.Translate (Vector3.back * 0.04f,Space.World);
	}
}

using UnityEngine;

public class SplashScreenScript : MonoBehaviour {

	public float duration;
	public string sponsorURL;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Counts duration down to zero, then requests build index 1 every frame until the scene
		// changes. A click at any time opens sponsorURL.
		if(duration > 0f){
			duration -= Time.deltaTime;
		}
		else {
			Application.LoadLevel(1);
			duration = 0f;
		}

		if(Input.GetMouseButtonDown(0)){
			Application.OpenURL(sponsorURL);
		}
	
	}
}

using UnityEngine;

public class MenuScript : MonoBehaviour {

	public bool onMore;

	// Use this for initialization
	void Start () {

		// Fixed width/height ratio of 0.6, the same value StageScript sets.
		Camera.main.aspect = .6f;

	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}

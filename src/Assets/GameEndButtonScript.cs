/*
 * A game-over panel button: Start finds the parent's GameEndScript and adds a collider; pressing
 * plays a sound, releasing calls retry or exit.
 */
using UnityEngine;

public class GameEndButtonScript : MonoBehaviour {

	public bool retryButton;
	public bool exitButton;
	private GameEndScript theEnd;

	// Use this for initialization
	void Start () {
		theEnd = transform.parent.GetComponent<GameEndScript>();

		this.gameObject.AddComponent<BoxCollider2D>();

	}

	void OnMouseDown(){
		AudioListener.pause = false;
		SoundEffectsHelper.Instance.MakeButtonSound();
	}

	void OnMouseUp(){

		if(retryButton){
			theEnd.retryButtonClicked();
		}
		if(exitButton){
			theEnd.exitButtonClicked();
		}

	}
}

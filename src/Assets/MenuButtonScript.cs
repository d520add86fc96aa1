/*
 * Turns a menu sprite into a button. A collider is added at start so Unity mouse events reach it,
 * and a press unpauses audio and plays a note. The release either toggles the extra panel below
 * the menu, or sets the game mode and loads the play scene after a one-second camera slide.
 */
using UnityEngine;

public class MenuButtonScript : MonoBehaviour {

	public bool classicMode;
	public bool arcadeMode;
	public bool freeMode;
	public bool zenMode;
	public bool relayMode;
	public bool moreButton;
	private MenuScript theMenu; 


	// Use this for initialization
	void Start () {
		theMenu = FindObjectOfType<MenuScript>();

		this.gameObject.AddComponent<BoxCollider2D>();

	}

	void OnMouseDown(){
		AudioListener.pause = false;
		SoundEffectsHelper.Instance.MakePianoSound("1");
	}

	void OnMouseUp(){

		// Showing the panel waits until the camera reaches y = -10 before enabling the GUI, while
		// hiding disables it right away.
		if(moreButton){
			if(theMenu.onMore){
				hideMoreWindows();
				LeanTween.move(Camera.main.gameObject, new Vector2(0f, 0f), 0.5f).setEase(LeanTweenType.easeOutSine);
				theMenu.onMore = false;
			}
			else {
				LeanTween.move(Camera.main.gameObject, new Vector2(0f, -10f), 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(showMoreWindows);
				theMenu.onMore = true;
			}
		}
		else{

			// The flags are checked in order, so if several are set the last one (relay) wins. If
			// none is set, the previous mode stays.
			if(classicMode){
				GlobalScript.Instance.setGameType(1);
			}
			if(arcadeMode){
				GlobalScript.Instance.setGameType(2);
			}
			if(freeMode){
				GlobalScript.Instance.setGameType(3);
			}
			if(zenMode){
				GlobalScript.Instance.setGameType(4);
			}
			if(relayMode){
				GlobalScript.Instance.setGameType(5);
			}

			LeanTween.move(Camera.main.gameObject, new Vector2(-6f, 0f), 1f).setEase(LeanTweenType.easeInSine).setOnComplete(playGame);
		}

	}

	void showMoreWindows(){
		MoreMenuScript theActivator = FindObjectOfType<MoreMenuScript>();
		theActivator.showGUI = true;
	}

	void hideMoreWindows(){
		MoreMenuScript theActivator = FindObjectOfType<MoreMenuScript>();
		theActivator.showGUI = false;
	}

	void playGame(){
		Application.LoadLevel("MainStage");
	}
}

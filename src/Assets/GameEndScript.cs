/*
 * Builds the end-of-round screen. On start it moves itself to x = 6 and slides the camera there,
 * saves a new high score, and creates three text labels from the shared text prefab: the result,
 * the best value and the mode title. It then stops the stage, pauses audio and adds to the ad
 * counter. Retry and exit tween this object away and load a scene when the tween completes, while
 * Escape loads the menu at once.
 */
using UnityEngine;

public class GameEndScript : MonoBehaviour {

	private int currentLevel = 0;
	private float currentScore = 0f;
	private float comboBonus;
	private TextMesh textUI;
	private StageScript theStage;


	void Start () {

		this.gameObject.transform.position = new Vector3(6f, 0f, -5f);

		// The camera waits one second (delay) before its 0.5 s slide, so the panel at x = 6 comes
		// into view only after that pause.
		LeanTween.move(Camera.main.gameObject, new Vector2(6f, 0f), 0.5f).setEase(LeanTweenType.easeInSine).delay = 1f;

		theStage = FindObjectOfType<StageScript>();
		currentScore = theStage.score;

		// For modes 2 to 5, setHighScore also destroys the "bgRed" child of a GameEndScript in the
		// scene. For mode 1, getHighScore returns 0 and setHighScore writes nothing.
		if(theStage.score > GlobalScript.Instance.getHighScore()){
			GlobalScript.Instance.setHighScore(theStage.score);
		}

		textUI = GlobalScript.Instance.textUI;
		textUI = Instantiate(textUI);
		textUI.transform.parent = this.gameObject.transform;
		textUI.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, this.gameObject.transform.position.z - 1);
		textUI.fontSize = 800;
		textUI.color = Color.yellow;

		// Cloned from the label already set up above, then its font size, colour and position are
		// overridden.
		TextMesh textUI2 = Instantiate(textUI);
		textUI2.transform.parent = this.gameObject.transform;
		textUI2.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - 1);
		textUI2.fontSize = 250;
		textUI2.color = Color.white;

		if(theStage.isLostLevel){
			// setTimer(0) leaves the stored best time as it is, because setBestTime ignores values
			// that are not positive.
			GlobalScript.Instance.setTimer(0);
		}

		if(GlobalScript.Instance.getGameType() == 1){
			textUI.text = System.Math.Round(GlobalScript.Instance.getTimer(), 2).ToString() + "''";
			textUI2.text = "Best " + System.Math.Round(GlobalScript.Instance.getBestTime(), 2).ToString() + "''";
			if(theStage.isLostLevel){
				textUI.fontSize = 500;
				textUI.text = "Level Failed";
			}
		}
		else{
			textUI.text = currentScore.ToString();
			textUI2.text = "BEST " + GlobalScript.Instance.getHighScore();
		}

		// Cloned after textUI has its text, so if gameType matches none of 1 to 5 below, this
		// label keeps that copied text.
		TextMesh textUI3 = Instantiate(textUI);
		textUI3.transform.parent = this.gameObject.transform;
		textUI3.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 2, this.gameObject.transform.position.z - 1);
		textUI3.fontSize = 400;
		textUI3.color = Color.white;

		AudioListener.pause = true;

		if(theStage.gameType == 1){
			textUI3.text = "YOUR SCORE";
		}
		else if (theStage.gameType == 2){
			textUI3.text = "YOUR SCORE";
		}
		else if (theStage.gameType == 3){
			textUI3.text = "Free Play";
		}
		else if (theStage.gameType == 4){
			textUI3.text = "Zen Mode";
		}
		else if (theStage.gameType == 5){
			textUI3.text = "Relay Mode";
		}

		theStage.stopGame();

		GlobalScript.Instance.ShowAdToken += 1;
		// Needs a GameObject named AdsController in the loaded scene; otherwise GameObject.Find
		// returns null and this call throws.
		GameObject.Find("AdsController").SendMessage("ShowFullAds");
	}

	public void retryButtonClicked(){
		LeanTween.move(gameObject, new Vector3(6f, 10f, -8f), 0.5f).setEase(LeanTweenType.easeInSine).setOnComplete(retryLevel);
	}

	void retryLevel(){
		Application.LoadLevel("MainStage");
	}

	public void exitButtonClicked(){
		LeanTween.move(gameObject, new Vector3(12f, 0f, -8f), 0.5f).setEase(LeanTweenType.easeInSine).setOnComplete(exitToMenu);
	}

	void exitToMenu(){
		Application.LoadLevel("Menu");
	}

    // Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Menu");
		}

	}
}

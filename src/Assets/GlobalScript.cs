/*
 * Holds state shared across scenes through a static Instance: the selected mode (1 to 5, default
 * 1), the run timer and score, the text and game-over prefabs, and the tile-animation option. High
 * scores per mode and the best classic time are kept in PlayerPrefs. Each getter first writes a
 * default for a missing key, so the read that follows finds it. The object survives scene loads
 * once Start has run.
 */
using UnityEngine;

public class GlobalScript : MonoBehaviour {

	public static GlobalScript Instance;
	private float score;
	private float timer;
	private string username;
	public GUIStyle styleNormalInterface;
	public GUIStyle styleToggleInterface;
	public GUIStyle styleSmallText;
	public Transform gameOverInterfacePrefab;
	public TextMesh textUI;
	private int gameType = 1;
	public bool tileAnimation;

	private Vector3 gameoverPos;
	public int ShowAdToken;
	public int ShowAdTurnDelay;

	void Awake(){
		// A second instance logs an error but still takes over Instance.
		if (Instance != null)
		{
			Debug.LogError("Multiple instances of GlobalScript!");
		}
		
		Instance = this;
	}

	// Use this for initialization
	void Start () {

		DontDestroyOnLoad(this.gameObject);
		tileAnimation = true;
	
	}

	public float getScore(){
		return score;
	}

	/// <summary>
	/// Modes 2 to 5 each read their own key, while mode 1 and any other value return 0 without
	/// touching PlayerPrefs. For example, mode 4 reads HighScoreZen, which is created as 0 if
	/// absent.
	/// </summary>
	public float getHighScore(){

		float value = 0;

		if(gameType == 2){
			if(!PlayerPrefs.HasKey("HighScoreArcade")){
				PlayerPrefs.SetFloat("HighScoreArcade", 0);
			}
			value = PlayerPrefs.GetFloat("HighScoreArcade");
		}
		else if (gameType == 3){
			if(!PlayerPrefs.HasKey("HighScoreFree")){
				PlayerPrefs.SetFloat("HighScoreFree", 0);
			}
			value = PlayerPrefs.GetFloat("HighScoreFree");
		}
		else if (gameType == 4){
			if(!PlayerPrefs.HasKey("HighScoreZen")){
				PlayerPrefs.SetFloat("HighScoreZen", 0);
			}
			value = PlayerPrefs.GetFloat("HighScoreZen");
		}
		else if (gameType == 5){
			if(!PlayerPrefs.HasKey("HighScoreRelay")){
				PlayerPrefs.SetFloat("HighScoreRelay", 0);
			}
			value = PlayerPrefs.GetFloat("HighScoreRelay");
		}

		return value;
	}

	public void setHighScore(float value){

		if(gameType == 2){
			PlayerPrefs.SetFloat("HighScoreArcade", value);
		}
		else if (gameType == 3){
			PlayerPrefs.SetFloat("HighScoreFree", value);
		}
		else if (gameType == 4){
			PlayerPrefs.SetFloat("HighScoreZen", value);
		}
		else if (gameType == 5){
			PlayerPrefs.SetFloat("HighScoreRelay", value);
		}

		// Outside mode 1 this also removes the "bgRed" child of the GameEndScript found in the
		// scene. That object and child must exist, or a lookup yields null and the next access
		// throws.
		if(gameType != 1){
			GameEndScript theEnd = FindObjectOfType<GameEndScript>();
			Transform theRed = theEnd.transform.FindChild("bgRed");
			Destroy(theRed.gameObject);
		}
	}

	public void addScore(float value){
		score += value;
	}

	public float getTimer(){
		return timer;
	}

	public void setTimer(float value){
		timer = value;
		// Lower is better: with the default best of 60 and a timer of 42.3, 42.3 is stored.
		if(getBestTime() > timer){
			setBestTime(timer);
		}
	}

	public float getBestTime(){
		if(!PlayerPrefs.HasKey("BestTime")){
			PlayerPrefs.SetFloat("BestTime", 60);
		}
		
		float time = PlayerPrefs.GetFloat("BestTime");		
		return time;
	}

	public void setBestTime(float value){
		// Zero and negative values are dropped, so the setTimer(0) after a loss never becomes the
		// best time.
		if(value > 0f){
			PlayerPrefs.SetFloat("BestTime", value);
		}
	}

	public void setUsername(string value){
		PlayerPrefs.SetString("PlayerName", value);
		username = value;
	}

	public string getUsername(){

		if(!PlayerPrefs.HasKey("PlayerName")){
			PlayerPrefs.SetString("PlayerName", "PlayerName");
		}

		username = PlayerPrefs.GetString("PlayerName");
		return username;
	}

	public int getGameType(){
		return gameType;
	}

	public void setGameType(int value){
		gameType = value;
	}

	public void createTextMesh(string text, Vector3 pos, int fontsize = 250){
		TextMesh tempTextUI = Instantiate(textUI);
		tempTextUI.transform.position = pos;
		tempTextUI.fontSize = fontsize;
		tempTextUI.text = text;
	}

	public void setGameOverPos(Vector3 value){
		gameoverPos = value;
	}

	public Vector3 getGameOverPos(){
		return gameoverPos;
	}

}

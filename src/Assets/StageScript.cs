/*
 * Runs one round. On start it slides the camera in, creates the start tile and three rows above
 * it, and picks a song whose tokens are played one per correct tap through addScore. Update drives
 * the mode: mode 1 counts time up, modes 4 and 5 count down to a game over, and mode 2 scrolls the
 * tile container down ever faster and adds rows as it goes. In the other modes, each tap adds a
 * row through generateTopRowOfTile, called from the tiles.
 */
using UnityEngine;

public class StageScript : MonoBehaviour {

	public float score;
	public int rowGenerated;

	public Transform buttonWhite;
	public Transform buttonBlack;
	public Transform buttonStart;
	public Transform buttonEnd;
	public Transform buttonWrong;

	public int gameType;

	public bool startGame;
	public float timer;
	private float timerCustom;
	private TextMesh scoreUI;
	public Transform tombolContainer;
	private float speed = 0.12f;

	private string[] song;
	public bool isLostLevel;

	public int beforeEnd = 1;

	private float tileSize;
	private int cursorSound;
	private string soundPlayed;

	private TilePressedScript[] tiles;
	private bool haveGeneratedTiles;
	
	// Use this for initialization
	void Start () {

		Camera.main.aspect = 0.6f;

		Camera.main.transform.position = new Vector3(0f, -10f, -10f);
		LeanTween.move(Camera.main.gameObject, new Vector2(0f, 0f), 0.5f).setEase(LeanTweenType.easeInSine);

		score = 0;
		timer = 0;
		// The countdown is 30 s for mode 4, and mode 5 replaces it with 10 s below.
		timerCustom = 30;
		rowGenerated = 0;
		gameType = GlobalScript.Instance.getGameType();
		tileSize = 2.5f;

		scoreUI = GlobalScript.Instance.textUI;
		scoreUI = Instantiate(scoreUI);
		scoreUI.transform.position = new Vector3(0f, 4.2f, -3f);
		scoreUI.text = "0";

		//create starting tile
		if(gameType == 4){
			scoreUI.text = timerCustom.ToString() + "''";
		}
		if(gameType == 5){
			timerCustom = 10;
			scoreUI.text = timerCustom.ToString() + "''";
		}
		generateStartTile();

		//create 3 more tiles
		for(int x=1; x < 4; x++){
			// Rows land at y = -1.25, 1.25 and 3.75, one tileSize apart, above the start tile at
			// -3.73.
			generateRowOfTile(-3.75f + x * tileSize);
		}
		
		setFirstSong();
	}

	void setFirstSong(){
		if(!FindObjectOfType<SongHandler>().getSongEnableNum(0) &&
		   !FindObjectOfType<SongHandler>().getSongEnableNum(1) &&
		   !FindObjectOfType<SongHandler>().getSongEnableNum(2)){
			setRandomSong();
		}
		else{
			// startFrom is the 1-based song number that selectSong expects, hence the - 1 for the
			// enable lookup.
			int startFrom = 1;
			startFrom += Mathf.RoundToInt(Random.value * (startFrom - startFrom));

			Debug.Log("random song get= " + startFrom);
			
			if(!FindObjectOfType<SongHandler>().getSongEnableNum(startFrom - 1)){
				Debug.LogWarning("song " + startFrom + " disabled, setting another random song");
				setRandomSong();
			}
			else {
				Debug.Log("song enable, applying song number " + startFrom);
				song = FindObjectOfType<SongHandler>().selectSong(startFrom);
			}
		}

	}

	void setRandomSong(){
		Debug.Log("setting random song");
		//random song selection
		int maxSongValue = FindObjectOfType<SongHandler>().songList.Length-1;
		// Gives a number from 1 to Length; for example, 4 songs and Random.value 0.6 give
		// round(1.8) + 1 = 3. It recurses while the pick is disabled and some song is enabled, so
		// with none enabled the disabled pick is used.
		int startFrom = Mathf.RoundToInt(Random.value * maxSongValue) + 1;

		Debug.Log("random song get= " + startFrom);

		if(!FindObjectOfType<SongHandler>().getSongEnableNum(startFrom - 1) && System.Array.IndexOf(FindObjectOfType<SongHandler>().getSongEnables(), true) >= 0){
			Debug.LogWarning("song " + startFrom + " disabled, setting another random song");
			setRandomSong();
		}
		else {
			Debug.Log("song enable, applying song number " + startFrom);
			song = FindObjectOfType<SongHandler>().selectSong(startFrom);
		}
	}

	/// <summary>
	/// Each song plays song.Length - 1 tokens. On the next tap a new song is picked and the cursor
	/// resets to 0, while soundPlayed still holds the previous token, which sounds again.
	/// </summary>
	public void addScore(){
		//playing sound and index control

		if(cursorSound + 1 < song.Length){
			soundPlayed = song[cursorSound];
			cursorSound++;
		}
		else {
			setRandomSong();
			cursorSound = 0;
		}
		SoundEffectsHelper.Instance.MakePianoSound(soundPlayed);

		score ++;
		// Only modes 2 and 3 show the count here, because modes 1, 4 and 5 use this label for a
		// timer.
		if(gameType == 2 || gameType == 3){
			scoreUI.text = score.ToString();
		}

	}

	void generateStartTile(){
		Transform tombol = Instantiate(buttonStart);
		tombol.transform.parent = tombolContainer.transform;
		tombol.position = new Vector2(0f, -3.73f);
	}

    public void generateRowOfTile(float posY){
    	int diameter = 4;
    	int posWhite = Mathf.FloorToInt(Random.value * diameter);

    	for(int i = 0; i < diameter; i++){
    		Transform tombol;
    		float zIndex = 0;

    		// The chosen column gets the black tile, drawn at z = -1 in front; the columns sit at
    		// x = -2.25, -0.75, 0.75 and 2.25.
    		if(posWhite == i){
    			tombol = buttonBlack;
				zIndex = -1f;
			}
    		else{
    			tombol = buttonWhite;
    		}

    		tombol = Instantiate(tombol);
			tombol.transform.parent = tombolContainer.transform;
			tombol.position = new Vector3( - 2.25f + i * 1.5f, posY, zIndex);
			tombol.GetComponent<TilePressedScript>().tileID = i;
		}

		rowGenerated++;
    }

    void generateEndTile(){
		Transform tombol = Instantiate(buttonEnd);
		tombol.transform.parent = tombolContainer.transform;
		tombol.position = new Vector2(0f, 6.25f);
	}

    public void generateTopRowOfTile(){
		// Mode 1 ends with a finish tile once more than 60 rows exist. Otherwise a row goes one
		// tileSize above the highest tile, so a highest tile at 3.75 puts the new row at 6.25.
		if(gameType == 1 && rowGenerated > 60){
    		//instantiate End Tile
			generateEndTile();
    	}
    	else{
			float posY = -6f;

			tiles = FindObjectsOfType<TilePressedScript>();
			foreach(TilePressedScript tile in tiles){
				if(tile != null){
					if(tile.transform.position.y > posY){
						posY = tile.transform.position.y;
					}
				}
			}

			generateRowOfTile(posY + tileSize);
    	}
	}

    public void stopGame(){
		startGame = false;

		//remove all buttons
		tiles = FindObjectsOfType<TilePressedScript>();
		foreach(TilePressedScript tile in tiles){
			if(tile != null){
				// Destroys only the TilePressedScript components, so the tiles stay visible but no
				// longer react to taps or run their Update.
				Destroy(tile);
			}
		}
    }

	public void addTimerCustom(float value){
		timerCustom += value;
	}

	// Update is called once per frame
	void Update () {

		//timer-based game
		if(gameType == 1){
			if (startGame){
				timer += Time.deltaTime;
				scoreUI.text = System.Math.Round(timer, 2).ToString() + "''";
			}
		}

		if(gameType == 4 || gameType == 5){
			if (startGame){
				timerCustom -= Time.deltaTime;

				// Clamps at 0 and stops the game, which clears startGame, so the game-over prefab
				// is created once.
				if(timerCustom <= 0){
					timerCustom = 0;
					stopGame();
					Transform gameOverInterface = GlobalScript.Instance.gameOverInterfacePrefab;
					Instantiate(gameOverInterface);
				}

				scoreUI.text = System.Math.Round(timerCustom, 2).ToString() + "''";
			}
		}

		//endless generating
		if(gameType == 2 && startGame){
			// y % tileSize keeps the sign of the negative y, so the window is remainders from -1
			// to 0. For example, y = -3 gives -0.5 (inside) and y = -4 gives -1.5 (outside); the
			// flag allows one row per window.
			if(Mathf.Floor(tombolContainer.position.y % tileSize) >= -1){
				if(!haveGeneratedTiles){
					generateTopRowOfTile();
					haveGeneratedTiles = true;
				}
			}
			else {
				haveGeneratedTiles = false;
			}

			speed += 0.00003f;

			tombolContainer.position += Vector3.up * (-1) * speed;
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Menu");
		}

	}
}

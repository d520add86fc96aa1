/*
 * Handles one tile. A tap on a black tile scores, advances the rows and starts the round; a tap on
 * a white tile loses it, and a black tile that scrolls past the bottom unpressed also ends it. The
 * finish tile records the time when created and shows the end screen once it falls low enough. The
 * pressed flag makes each tile act once.
 */
using UnityEngine;

public class TilePressedScript : MonoBehaviour {
	
	public int tileID;
	public bool isWhite;
	public bool isNeutral;
	public bool isEnd;
	private bool pressed;

	private Transform cont;
	private StageScript theStage;
	private Transform tombolWrong;

	private Animator anim;

	// Use this for initialization
	void Start () {
	
		cont = transform.parent;
		theStage = FindObjectOfType<StageScript>();
		tombolWrong = theStage.buttonWrong;

		if(!isWhite){
			anim = GetComponent<Animator>();
		}

		// The finish tile stores the round time through setTimer, which keeps it as best only if
		// it is lower, and then advances one row.
		if(isEnd && theStage.score > 60){
			GlobalScript.Instance.setTimer(theStage.timer);
			LeanTween.move(cont.gameObject, new Vector2(cont.position.x, cont.position.y - 2.5f), 0.15f).setEase(LeanTweenType.easeOutSine);
			theStage.generateTopRowOfTile();
		}

	}

	void OnMouseDown(){
		if(isNeutral || pressed){
			return;
		}

    	// In mode 1, only taps on tiles in the lower half (y ≤ 0) count.
    	if(transform.position.y > 0f && theStage.gameType == 1){
			return;
		}

		//if white touched
		if(isWhite){
			GlobalScript.Instance.setTimer(0);
			theStage.isLostLevel = true;
			GlobalScript.Instance.setGameOverPos(transform.position);
			ShowGameOver();
		}
		else {
			//if black touched
			if (!theStage.startGame){
				theStage.startGame = true;
			}

			//bouncing animation
			if(GlobalScript.Instance.tileAnimation){
				LeanTween.scale(gameObject, new Vector2(0.7f, 0.7f), .1f).setEase(LeanTweenType.easeOutSine).setOnComplete(bounceBack);
			}

			// Every mode except arcade (2) moves the rows down 2.5 per tap, while arcade scrolls
			// in StageScript.Update.
			if(theStage.gameType == 1 || theStage.gameType == 3 || theStage.gameType == 4 || theStage.gameType == 5){
				LeanTween.move(cont.gameObject, new Vector2(cont.position.x, cont.position.y - 2.5f), 0.15f).setEase(LeanTweenType.easeOutSine);
				theStage.generateTopRowOfTile();
			}

			theStage.addScore();

			// Checked after addScore increments the score, so relay gains 10 s at scores 50, 100,
			// 150 and so on.
			if(theStage.gameType == 5 && theStage.score % 50 == 0){
				theStage.addTimerCustom(10f);
			}

			if(anim != null){
				anim.SetTrigger("Pressed");
			}

			pressed = true;
		}

	}

	void bounceBack(){
		LeanTween.scale(gameObject, new Vector2(1f, 1f), .2f).setEase(LeanTweenType.easeInSine).setOnComplete(DeleteMe);
	}

	void DeleteMe(){
		if(gameObject != null){
			Destroy(gameObject);
		}
	}

	void ShowGameOver(){
		Transform gameOverInterface = GlobalScript.Instance.gameOverInterfacePrefab;
		Instantiate(gameOverInterface);
		Transform tembokPenghalang = Instantiate(tombolWrong);
		tembokPenghalang.transform.parent = theStage.tombolContainer.transform;
		tembokPenghalang.position = GlobalScript.Instance.getGameOverPos();

		SoundEffectsHelper.Instance.MakeErrorSound();
	}

	// Update is called once per frame
	void Update () {

		if(isEnd == false && !isWhite){
			if(transform.position.y < -5.5f){
				if(!pressed){
					GlobalScript.Instance.setGameOverPos(transform.position);
					ShowGameOver();
					// Moves the container so this tile ends at y = -3.75; for example, a tile at
					// -5.6 lifts the container by 1.85.
					LeanTween.move(cont.gameObject, new Vector2(cont.position.x, cont.position.y - transform.position.y - 3.75f), 0.2f).setEase(LeanTweenType.easeOutSine);
					pressed = true;
				}
			}
		}

		if(isEnd){
			if(transform.position.y < -3f && !pressed){
				pressed = true;
				theStage.isLostLevel = false;
				SoundEffectsHelper.Instance.MakePianoSound("7");
				Transform gameOverInterface = GlobalScript.Instance.gameOverInterfacePrefab;
				Instantiate(gameOverInterface);
			}
		}

		//out of game screen
		if(transform.position.y < -6f){
			// Tiles below -6 are removed here, which is also how pressed tiles go when
			// tileAnimation is off.
			DeleteMe();
		}

	}
}

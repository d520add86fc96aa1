/*
 * Draws the extra-menu options with immediate-mode GUI while showGUI is set. There is one toggle
 * per song, and its result is written straight back to SongHandler on each GUI pass; a further
 * toggle controls the tile animation. Start places the two panel headings.
 */
using UnityEngine;

public class MoreMenuScript : MonoBehaviour {

	public bool showGUI;
	public GUISkin testGUIskin;
	SongHandler songHandler;

	// Use this for initialization
	void Start () {

		GlobalScript.Instance.createTextMesh("Song List", new Vector3(-1.2f, -5.75f, -1f), 250);
		GlobalScript.Instance.createTextMesh("Options", new Vector3(-1.2f, -10.8f, -1f), 250);
		songHandler = FindObjectOfType<SongHandler>();

	}
	
	void OnGUI () {
		if(showGUI){

			for(int i=0; i<songHandler.songList.Length; i++){
				// Sizes scale with the screen, and rows start at 2.5/20 of its height,
				// Screen.height/25 apart. For example, an 800 px height gives rows at 100, 132 and
				// 164.
				testGUIskin.customStyles[0].fontSize = Screen.height / 40;
				testGUIskin.customStyles[0].padding.left =  Screen.width / 10;
				songHandler.setSongEnables(i, GUI.Toggle(new Rect(30, 2.5f * Screen.height / 20 + (Screen.height / 25) * i, Screen.width / 18, Screen.height / 28f), songHandler.getSongEnableNum(i), songHandler.getSongNameNum(i), testGUIskin.customStyles[0]));
			}

			GlobalScript.Instance.tileAnimation = GUI.Toggle(new Rect(30, 6.5f * Screen.height / 10, Screen.width / 18, Screen.height / 28f), GlobalScript.Instance.tileAnimation, "Tile Pressed Animation", testGUIskin.customStyles[0]);

		}

	
	}
}

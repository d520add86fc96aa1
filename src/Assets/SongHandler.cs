/*
 * Keeps the song text assets, with a name and an enabled flag for each; both arrays exist only
 * after Start has run.
 */
using UnityEngine;

public class SongHandler : MonoBehaviour {

	public TextAsset[] songList;
	private string[] songNames;
	private bool[] songEnables;

	// Use this for initialization
	void Start () {



		songNames = new string[songList.Length];
		songEnables = new bool[songList.Length];

		for(int i = 0; i<songList.Length; i++){
			songNames[i] = songList[i].name;
			songEnables[i] = true;
		}

	
	}

	/// <summary>
	/// Takes a 1-based song number and splits that asset's text on '_' into note tokens; for
	/// example, "1_2_+1#" gives "1", "2" and "+1#".
	/// </summary>
	public string[] selectSong (int value){
		string text = songList[value-1].text;
		char[] token = new char[]{'_'};
		string[] splitted = text.Split(token);
		return splitted;
	}

	//getter and setter

	public string[] getSongNames(){
		return songNames;
	}

	public string getSongNameNum(int value){
		return songNames[value];
	}

	public bool[] getSongEnables(){
		return songEnables;
	}

	public bool getSongEnableNum(int value){
		return songEnables[value];
	}

	public void setSongEnables(int num, bool value){
		songEnables[num] = value;
	}
}

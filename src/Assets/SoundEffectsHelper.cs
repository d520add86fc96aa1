/*
 * Plays one-shot sound effects from a static Instance: button, error and piano notes.
 * MakePianoSound maps a note token to a clip, and every sound goes through PlayClipAtPoint at this
 * object's position.
 */
using UnityEngine;

public class SoundEffectsHelper : MonoBehaviour {

	public static SoundEffectsHelper Instance;

	public AudioClip ButtonSound;

	public AudioClip ComboSound1u;
	public AudioClip ComboSound2u;
	public AudioClip ComboSound3u;
	public AudioClip ComboSound4u;
	public AudioClip ComboSound5u;
	public AudioClip ComboSound6u;
	public AudioClip ComboSound7u;	

	public AudioClip ComboSound1;
	public AudioClip ComboSound1b;
	public AudioClip ComboSound2;
	public AudioClip ComboSound3;
	public AudioClip ComboSound4;
	public AudioClip ComboSound4b;
	public AudioClip ComboSound5;
	public AudioClip ComboSound5b;
	public AudioClip ComboSound6;
	public AudioClip ComboSound7;
	public AudioClip ComboSound8;
	public AudioClip ComboSound8b;
	public AudioClip ComboSound9;
	public AudioClip ComboSound9b;
	public AudioClip ComboSound10;
	public AudioClip ComboSound11;
	public AudioClip ComboSound12;

	public AudioClip ErrorSound;

	/// <summary>
	/// A second instance logs an error but still replaces Instance.
	/// </summary>
	void Awake(){
		if (Instance != null)
		{
			Debug.LogError("Multiple instances of SoundEffectsHelper!");
		}
		
		Instance = this;
	}

	public void MakeButtonSound(){
		MakeSound(ButtonSound);
	}

	public void MakePianoSound(string value){

		// A bare digit is the middle octave, a '-' prefix selects the lower clips ending in u, and
		// a '+' prefix maps from ComboSound8 upward. A trailing '#' picks the b clip, and "0" is a
		// rest that plays nothing. Matching is exact, so a token such as "2\n" falls to default
		// and plays ComboSound12, the same as "+5".
		switch(value){
		case "-1":
			MakeSound(ComboSound1u);
			break;
		case "-2":
			MakeSound(ComboSound2u);
			break;
		case "-3":
			MakeSound(ComboSound3u);
			break;
		case "-4":
			MakeSound(ComboSound4u);
			break;
		case "-5":
			MakeSound(ComboSound5u);
			break;
		case "-6":
			MakeSound(ComboSound6u);
			break;
		case "-7":
			MakeSound(ComboSound7u);
			break;						
		case "0":
			break;
		case "1":
			MakeSound(ComboSound1);
			break;
		case "1#":
			MakeSound(ComboSound1b);
			break;			
		case "2":
			MakeSound(ComboSound2);
			break;
		case "3":
			MakeSound(ComboSound3);
			break;
		case "4":
			MakeSound(ComboSound4);
			break;
		case "4#":
			MakeSound(ComboSound4b);
			break;			
		case "5":
			MakeSound(ComboSound5);
			break;
		case "5#":
			MakeSound(ComboSound5b);
			break;			
		case "6":
			MakeSound(ComboSound6);
			break;
		case "7":
			MakeSound(ComboSound7);
			break;
		case "+1":
			MakeSound(ComboSound8);
			break;
		case "+1#":
			MakeSound(ComboSound8b);
			break;			
		case "+2":
			MakeSound(ComboSound9);
			break;
		case "+2#":
			MakeSound(ComboSound9b);
			break;			
		case "+3":
			MakeSound(ComboSound10);
			break;
		case "+4":
			MakeSound(ComboSound11);
			break;
		case "+5":
			MakeSound(ComboSound12);
			break;
		default:
			MakeSound(ComboSound12);
			break;
		}
		

	}

	public void MakeErrorSound(){
		MakeSound(ErrorSound);
	}
	
	private void MakeSound(AudioClip originalClip){
		// PlayClipAtPoint creates a temporary audio source for each clip, so overlapping notes
		// each get their own source.
		AudioSource.PlayClipAtPoint(originalClip, transform.position);
	}
}

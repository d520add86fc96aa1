// The host's part, as the Unity editor would hold it: the three scenes and the prefabs that the
// scripts expect, then typed commands played frame by frame, with what the camera shows after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starting loads scene 0 at once, so the first Show already prints the splash scene; PlayerPrefs
/// live in a file beside the binary and carry over between runs.
/// </summary>
public static class Program {

	public static void Main(){
		Engine.Start(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"), Scenes());
		Console.Write(Engine.Show());
		string line;
		// Stops at end of input or once a script has called Application.Quit.
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			string[] words = line.Trim().Split(' ', 2);
			// Words that fail to parse count as 0, and a bare command gets two zeros, so
			// numbers[0] always exists; "wait 0.5" runs Math.Round(0.5 * 60) = 30 frames, and a
			// bare "wait" runs none.
			float[] numbers = words.Length > 1 ? words[1].Split(' ').Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f).ToArray() : new float[2];
			switch(words[0]){
			case "wait":
				Engine.Wait(numbers[0]);
				break;
			case "click":
				// A click given one number lands at height 0.
				Engine.Click(numbers[0], numbers.Length > 1 ? numbers[1] : 0f);
				break;
			case "key":
				// Any "key" command presses Escape, the only KeyCode there is.
				Engine.Key(KeyCode.Escape);
				break;
			case "toggle":
				// The rest of the line, inner spaces kept, must equal a toggle's label exactly.
				Engine.Toggle(words.Length > 1 ? words[1] : "");
				break;
			default:
				Console.WriteLine("commands: wait S, click X Y, key escape, toggle LABEL");
				break;
			}
			Console.Write(Engine.Show());
		}
	}

	// the scenes in build order; the prefabs are built once, outside any scene
	public static (string, Action)[] Scenes(){
		// Prefabs stay out of the scene, so Show and clicks ignore them until Instantiate copies
		// them in; every scene load reuses these same objects.
		TextMesh textUI = Engine.Prefab("textUI").AddComponent<TextMesh>();
		GameObject gameOver = Engine.Prefab("GameOverInterface");
		gameOver.AddComponent<GameEndScript>();
		// The backdrop sits at z 1 and the buttons at z -1; a click picks the lowest z, so the
		// buttons win where they overlap the 6 by 10 backdrop.
		Child(gameOver, Box("bgRed", 6f, 10f), 0f, 0f, 1f);
		// No collider is added here: GameEndButtonScript.Start adds a 1 by 1 one, which this scale
		// stretches to a 2.5 by 1.2 click area, and looks up GameEndScript on the parent, so the
		// button must stay a child.
		Child(gameOver, Scaled(Engine.Prefab("Retry"), 2.5f, 1.2f), -1.5f, -2.5f, -1f).AddComponent<GameEndButtonScript>().retryButton = true;
		Child(gameOver, Scaled(Engine.Prefab("Exit"), 2.5f, 1.2f), 1.5f, -2.5f, -1f).AddComponent<GameEndButtonScript>().exitButton = true;
		// All tiles are 2.5 tall; ordinary ones are 1.5 wide, start and end tiles 6 wide.
		Transform white = Tile("buttonWhite", 1.5f, true, false, false);
		Transform black = Tile("buttonBlack", 1.5f, false, false, false);
		black.gameObject.AddComponent<Animator>();
		Transform start = Tile("buttonStart", 6f, true, true, false);
		Transform end = Tile("buttonEnd", 6f, false, true, true);
		Transform wrong = Box("buttonWrong", 1.5f, 2.5f).transform;

		void splash(){
			MainCamera();
			SplashScreenScript splashScreen = new GameObject("SplashScreen").AddComponent<SplashScreenScript>();
			splashScreen.duration = 3f;
			splashScreen.sponsorURL = "https://sponsor.example.com";
			GameObject global = new GameObject("Global");
			GlobalScript globalScript = global.AddComponent<GlobalScript>();
			globalScript.textUI = textUI;
			globalScript.gameOverInterfacePrefab = gameOver.transform;
			globalScript.ShowAdTurnDelay = 3;
			string songs = Path.Combine(AppContext.BaseDirectory, "Assets", "Songs");
			// Sorted ordinally so the song order does not depend on the file system; a missing
			// Songs folder throws here.
			global.AddComponent<SongHandler>().songList = Directory.GetFiles(songs).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
			SoundEffectsHelper sounds = global.AddComponent<SoundEffectsHelper>();
			// Each AudioClip field gets a clip named after it, which is the name printed when that
			// sound plays.
			foreach(FieldInfo clip in typeof(SoundEffectsHelper).GetFields().Where(f => f.FieldType == typeof(AudioClip))){
				clip.SetValue(sounds, new AudioClip { name = clip.Name });
			}
		}

		void menu(){
			MainCamera();
			new GameObject("Menu").AddComponent<MenuScript>();
			Button("Classic", -1.5f, 3f).classicMode = true;
			Button("Arcade", 1.5f, 3f).arcadeMode = true;
			Button("Free", -1.5f, 0.5f).freeMode = true;
			Button("Zen", 1.5f, 0.5f).zenMode = true;
			Button("Relay", -1.5f, -2f).relayMode = true;
			Button("More", 1.5f, -2f).moreButton = true;
			// Show lists only objects within 5 units of the camera's height, so at y -14 this
			// button stays off the listing while the camera is at 0.
			Button("Back", 1.5f, -14f).moreButton = true;
			new GameObject("MoreMenu").AddComponent<MoreMenuScript>().testGUIskin = new GUISkin { customStyles = new[] { new GUIStyle() } };
		}

		void mainStage(){
			MainCamera();
			StageScript stage = new GameObject("Stage").AddComponent<StageScript>();
			stage.buttonWhite = white;
			stage.buttonBlack = black;
			stage.buttonStart = start;
			stage.buttonEnd = end;
			stage.buttonWrong = wrong;
			stage.tombolContainer = new GameObject("Tiles").transform;
			new GameObject("AdsController").AddComponent<AdsController>();
		}

		// The array index is the build index for LoadLevel(int); the first string is the name
		// LoadLevel(string) looks up.
		return new (string, Action)[] { ("Splash", splash), ("Menu", menu), ("MainStage", mainStage) };
	}

	static void MainCamera(){
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
	}

	static MenuButtonScript Button(string name, float x, float y){
		GameObject button = Scaled(new GameObject(name), 2.8f, 2.2f);
		button.transform.position = new Vector2(x, y);
		return button.AddComponent<MenuButtonScript>();
	}

	static GameObject Scaled(GameObject g, float width, float height){
		g.transform.localScale = new Vector3(width, height, 1f);
		return g;
	}

	static GameObject Box(string name, float width, float height){
		GameObject g = Engine.Prefab(name);
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return g;
	}

	static Transform Tile(string name, float width, bool isWhite, bool isNeutral, bool isEnd){
		TilePressedScript tile = Box(name, width, 2.5f).AddComponent<TilePressedScript>();
		tile.isWhite = isWhite;
		tile.isNeutral = isNeutral;
		tile.isEnd = isEnd;
		return tile.transform;
	}

	static GameObject Child(GameObject parent, GameObject child, float x, float y, float z){
		// Parent first, then localPosition, so the offset ends up relative to the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, z);
		return child;
	}
}

// Stand-in for the Unity player's frame loop (not rebuilt here): the host registers the scenes and
// drives frames, clicks, key presses and GUI toggles, then reads what the camera shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static (string, Action)[] scenes;
		internal static int levelToLoad = -1;
		internal static KeyCode? keyDown;
		internal static bool mouseDown;
		internal static string toggleClicked;
		internal static readonly List<(string, bool)> toggles = new List<(string, bool)>();
		static Vector2 mousePoint;
		static GameObject pressed;

		public static bool quit { get; internal set; }

		// a fresh start: an empty scene, the PlayerPrefs file, then scene 0
		public static void Start(string prefsFile, params (string, Action)[] sceneBuilders){
			objects.ToList().ForEach(g => g.Leave());
			toggles.Clear();
			quit = false;
			AudioListener.pause = false;
			PlayerPrefs.Open(prefsFile);
			scenes = sceneBuilders;
			Load(0);
		}

		// an object outside any scene, for Instantiate
		public static GameObject Prefab(string name){
			return new GameObject(name, false);
		}

		public static void Frame(){
			MonoBehaviour[] behaviours = Behaviours();
			foreach(MonoBehaviour b in behaviours.Where(b => !b.started)){
				b.started = true;
				b.Call("Start");
			}
			if(mouseDown){
				pressed = Hit();
				pressed?.SendMessage("OnMouseDown");
			}
			else if(pressed is not null){
				pressed.SendMessage("OnMouseUp");
				pressed = null;
			}
			foreach(MonoBehaviour b in behaviours){
				b.Call("Update");
			}
			LeanTween.Update();
			toggles.Clear();
			foreach(MonoBehaviour b in Behaviours()){
				b.Call("OnGUI");
			}
			toggleClicked = null;
			keyDown = null;
			if(levelToLoad >= 0){
				Load(levelToLoad);
			}
		}

		public static void Wait(float seconds){
			for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++){
				Frame();
			}
		}

		// pressed in one frame, released in the next
		public static void Click(float x, float y){
			mousePoint = new Vector2(x, y);
			mouseDown = true;
			Frame();
			mouseDown = false;
			Frame();
		}

		public static void Key(KeyCode key){
			keyDown = key;
			Frame();
		}

		public static void Toggle(string label){
			toggleClicked = label;
			Frame();
		}

		// the camera, the texts and the objects with a collider in its view, top row first, then the toggles drawn
		public static string Show(){
			Vector3 cam = Camera.main.transform.position;
			StringBuilder screen = new StringBuilder("camera " + Number(cam.x) + " " + Number(cam.y) + "\n");
			var seen = new List<(Vector3, string)>();
			foreach(GameObject g in objects){
				Vector3 p = g.transform.position;
				if(Math.Abs(p.x - cam.x) <= 3f && Math.Abs(p.y - cam.y) <= 5f){
					string at = " " + Number(p.x) + " " + Number(p.y);
					seen.AddRange(g.components.OfType<TextMesh>().Select(t => (p, "text \"" + t.text + "\"" + at)));
					seen.AddRange(g.components.OfType<BoxCollider2D>().Select(c => (p, "object " + g.name + at)));
				}
			}
			foreach((Vector3 p, string line) in seen.OrderBy(s => -Math.Round(s.Item1.y, 2)).ThenBy(s => s.Item1.x)){
				screen.AppendLine(line);
			}
			foreach((string label, bool on) in toggles){
				screen.AppendLine("toggle [" + (on ? "x" : " ") + "] " + label);
			}
			return screen.AppendLine().ToString();
		}

		static string Number(float f){
			return (Math.Round(f, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
		}

		static MonoBehaviour[] Behaviours(){
			return Object.FindObjectsOfType<MonoBehaviour>();
		}

		// the nearest object whose box collider holds the mouse point
		static GameObject Hit(){
			return objects.Where(g => g.GetComponent<BoxCollider2D>() is BoxCollider2D c &&
				Math.Abs(g.transform.position.x - mousePoint.x) <= c.size.x * g.transform.localScale.x / 2f &&
				Math.Abs(g.transform.position.y - mousePoint.y) <= c.size.y * g.transform.localScale.y / 2f)
				.OrderBy(g => g.transform.position.z).FirstOrDefault();
		}

		// every scene object but those kept through loads goes, then the scene's builder runs
		static void Load(int index){
			levelToLoad = -1;
			objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(g => g.Leave());
			scenes[index].Item2();
		}
	}
}

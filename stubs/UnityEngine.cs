// Stand-in for the Unity engine (not rebuilt here): only the members that the game's scripts,
// the LeanTween stand-in and the example call. The frame loop that runs them is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// a destroyed object == null, as the scripts expect
		public static bool operator ==(Object a, Object b){
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override bool Equals(object o){ return o is Object other && this == other; }
		public override int GetHashCode(){ return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = source.Clone(source.name + "(Clone)");
			copy.Enter();
			if(original is GameObject){
				return copy as T;
			}
			return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
		}

		/// <summary>
		/// Destruction is immediate here and no OnDestroy is called, unlike Unity, which destroys
		/// at the end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o){
			if(o is GameObject g){
				g.transform.parent = null;
				g.Leave();
			}
			else if(o is Component c){
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object o){
			((GameObject)o).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.objects.SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool live, kept;

		public GameObject(string name) : this(name, true){}

		internal GameObject(string name, bool scene){
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if(scene){
				Enter();
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if(live){
				c.Call("Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string method){
			foreach(Component c in components.ToArray()){
				c.Call(method);
			}
		}

		public static GameObject Find(string name){
			return Engine.objects.FirstOrDefault(g => g.name == name);
		}

		// a copy of this object, its components (field values copied) and its children, outside the scene
		internal GameObject Clone(string cloneName){
			GameObject copy = new GameObject(cloneName, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach(Component c in components.Skip(1)){
				// Fields are copied as they are, so references to other components keep pointing
				// at the original, unlike Unity, which points references within the copied
				// hierarchy at the copies.
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach(Transform child in transform.children){
				Transform cc = child.gameObject.Clone(child.gameObject.name).transform;
				cc.parent = copy.transform;
				cc.localPosition = child.localPosition;
			}
			return copy;
		}

		// puts this object and its children in the scene, then wakes their behaviours
		internal void Enter(){
			List<GameObject> all = new List<GameObject>();
			Walk(all);
			foreach(GameObject g in all){
				g.live = true;
				Engine.objects.Add(g);
			}
			foreach(GameObject g in all){
				foreach(Component c in g.components.ToArray()){
					c.Call("Awake");
				}
			}
		}

		internal void Leave(){
			List<GameObject> all = new List<GameObject>();
			Walk(all);
			foreach(GameObject g in all){
				g.destroyed = true;
				g.live = false;
				Engine.objects.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		void Walk(List<GameObject> all){
			all.Add(this);
			foreach(Transform child in transform.children){
				child.gameObject.Walk(all);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy(){
			return (Component)MemberwiseClone();
		}

		// a message by name, public or private
		internal void Call(string method){
			if(!destroyed){
				GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			// Only the parent's position is added here; Unity also applies the parent's rotation
			// and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// setting the parent keeps the world position
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform FindChild(string childName){
			return children.FirstOrDefault(t => t.gameObject.name == childName);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k){ return new Vector3(a.x * k, a.y * k, a.z * k); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b;
		public static Color yellow { get { return new Color { r = 1f, g = 0.92f }; } }
		public static Color white { get { return new Color { r = 1f, g = 1f, b = 1f }; } }
	}

	public class TextMesh : Component {
		public string text;
		public int fontSize;
		public Color color;
	}

	public class BoxCollider2D : Component {
		public Vector2 size = new Vector2(1f, 1f);
	}

	// no animation is drawn here
	public class Animator : Component {
		/// <summary>
		/// The trigger is ignored in this stub; Unity sets it on the animator's controller.
		/// </summary>
		public void SetTrigger(string trigger){}
	}

	public class Camera : Component {
		public float aspect;
		/// <summary>
		/// The first camera found counts as main here, unlike Unity, which looks for the camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class TextAsset : Object {
		public readonly string text;
		public TextAsset(string text){ this.text = text; }
	}

	public class AudioClip : Object {}

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position){
			if(!AudioListener.pause){
				Console.WriteLine("sound " + clip.name);
			}
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class RectOffset {
		public int left;
	}

	public class GUIStyle {
		public int fontSize;
		public RectOffset padding = new RectOffset();
	}

	public class GUISkin {
		public GUIStyle[] customStyles;
	}

	public static class GUI {
		// returns !value in the frame that the player clicks the toggle of that label
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style){
			if(Engine.toggleClicked == text){
				Engine.toggleClicked = null;
				value = !value;
			}
			Engine.toggles.Add((text, value));
			return value;
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 600 by 1000 here, where Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 600; } }
		public static int height { get { return 1000; } }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key){ return Engine.keyDown == key; }
		public static bool GetMouseButtonDown(int button){ return button == 0 && Engine.mouseDown; }
	}

	public static class Application {
		public static void LoadLevel(int index){ Engine.levelToLoad = index; }
		public static void LoadLevel(string name){ Engine.levelToLoad = Array.FindIndex(Engine.scenes, s => s.Item1 == name); }
		public static void Quit(){ Engine.quit = true; }
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url){ Console.WriteLine("url " + url); }
	}

	// keeps its keys in one file, set by the host, so they last between runs
	public static class PlayerPrefs {
		static Dictionary<string, string> keys = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path){
			file = path;
			keys = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static bool HasKey(string key){ return keys.ContainsKey(key); }
		public static float GetFloat(string key){ return HasKey(key) ? float.Parse(keys[key], CultureInfo.InvariantCulture) : 0f; }
		public static string GetString(string key){ return HasKey(key) ? keys[key] : ""; }
		public static void SetFloat(string key, float value){ SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetString(string key, string value){
			keys[key] = value;
			// The file is rewritten on every set here; Unity writes prefs to disk on quit or on
			// PlayerPrefs.Save.
			File.WriteAllLines(file, keys.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine("log " + message); }
		public static void LogWarning(object message){ Console.WriteLine("warning " + message); }
		public static void LogError(object message){ Console.WriteLine("error " + message); }
	}

	public static class Mathf {
		public static int RoundToInt(float f){ return (int)Math.Round(f); }
		public static int FloorToInt(float f){ return (int)Math.Floor(f); }
		public static float Floor(float f){ return (float)Math.Floor(f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static float value { get { return random.NextSingle(); } }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 1/60 here; Unity gives the time the last frame actually took.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}
}

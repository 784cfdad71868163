// Stand-in for the Unity engine (UnityEngine): no renderer, sound or device, only the members the scripts call
// and the host's part (scene building, frame steps, input, level loads, prefs) that the example and the tests drive.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject go) {
				GameObject.scene.Remove(go);
			}
		}

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs to the first yield now, then one step at the end of each frame.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				Engine.coroutines.Add((this, routine));
			}
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<T> GetComponents<T>() {
			return components.OfType<T>();
		}

		internal static void DestroyScene() {
			foreach (GameObject go in scene.ToList()) {
				Destroy(go);
			}
		}

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		// Calls the method of that name, private or not, on every component that has one.
		public void SendMessage(string methodName, object value) {
			foreach (Component component in components.ToList()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(component, new[] { value });
				}
			}
		}
	}

	// The host's part: a new start of the app and a frame step.
	public static class Engine {
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

		// An empty scene, no input, and the prefs read again from persistentDataPath.
		public static void Restart() {
			GameObject.DestroyScene();
			coroutines.Clear();
			Input.keysDown.Clear();
			Input.touchCount = 0;
			Debug.logged.Clear();
			PlayerPrefs.values = null;
			Application.loadedLevelName = "";
			Application.quitRequested = false;
			Application.openedURL = null;
			CameraDevice.Instance = new CameraDevice();
		}

		// Start once before the first Update of each active, enabled script, then Update, then the coroutines.
		public static void Frame(float deltaTime = 0.1f) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> scripts = GameObject.scene.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && Runs(script)) {
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.started && Runs(script)) {
					Call(script, "Update");
				}
			}
			foreach ((MonoBehaviour owner, IEnumerator routine) in coroutines.ToList()) {
				if (!owner.gameObject || !routine.MoveNext()) {
					coroutines.Remove((owner, routine));
				}
			}
			foreach (AudioSource source in GameObject.scene.SelectMany(go => go.GetComponents<AudioSource>())) {
				if (source.isPlaying) {
					source.time += deltaTime;
				}
			}
			Input.keysDown.Clear();
		}

		private static bool Runs(MonoBehaviour script) {
			return script.gameObject && script.enabled && script.gameObject.activeInHierarchy;
		}

		private static void Call(MonoBehaviour script, string methodName) {
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) {
				method.Invoke(script, null);
			}
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Time {
		public static float deltaTime;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		private AudioClip playingClip;
		// Seconds played of the clip; the frame step advances it.
		public float time;

		public bool isPlaying { get; private set; }

		// A new clip stops the source.
		public AudioClip clip {
			get { return playingClip; }
			set { Stop(); playingClip = value; }
		}

		// Restarts a playing clip; a paused one resumes at its time, a stopped one starts at 0.
		public void Play() {
			if (isPlaying) {
				time = 0;
			}
			isPlaying = true;
		}

		public void Pause() {
			isPlaying = false;
		}

		public void Stop() {
			isPlaying = false;
			time = 0;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.position = position;
			source.clip = clip;
			source.Play();
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		// Set by the host: the fingers on the screen.
		public static int touchCount;

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}

		// The host presses a key for the next frame only.
		public static void PressKey(KeyCode key) {
			keysDown.Add(key);
		}
	}

	public static class Application {
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentDataPath");
		public static string loadedLevelName = "";
		// What the app asked of the platform, for the host to read.
		public static bool quitRequested;
		public static string openedURL;

		// Destroys the current scene; the host then builds the one named.
		public static void LoadLevel(string name) {
			Debug.Log("LoadLevel " + name);
			GameObject.DestroyScene();
			loadedLevelName = name;
		}

		public static void LoadLevelAsync(string name) {
			LoadLevel(name);
		}

		public static void Quit() {
			Debug.Log("Quit");
			quitRequested = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
			openedURL = url;
		}
	}

	public static class Debug {
		public static readonly List<string> logged = new List<string>();

		public static void Log(object message) {
			logged.Add("" + message);
			Console.WriteLine(message);
		}
	}

	// Kept in a file under persistentDataPath: Save writes it, the first read loads it.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	public class Animator : Behaviour {
		private readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			parameters[name] = value;
		}

		public int GetInteger(string name) {
			return parameters.GetValueOrDefault(name);
		}

		public void SetTrigger(string name) {
			parameters[name] = 1;
		}

		public bool GetBool(string name) {
			return GetInteger(name) != 0;
		}
	}

	public class Sprite : Object {
	}

	public class GUIStyle {
	}

	public enum TextureFormat {
		RGB24
	}

	public class WaitForEndOfFrame {
	}

	public class Texture2D : Object {
		private readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		// No renderer: the pixels stay blank.
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}

		// An RGB PNG of the blank pixels: every row is a filter byte and black pixels.
		public byte[] EncodeToPNG() {
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal)) {
				zlib.Write(new byte[(width * 3 + 1) * height]);
			}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 2;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteChunk(Stream png, string type, byte[] data) {
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(body);
			// CRC-32 of the type and data
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int bit = 0; bit < 8; bit++) {
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			png.Write(number);
		}
	}

	public delegate void AndroidJavaRunnable();

	// No Android here: an object is its class name, the UI thread runs the runnable at once, static calls are logged.
	public class AndroidJavaObject {
		private readonly string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public void Call(string methodName, params object[] args) {
			if (methodName == "runOnUiThread") {
				((AndroidJavaRunnable)args[0])();
			}
		}

		public void CallStatic(string methodName, params object[] args) {
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public override string ToString() {
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}

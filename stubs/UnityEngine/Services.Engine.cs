// Stand-in for the Unity engine's services: Debug, Input, Screen, Application, PlayerPrefs, Resources,
// GUI and the scene manager. Input is fed by the host; PlayerPrefs are kept in a file under
// Application.persistentDataPath, which the PERSISTENT_DATA_PATH environment variable can point elsewhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
	public static class Debug {
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Input {
		static bool pressed, wasPressed;
		static readonly HashSet<string> keys = new HashSet<string>(), nextKeys = new HashSet<string>();
		static bool nextPressed;
		public static Vector3 mousePosition { get; private set; }

		/** The host's touch for the next frame: the pointer's screen position and whether it is pressed. */
		public static void SetPointer(Vector3 screenPosition, bool down) { mousePosition = screenPosition; nextPressed = down; }
		/** The host holds a key (such as "space") for the next frame. */
		public static void HoldKey(string name) { nextKeys.Add(name.ToLowerInvariant()); }

		internal static void BeginFrame() {
			wasPressed = pressed; pressed = nextPressed;
			keys.Clear(); keys.UnionWith(nextKeys); nextKeys.Clear();
		}
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed; }
		public static bool GetKey(string name) { return keys.Contains(name.ToLowerInvariant()); }
	}

	public static class Screen {
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Application {
		public static string version = "1.0";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/** Reachable only while the http_proxy setting is present: a proxy on this machine is the only way out. */
		public static NetworkReachability internetReachability {
			get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "FootballGame");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		/** The device would open the address; here it is printed. */
		public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					string path = FilePath;
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return values;
			}
		}
		/** Forgets what was read, so that the next call reads the file again (a new start of the game). */
		public static void Reload() { values = null; }
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources {
		/** Every object of the type, active or not (assets included, as in the engine). */
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.FindObjects(type, true); }
	}

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
	public static class GUI {
		/** The labels drawn by this frame's OnGUI, for the host to show. */
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text) { labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }
	public struct Scene {
		public string name { get; internal set; }
		public bool isLoaded { get { return name != null && Engine.loadedScenes.Contains(name); } }
	}
	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.LoadSceneAsync(sceneName); }
		public static bool UnloadScene(string sceneName) { Engine.UnloadScene(sceneName); return true; }
		public static Scene GetSceneByName(string name) { return new Scene { name = name }; }
	}
}

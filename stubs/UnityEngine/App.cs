// Stand-in for the Unity engine: Time, Application, PlayerPrefs, Resources, WWW, AssetBundle, Debug, Input, Screen, GUI, SystemInfo, device bridges.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, real;
		static float scale = 1;
		public static float time => (float)timeD;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime => frameCount > 0 ? 0.02f : 0;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
		public static float realtimeSinceStartup => (float)real;
		public static float unscaledTime => (float)real;
		public static float timeSinceLevelLoad => (float)(timeD - levelStart);
		internal static double levelStart;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Each Advance counts as one fixed 0.02-second frame, so deltaTime is always 0.02 times
		/// timeScale and unscaledDeltaTime stays 0.02; Unity measures each frame's real duration
		/// instead.
		/// </summary>
		internal static void Advance() { frameCount++; real += 0.02; deltaTime = 0.02f * scale; timeD += 0.02 * scale; }
		internal static void Reset() { timeD = real = levelStart = 0; scale = 1; deltaTime = 0; frameCount = 0; fixedDeltaTime = 0.02f; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class Application
	{
		static string pdp;
		/// <summary>
		/// Always reports an Android player outside the editor, whatever machine runs the code,
		/// unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static string openedURL { get; internal set; }
		public static string version => "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Unity's persistentDataPath is read-only; here a setter switches the folder and reloads
		/// PlayerPrefs from the new one.
		/// </summary>
		public static string persistentDataPath
		{
			get { var p = pdp ?? Path.Combine(Directory.GetCurrentDirectory(), "save"); Directory.CreateDirectory(p); return p; }
			set { pdp = value; PlayerPrefs.Reload(); }
		}
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		public static void LoadLevel(string name) => Engine.LoadScene(name, 0);
		public static void LoadLevel(int index) => Engine.LoadScene(index.ToString(), index);
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.frameEnd.Add(() => { Engine.LoadScene(name, 0); op.done = true; }); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { var op = new AsyncOperation(); Engine.frameEnd.Add(() => { Engine.LoadScene(index.ToString(), index); op.done = true; }); return op; }
		/// <summary>
		/// Unity's Quit ends the player and is ignored in the editor; here the process keeps
		/// running, only a flag is set, and OnApplicationQuit runs at once on each behaviour not
		/// yet destroyed.
		/// </summary>
		public static void Quit()
		{
			Engine.QuitCalled = true;
			foreach (var b in Engine.behaviours.ToArray()) if (!b.destroyed) Engine.CallLife(b, "OnApplicationQuit");
		}
		/// <summary>
		/// Nothing is opened: the URL is only kept in openedURL, unlike Unity, which hands it to
		/// the system.
		/// </summary>
		public static void OpenURL(string url) => openedURL = url;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> data;
		static PlayerPrefs() => Reload();
		static string File_ => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		internal static void Reload()
		{
			try { data = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(File_)) : new Dictionary<string, JsonElement>(); }
			catch (Exception) { data = new Dictionary<string, JsonElement>(); }
		}
		/// <summary>
		/// Each Set writes the whole file to disk at once, where Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		static void Set(string key, object v) { data[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void Save() => File.WriteAllText(File_, JsonSerializer.Serialize(data));
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0);
		public static float GetFloat(string key, float defaultValue) => data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		public static bool HasKey(string key) => data.ContainsKey(key);
		public static void DeleteKey(string key) { data.Remove(key); Save(); }
		public static void DeleteAll() { data.Clear(); Save(); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		public static void Register(string path, Object obj) { registered[path] = obj; if (obj is GameObject g && g.transform.parent == null) Engine.Detach(g); }
		public static Object Load(string path)
		{
			if (registered.TryGetValue(path, out var o) && o) return o;
			var root = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (var ext in new[] { ".txt", ".json", ".bytes", ".csv", ".xml" })
			{
				var f = Path.Combine(root, path + ext);
				if (File.Exists(f)) { var b = File.ReadAllBytes(f); return new TextAsset(new StreamReader(new MemoryStream(b), true).ReadToEnd()) { raw = b, name = Path.GetFileName(path) }; }
			}
			return null;
		}
		public static Object Load(string path, Type type) { var o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };
		public static void UnloadAsset(Object asset) { }
	}

	public class AssetBundle : Object
	{
		internal byte[] data; internal bool unloaded;
		/// <summary>
		/// The bundle's bytes are never read: every name is looked up among objects given to
		/// Resources.Register, unlike Unity, which loads assets from the bundle's own data.
		/// </summary>
		public Object mainAsset => Load(name);
		public Object Load(string name) => unloaded ? null : Resources.registered.TryGetValue(name, out var o) ? o : null;
		public Object Load(string name, Type type) { var o = Load(name); return type.IsInstanceOfType(o) ? o : null; }
		public T LoadAsset<T>(string name) where T : Object => Load(name) as T;
		public Object LoadAsset(string name) => Load(name);
		public bool Contains(string name) => Load(name) != null;
		public void Unload(bool unloadAllLoadedObjects) => unloaded = true;
	}

	public class WWW : IDisposable
	{
		readonly int readyFrame; byte[] data; string err;
		public string url { get; }
		public WWW(string url)
		{
			this.url = url; readyFrame = Time.frameCount + 1;
			if (url != null && url.StartsWith("file://"))
			{
				var path = Uri.UnescapeDataString(url.Substring(7));
				if (File.Exists(path)) data = File.ReadAllBytes(path); else err = "Couldn't open file " + path;
			}
			else err = "no network";
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
		public bool isDone => Time.frameCount >= readyFrame;
		public float progress => isDone ? 1 : 0;
		public string error => isDone ? err : null;
		public byte[] bytes => isDone && data != null ? data : new byte[0];
		public string text => isDone && data != null ? System.Text.Encoding.UTF8.GetString(data) : "";
		AssetBundle bundle;
		public AssetBundle assetBundle => !isDone || data == null ? null : bundle ??= new AssetBundle { data = data, name = Path.GetFileNameWithoutExtension(url) };
		public Texture2D texture { get { var t = new Texture2D(2, 2); if (isDone && data != null) t.LoadImage(data); return t; } }
		public void Dispose() { }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to Engine.Logs, and to the console only when Engine.Echo is set; the context
		/// object is ignored.
		/// </summary>
		static void Add(string kind, object m)
		{
			var line = kind + (m ?? "Null");
			Engine.Logs.Add(line);
			if (Engine.Echo) Console.WriteLine(line);
		}
		public static void Log(object message) => Add("", message);
		public static void Log(object message, Object context) => Add("", message);
		public static void LogWarning(object message) => Add("Warning: ", message);
		public static void LogWarning(object message, Object context) => Add("Warning: ", message);
		public static void LogError(object message) => Add("Error: ", message);
		public static void LogError(object message, Object context) => Add("Error: ", message);
		public static void LogException(Exception e) => Add("Exception: ", e);
		public static void LogException(Exception e, Object context) => Add("Exception: ", e);
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// SetKey and SetMouseButton are not in Unity and are the only way keys get pressed here; a
		/// change shows in GetKeyDown or GetKeyUp for one frame, starting at the next BeginFrame.
		/// </summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed == keys.Contains(key)) return;
			if (pressed) { keys.Add(key); nextDown.Add(key); nextUp.Remove(key); } else { keys.Remove(key); nextUp.Add(key); nextDown.Remove(key); }
		}
		public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed);
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
		public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k);
		public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear(); down.UnionWith(nextDown); up.UnionWith(nextUp); nextDown.Clear(); nextUp.Clear();
		}
		internal static void Clear() { keys.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); mousePosition = Vector3.zero; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End = 279,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a settable 960 by 640, where Unity reports the real window size and keeps
		/// width and height read-only.
		/// </summary>
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static int sleepTimeout { get; set; } = -2;
		public static bool fullScreen { get; set; } = true;
	}

	public class GUIStyle { }
	/// <summary>
	/// Nothing is drawn: Button always returns false and TextField gives back its text unchanged,
	/// unlike Unity's GUI, which responds to input.
	/// </summary>
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) => false;
		public static bool Button(Rect position, string text, GUIStyle style) => false;
		public static bool Button(Rect position, Texture image) => false;
		public static string TextField(Rect position, string text) => text;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The id is a random GUID kept in a file under persistentDataPath, so it changes with that
		/// folder; Unity derives it from the device.
		/// </summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				var f = Path.Combine(Application.persistentDataPath, "device_id.txt");
				if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(f).Trim();
			}
		}
		public static string deviceName => "stand-in device";
		public static string deviceModel => "stand-in model";
		public static DeviceType deviceType => DeviceType.Handheld;
		public static string operatingSystem => "Android OS 4.4";
	}

	public static class iPhoneSettings
	{
		public static string systemName => "Android";
		public static string systemVersion => "4.4";
		public static string uniqueIdentifier => SystemInfo.deviceUniqueIdentifier;
	}

	// The device's Java side: there is none here, so a call does nothing but log what was asked; an object field comes back as such an object.
	public class AndroidJavaObject : IDisposable
	{
		readonly string name;
		public AndroidJavaObject(string className, params object[] args) { name = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")"; }
		public override string ToString() => name;
		T Log<T>(string methodName, object[] args) { Debug.Log("Android: " + name + "." + methodName + "(" + string.Join(", ", args) + ")"); return default; }
		public void Call(string methodName, params object[] args) => Log<object>(methodName, args);
		public T Call<T>(string methodName, params object[] args) => Log<T>(methodName, args);
		public void CallStatic(string methodName, params object[] args) => Log<object>(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Log<T>(methodName, args);
		public T Get<T>(string fieldName) => default;
		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name + "." + fieldName) : default;
		public void Set<T>(string fieldName, T val) { }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

// Stand-ins for Unity's static services: Time, Application, Debug, PlayerPrefs, Resources, Input, Screen and the
// plain settings classes. Values only; the host sets what a device would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadedAt; } }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		static float levelLoadedAt;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			// This clock grows by the same frame step as the others, so it follows simulated
			// frames rather than the wall clock as in Unity.
			realtimeSinceStartup += dt;
			deltaTime = dt * scale;
			time += deltaTime;
		}

		internal static void LevelLoaded() { levelLoadedAt = time; }

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = unscaledTime = realtimeSinceStartup = levelLoadedAt = 0;
			frameCount = 0;
			scale = 1f;
		}
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static readonly List<string> openedUrls = new List<string>();

		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
			Engine.pendingAdditive = false;
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.pendingScene = name;
			Engine.pendingAdditive = true;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			LoadLevelAdditive(name);
			return Engine.pendingOperation = new AsyncOperation();
		}

		public static void OpenURL(string url)
		{
			// The address is recorded in openedUrls and logged instead of being opened as Unity
			// would.
			openedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
	}

	/// <summary>Prefs in memory; Save writes them to a file under persistentDataPath, which SetDataPath loads.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			using (StreamWriter w = new StreamWriter(FilePath))
				foreach (KeyValuePair<string, object> pair in values)
				{
					string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
					string text = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
					w.WriteLine(kind + "\t" + Escape(pair.Key) + "\t" + Escape(text));
				}
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				if (parts[0] == "i")
					values[key] = int.Parse(text);
				else if (parts[0] == "f")
					values[key] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
				else
					values[key] = text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					b.Append(s[i]);
			}
			return b.ToString();
		}
	}

	public static class Resources
	{
		static readonly Type[] artTypes = { typeof(Texture), typeof(Material), typeof(AudioClip), typeof(Shader), typeof(Font), typeof(AnimationClip), typeof(Mesh), typeof(TextAsset) };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			if (Host.prefabs.TryGetValue(path, out Object prefab) && type.IsInstanceOfType(prefab))
				return prefab;
			// For an art type this stub makes an empty asset named after the last part of the
			// path, even when nothing is registered there; asking for Texture gives a Texture2D.
			// Unity returns null for a missing asset. Any other type not registered by the host
			// also gives null.
			foreach (Type art in artTypes)
				if (art.IsAssignableFrom(type) && !type.IsAbstract)
				{
					Object blank = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
					blank.name = Path.GetFileName(path);
					return blank;
				}
			return null;
		}

		public static Object GetBuiltinResource(Type type, string path) { return Load(path, type); }
	}

	public enum KeyCode { H }

	public static class Input
	{
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get; internal set; }

		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		/// <summary>
		/// An unknown key name gives false, and an unknown axis gives 0, where Unity throws
		/// ArgumentException. Key names are matched to the KeyCode enum ignoring case.
		/// </summary>
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode key) && keysDown.Contains(key); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		internal static void EndFrame()
		{
			GUI.clicked.Clear();
			buttonsDown.Clear();
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			mousePosition = Vector3.zero;
			touchCount = 0;
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 320f;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public enum NPOTSupport { None, Full }

	public static class SystemInfo
	{
		public static NPOTSupport npotSupport = NPOTSupport.Full;
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Material skybox;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	/// <summary>Immediate-mode GUI: nothing is drawn; a button answers true in the frame the host clicks its label.</summary>
	public static class GUI
	{
		internal static readonly HashSet<string> clicked = new HashSet<string>();
		public static bool Button(Rect position, string text) { return clicked.Contains(text); }
	}

	public static class Caching
	{
		public static bool ready = true;
		/// <summary>
		/// Returns true without clearing anything.
		/// </summary>
		public static bool CleanCache() { return true; }
	}

	public enum FontStyle { Normal, Bold }

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public struct LayerMask
	{
		static readonly List<string> layerNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>
		/// An unknown name is appended and its new index returned, where Unity returns -1. Asking
		/// for the same unknown name again gives that same index.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!layerNames.Contains(layerName))
				layerNames.Add(layerName);
			return layerNames.IndexOf(layerName);
		}

		internal static void SetName(int layer, string layerName)
		{
			while (layerNames.Count <= layer)
				layerNames.Add("");
			layerNames[layer] = layerName;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}

// The host's handle on the engine stand-in, which Unity itself doesn't expose: scene builders, prefabs, the frame
// loop and input. The start (example/) and the tests use it; the game's scripts never do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 30f;
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Object> bundleAssets = new Dictionary<string, Object>();
		internal static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>Exceptions that scripts threw (Unity logs them and goes on).</summary>
		public static IList<Exception> Exceptions { get { return exceptions; } }

		public static void RegisterScene(string name, Action builder)
		{
			if (!sceneOrder.Contains(name))
				sceneOrder.Add(name);
			builders[name] = builder;
		}

		internal static Action SceneBuilder(string name) { return builders.TryGetValue(name, out Action b) ? b : null; }

		internal static int SceneIndex(string name)
		{
			if (!sceneOrder.Contains(name))
				sceneOrder.Add(name);
			return sceneOrder.IndexOf(name);
		}

		/// <summary>Makes a GameObject that is a prefab: not in the scene, no Awake, until instantiated.</summary>
		public static GameObject NewPrefab(string name)
		{
			Engine.makingPrefab = true;
			try
			{
				return new GameObject(name);
			}
			finally
			{
				Engine.makingPrefab = false;
			}
		}

		/// <summary>What Resources.Load returns for this path.</summary>
		public static void RegisterPrefab(string path, Object prefab) { prefabs[path] = prefab; }

		/// <summary>What AssetBundle.Load returns for this name from a downloaded bundle of that name (its file's name).</summary>
		public static void RegisterBundleAsset(string bundle, string name, Object asset) { bundleAssets[bundle + "/" + name] = asset; }

		/// <summary>Names a layer, as the project's tag manager does; a name not set here gets the next free number.</summary>
		public static void NameLayer(int layer, string name) { LayerMask.SetName(layer, name); }

		public static void SetDataPath(string path)
		{
			Application.persistentDataPath = path;
			System.IO.Directory.CreateDirectory(path);
			PlayerPrefs.Load();
		}

		/// <summary>Forgets every object, prefab, scene builder, pref, input and the clock.</summary>
		public static void Reset()
		{
			Engine.Clear();
			sceneOrder.Clear();
			builders.Clear();
			prefabs.Clear();
			bundleAssets.Clear();
			exceptions.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Random.generator = new System.Random(0);
			QualitySettings.SetQualityLevel(2);
			RenderSettings.fog = false;
			RenderSettings.fogStartDistance = RenderSettings.fogEndDistance = RenderSettings.fogDensity = 0f;
			Input.Reset();
			Application.loadedLevelName = "";
		}

		/// <summary>Loads a scene now, as the first scene of a run is loaded.</summary>
		public static void LoadScene(string name) { Engine.LoadScene(name, false); }

		public static void Step(float seconds = FrameTime)
		{
			Engine.Frame(seconds);
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += FrameTime)
				Step(FrameTime);
		}

		/// <summary>Runs frames until the condition holds or the time is up; true if it holds.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds; t += FrameTime)
			{
				if (condition())
					return true;
				Step(FrameTime);
			}
			return condition();
		}

		/// <summary>
		/// Sends a message to the named active object, as a click or a touch would; false if there is none. A click
		/// (OnClick) reaches it only while its collider, if it has one, is enabled, as the UI camera's ray finds it.
		/// </summary>
		public static bool Send(string objectName, string method, string argument = null)
		{
			GameObject target = GameObject.Find(objectName);
			if (target == null)
				return false;
			if (method == "OnClick" && target.collider != null && !target.collider.enabled)
				Debug.Log(objectName + " takes no clicks now (its collider is off)");
			else
				target.SendMessage(method, argument, SendMessageOptions.RequireReceiver);
			return true;
		}

		/// <summary>
		/// A contact as Unity reports it: while both objects are active with their colliders enabled, each hears
		/// of the other (OnTrigger* gets the other's collider, OnCollision* a Collision whose relative velocity has
		/// the speed, away from the other); false if there is no contact.
		/// </summary>
		public static bool Contact(string message, GameObject a, GameObject b, float speed = 0f)
		{
			if (!a.activeInHierarchy || !b.activeInHierarchy || a.collider == null || b.collider == null || !a.collider.enabled || !b.collider.enabled)
				return false;
			Touched(message, a, b, speed);
			Touched(message, b, a, speed);
			return true;
		}

		static void Touched(string message, GameObject target, GameObject other, float speed)
		{
			if (message.StartsWith("OnTrigger"))
				target.SendMessage(message, other.collider, SendMessageOptions.DontRequireReceiver);
			else
				target.SendMessage(message, new Collision { collider = other.collider, relativeVelocity = (target.transform.position - other.transform.position).normalized * speed }, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Clicks the OnGUI button with this label in the next frame.</summary>
		public static void ClickGuiButton(string label) { GUI.clicked.Add(label); }

		public static void PressButton(string button) { Input.buttonsDown.Add(button); }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
	}
}

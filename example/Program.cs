using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. Sets the data folder, registers the scenes, loads the first scene and runs
/// the frame loop as the commands on standard input ask (nothing runs before the first command):
/// send &lt;object&gt; &lt;method&gt; [arg] (a click is send &lt;button&gt; OnClick; a contact is a send whose method starts
/// with OnTrigger or OnCollision, whose argument names the other object and, for a collision, the speed: send Vase
/// OnCollisionEnter Player 6, and both objects hear of each other; an object whose name has spaces is the longest
/// run of words that names one), click &lt;label&gt; (a button that a script draws in OnGUI), wait &lt;seconds&gt;,
/// load &lt;scene&gt; (a scene no other scene opens, such as the developers' test scenes), axis
/// &lt;axis&gt; &lt;value&gt; (a held stick or key, until set back to 0), show &lt;object&gt; (its state, rotation, scale,
/// material, sound, children and labels), status (the scene, gold, gems, the time scale and the scripts'
/// exceptions so far), pause and resume (the app goes to the background and comes back), quit. The other side
/// of the network: property &lt;name&gt; &lt;value&gt; (a backend global property, as the app's portal sets it; before
/// the boot's first wait), file &lt;name&gt; &lt;path&gt; (a file in the backend's file list, served from that path),
/// offline and online (the backend unreachable or back), join &lt;nickname&gt; (a player on another device joins the
/// room, with its cat) and leave &lt;nickname&gt;, drop (the Photon server drops the connection), photon down and
/// photon up (Photon connects fail, or succeed again).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Unity's data path is a full path; the game makes file URLs from it.
		string dataPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-data"));
		Directory.CreateDirectory(dataPath);
		Host.SetDataPath(dataPath);
		Scenes.StartingGold = 200;
		Scenes.StartingGems = 40;
		Scenes.RegisterAll();
		Host.LoadScene(SceneManager.preSplashScreen);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit")
				break;
			if (words[0] == "wait" && words.Length == 2)
				Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			else if (words[0] == "click" && words.Length >= 2)
			{
				Host.ClickGuiButton(line.Trim().Substring(6).Trim());
				Host.Step();
			}
			else if (words[0] == "load" && words.Length >= 2)
				Host.LoadScene(line.Trim().Substring(5).Trim());
			else if (words[0] == "show" && words.Length >= 2)
				Show(line.Trim().Substring(5).Trim());
			else if (words[0] == "property" && words.Length >= 3)
				BrainCloud.BrainCloudBackend.SetGlobalProperty(words[1], line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[2]);
			else if (words[0] == "file" && words.Length >= 3)
				BrainCloud.BrainCloudBackend.AddFile(words[1], new Uri(Path.GetFullPath(line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[2])).AbsoluteUri);
			else if (words[0] == "offline" || words[0] == "online")
				BrainCloud.BrainCloudBackend.Reachable = words[0] == "online";
			else if (words[0] == "join" && words.Length == 2)
			{
				Join(words[1]);
				Host.Step();
			}
			else if (words[0] == "leave" && words.Length == 2)
			{
				PhotonPlayer other;
				if (joined.TryGetValue(words[1], out other))
					PhotonHost.RemoveRemotePlayer(other);
				joined.Remove(words[1]);
				Host.Step();
			}
			else if (words[0] == "drop")
			{
				PhotonHost.DropConnection();
				Host.Step();
			}
			else if (words[0] == "photon" && words.Length == 2 && (words[1] == "down" || words[1] == "up"))
				PhotonHost.ServerReachable = words[1] == "up";
			else if (words[0] == "pause" || words[0] == "resume")
			{
				foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
					go.SendMessage("OnApplicationPause", words[0] == "pause", SendMessageOptions.DontRequireReceiver);
				Host.Step();
			}
			else if (words[0] == "axis" && words.Length == 3)
				Host.SetAxis(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
			else if (words[0] == "status")
				Console.WriteLine("scene " + Application.loadedLevelName + ", gold " + PrefsKeysMain.getGold() + ", gems " + PrefsKeysMain.getGems() + ", time scale " + Time.timeScale + ", exceptions " + Host.Exceptions.Count);
			else if (words[0] == "send" && words.Length >= 3)
			{
				string[] send = SendWords(line.Trim().Substring(5));
				if (!Send(send[0], send[1], send[2]))
					Console.WriteLine("No object " + send[0]);
				Host.Step();
			}
			else
				Console.WriteLine("Commands: send <object> <method> [arg] | wait <seconds> | load <scene> | click <label> | axis <axis> <value> | show <object> | status | pause | resume | property <name> <value> | file <name> <path> | offline | online | join <nickname> | leave <nickname> | drop | photon down | photon up | quit");
		}
		PlayerPrefs.Save();
		return 0;
	}

	static bool Send(string objectName, string method, string argument)
	{
		if (argument == null || !(method.StartsWith("OnTrigger") || method.StartsWith("OnCollision")))
			return Host.Send(objectName, method, argument);
		GameObject target = GameObject.Find(objectName);
		string[] parts = argument.Split(' ');
		GameObject other = GameObject.Find(parts[0]);
		if (target == null)
			return false;
		if (other == null || other.collider == null)
		{
			Console.WriteLine("No active object with a collider " + parts[0]);
			return true;
		}
		float speed = parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 0f;
		if (!Host.Contact(method, target, other, speed))
			Console.WriteLine("No contact: a collider is off");
		return true;
	}

	/// <summary>The object, method and argument (or null) of a send: the object's name is the longest run of
	/// leading words that names an object, else the first word.</summary>
	static string[] SendWords(string text)
	{
		string[] all = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int n = all.Length - 1;
		while (n > 1 && Find(string.Join(" ", all, 0, n)) == null)
			n--;
		return new[] { string.Join(" ", all, 0, n), all[n], n + 1 < all.Length ? string.Join(" ", all, n + 1, all.Length - n - 1) : null };
	}

	/// <summary>The remote players that join added, by nickname.</summary>
	static readonly System.Collections.Generic.Dictionary<string, PhotonPlayer> joined = new System.Collections.Generic.Dictionary<string, PhotonPlayer>();

	/// <summary>
	/// A player on another device joins the local player's room, and its client instantiates its cat (the first
	/// character, no accessories), as PUN relays it.
	/// </summary>
	static void Join(string nickname)
	{
		PhotonPlayer other = PhotonHost.AddRemotePlayer(nickname);
		if (other == null)
			return;
		joined[nickname] = other;
		GameObject cat = PhotonHost.Instantiate(other, MainCharacters.Instance.characters[0].characterPrefab.name, Vector3.zero, Quaternion.identity, new object[] { 0, 0, 0, 0, 0 });
		if (cat != null && cat.GetComponent<NetworkPlayer>() != null)
			cat.GetComponent<NetworkPlayer>().Nickname = nickname;
	}

	/// <summary>The named object, active or not, under an active root.</summary>
	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found != null)
			return found;
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null && (found = FindUnder(go.transform, name)) != null)
				return found;
		return null;
	}

	static GameObject FindUnder(Transform parent, string name)
	{
		if (parent.name == name)
			return parent.gameObject;
		foreach (Transform child in parent)
		{
			GameObject found = FindUnder(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	static void Show(string name)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("No object " + name);
			return;
		}
		Rigidbody body = go.GetComponent<Rigidbody>();
		Console.WriteLine(go.name + (go.activeInHierarchy ? " shown" : " hidden") + " at " + go.transform.position + (body != null ? ", velocity " + body.velocity : ""));
		Console.WriteLine("  rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale);
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null)
			foreach (Material material in renderer.sharedMaterials)
				if (material != null)
					Console.WriteLine("  material " + material.name + ", texture " + Describe(material.mainTexture));
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null)
			Console.WriteLine("  texture " + Describe(texture.mainTexture));
		Animation animation = go.GetComponent<Animation>();
		if (animation != null)
		{
			string playing = "";
			foreach (AnimationState state in animation)
				if (state.enabled)
					playing += " " + state.name;
			Console.WriteLine("  playing" + (playing.Length > 0 ? playing : " nothing"));
		}
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null)
			Console.WriteLine("  audio " + (audio.isPlaying ? "playing " + (audio.clip != null ? audio.clip.name : "") : "silent"));
		string children = "";
		foreach (Transform child in go.transform)
			children += (children.Length > 0 ? ", " : "") + child.name;
		if (children.Length > 0)
			Console.WriteLine("  holds " + children);
		ShowLabels(go.transform);
	}

	/// <summary>A texture's name, or for one that a script loaded from a file, its size.</summary>
	static string Describe(Texture texture)
	{
		if (texture == null)
			return "none";
		Texture2D image = texture as Texture2D;
		return texture.name.Length > 0 ? texture.name : image != null && image.data != null ? "an image of " + image.data.Length + " bytes" : "blank";
	}

	static void ShowLabels(Transform t)
	{
		string hidden = t.gameObject.activeInHierarchy ? "" : " (hidden)";
		UILabel label = t.GetComponent<UILabel>();
		if (label != null)
			Console.WriteLine("  " + t.name + hidden + ": " + label.text);
		UISlider slider = t.GetComponent<UISlider>();
		if (slider != null)
			Console.WriteLine("  " + t.name + hidden + ": " + slider.value);
		UIToggle toggle = t.GetComponent<UIToggle>();
		if (toggle != null)
			Console.WriteLine("  " + t.name + hidden + ": " + (toggle.value ? "on" : "off"));
		foreach (Transform child in t)
			ShowLabels(child);
	}
}

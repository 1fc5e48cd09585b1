using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. Sets the data folder, registers the scenes, loads the first scene and runs
/// the frame loop. Commands on standard input: send &lt;object&gt; &lt;method&gt; [arg], wait &lt;seconds&gt;, quit.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string dataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-data");
		Directory.CreateDirectory(dataPath);
		Host.SetDataPath(dataPath);
		Scenes.RegisterAll();
		Host.LoadScene(SceneManager.preSplashScreen);
		Host.Run(1f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			if (words[0] == "quit")
				break;
			if (words[0] == "wait" && words.Length == 2)
				Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			else if (words[0] == "send" && words.Length >= 3)
			{
				if (!Host.Send(words[1], words[2], words.Length > 3 ? words[3] : null))
					Console.WriteLine("No object " + words[1]);
				Host.Step();
			}
			else
				Console.WriteLine("Commands: send <object> <method> [arg] | wait <seconds> | quit");
		}
		return 0;
	}
}

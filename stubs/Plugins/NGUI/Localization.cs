// Stand-in for NGUI's Localization: reads the "Localization" CSV text asset from Resources (header KEY,<language>,...); a key with no text gives the key itself.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static bool mLoaded;
	static string[] mLanguages = new string[0];
	static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static string mLanguage;

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return mLanguages;
		}
	}

	/// <summary>
	/// The chosen language, kept in PlayerPrefs under "Language"; English until one is chosen.
	/// </summary>
	public static string language
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage))
			{
				mLanguage = PlayerPrefs.GetString("Language", "English");
			}
			return mLanguage;
		}
		set
		{
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
		}
	}

	public static string Get(string key)
	{
		if (key == null)
		{
			return null;
		}
		Load();
		string[] values;
		int index = System.Array.IndexOf(mLanguages, language);
		if (index >= 0 && mDictionary.TryGetValue(key, out values) && index < values.Length && !string.IsNullOrEmpty(values[index]))
		{
			return values[index];
		}
		return key;
	}

	static void Load()
	{
		if (mLoaded)
		{
			return;
		}
		mLoaded = true;
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null || string.IsNullOrEmpty(asset.text))
		{
			return;
		}
		List<List<string>> rows = ReadCSV(asset.text);
		if (rows.Count == 0 || rows[0].Count < 2)
		{
			return;
		}
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int i = 1; i < rows.Count; i++)
		{
			List<string> row = rows[i];
			if (row.Count < 1 || string.IsNullOrEmpty(row[0]))
			{
				continue;
			}
			mDictionary[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
		}
	}

	/// <summary>
	/// Splits CSV text into rows of fields; quoted fields may hold commas, line breaks and doubled quotes.
	/// </summary>
	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (c == '"')
				{
					quoted = false;
				}
				else
				{
					field.Append(c);
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(field.ToString().Replace("\\n", "\n"));
				field.Length = 0;
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				row.Add(field.ToString().Replace("\\n", "\n"));
				field.Length = 0;
				rows.Add(row);
				row = new List<string>();
			}
			else
			{
				field.Append(c);
			}
		}
		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString().Replace("\\n", "\n"));
			rows.Add(row);
		}
		return rows;
	}
}

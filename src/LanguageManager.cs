using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The words shown to the player, by key, from Language/Language.txt of the resource folder:
/// one "key=words" a line ("\n" in the words is a line break, a line starting with # is a
/// comment). A key with no words gives the key itself.
/// </summary>
public class LanguageManager
{
	private static Dictionary<string, string> words;

	public static void Load()
	{
		words = new Dictionary<string, string>();
		string path = Application.streamingAssetsPath + "/Language/Language.txt";
		if (!File.Exists(path))
		{
			Debug.LogError("语言文件不存在: " + path);
			return;
		}
		foreach (string line in File.ReadAllLines(path))
		{
			int split = line.IndexOf('=');
			if (line.StartsWith("#") || split <= 0)
			{
				continue;
			}
			words[line.Substring(0, split).Trim()] = line.Substring(split + 1).Replace("\\n", "\n");
		}
	}

	/// <summary>
	/// Loads the words on first use too, since const classes read them in field initializers.
	/// </summary>
	public static string GetWord(string key)
	{
		if (words == null)
		{
			Load();
		}
		string word;
		return key != null && words.TryGetValue(key, out word) ? word : key;
	}

	/// <summary>
	/// The words with {0}, {1} … filled in from args.
	/// </summary>
	public static string GetWord(string key, params object[] args)
	{
		string word = GetWord(key);
		return args.Length == 0 ? word : string.Format(word, args);
	}

	public static bool ContainsKey(string key)
	{
		if (words == null)
		{
			Load();
		}
		return key != null && words.ContainsKey(key);
	}
}

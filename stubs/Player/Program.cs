// Stand-in for the Unity player: does the host's part and no more. It builds the start scene's
// root object with Main, runs frames, prints the screen as text, and takes what a person would do
// with mouse and keyboard as lines on standard input:
//   click <path>          click the widget at that object path (as printed on the screen)
//   type <path> <text>    type text into the input at that path and submit it
//   wait <frames>         run that many frames (30 a second), then print the screen
//   screen                print the screen
//   quit                  stop (so does the end of input)
// Argument: an optional settings file (KEY=value lines) whose values are set as environment
// variables before the game starts, e.g. the server list folder; see the README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
	const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		if (args.Length > 0)
		{
			foreach (string line in File.ReadAllLines(args[0]))
			{
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.TrimStart().StartsWith("#"))
				{
					Environment.SetEnvironmentVariable(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
				}
			}
		}
		GameObject root = new GameObject("Main");
		root.AddComponent<com.game.Main>();
		Run(30);
		Console.WriteLine(Screen());
		string input;
		while ((input = Console.ReadLine()) != null)
		{
			string[] words = input.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + input.Trim());
			switch (words[0])
			{
				case "click":
					GameObject target = Find(words[1]);
					if (target != null)
					{
						Click(target);
						Run(1);
					}
					break;
				case "type":
					GameObject typed = Find(words[1]);
					if (typed != null)
					{
						UIInput field = typed.GetComponent<UIInput>();
						field.value = words.Length > 2 ? words[2] : "";
						field.Submit();
						Run(1);
					}
					break;
				case "wait":
					Run(int.Parse(words[1]));
					Console.WriteLine(Screen());
					break;
				case "screen":
					Console.WriteLine(Screen());
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		return 0;
	}

	/// <summary>Runs frames at the player's pace, so that replies from the server have time to arrive.</summary>
	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			EngineLoop.RunFrame(FrameTime);
			Thread.Sleep(5);
		}
	}

	/// <summary>A tap: the press goes down and up, then the click.</summary>
	public static void Click(GameObject go)
	{
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Finds an object by its full path from a root, as the screen prints it. Where several objects
	/// share the path, the shown one (active with all its parents) is taken, as a person sees it.
	/// Where all of them are hidden, or none has the path, it says so and gives null: a hidden object
	/// takes no click.
	/// </summary>
	public static GameObject Find(string path)
	{
		bool hidden = false;
		foreach (GameObject root in EngineLoop.RootObjects())
		{
			if (path == root.name)
			{
				return root;
			}
			if (path.StartsWith(root.name + "/"))
			{
				Transform found = FindShown(root.transform, path.Substring(root.name.Length + 1).Split('/'), 0);
				if (found != null)
				{
					return found.gameObject;
				}
				hidden |= root.transform.Find(path.Substring(root.name.Length + 1)) != null;
			}
		}
		Console.WriteLine(hidden ? path + " is hidden" : "no object at " + path);
		return null;
	}

	static Transform FindShown(Transform node, string[] names, int depth)
	{
		if (depth == names.Length)
		{
			return node;
		}
		for (int i = 0; i < node.childCount; i++)
		{
			Transform child = node.GetChild(i);
			Transform found = child.name == names[depth] && child.gameObject.activeSelf ? FindShown(child, names, depth + 1) : null;
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>The active widgets of every active root, one a line: path [type] text, sprite or value.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder("---- screen ----\n");
		foreach (GameObject root in EngineLoop.RootObjects())
		{
			if (root.activeSelf)
			{
				Print(root.transform, root.name, text);
			}
		}
		return text.ToString();
	}

	static void Print(Transform node, string path, StringBuilder text)
	{
		GameObject go = node.gameObject;
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) text.Append(path).Append(" [UILabel] ").Append(label.text).Append('\n');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) text.Append(path).Append(" [UISprite] ").Append(sprite.spriteName).Append('\n');
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null) text.Append(path).Append(" [UITexture]\n");
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) text.Append(path).Append(" [UIInput] ").Append(input.value).Append('\n');
		UIToggle toggle = go.GetComponent<UIToggle>();
		if (toggle != null) text.Append(path).Append(" [UIToggle] ").Append(toggle.value).Append('\n');
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null) text.Append(path).Append(" [").Append(bar.GetType().Name).Append("] ").Append(bar.value.ToString("0.##")).Append('\n');
		if (go.GetComponent<Button>() != null || go.GetComponent<UIButton>() != null || go.GetComponent<UIEventListener>() != null)
		{
			text.Append(path).Append(" [click]\n");
		}
		for (int i = 0; i < node.childCount; i++)
		{
			Transform child = node.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				Print(child, path + "/" + child.name, text);
			}
		}
	}
}

// The start of the game outside Unity: does Unity's part (creates the first scene's objects,
// builds each scene the code loads, ticks frames) and reads typed commands on standard input, so a
// person or a script uses the game the way a player clicks it. See the README for the commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string ip = args.Length > 0 ? args[0] : "127.0.0.1";
		int port = args.Length > 1 ? int.Parse(args[1]) : 7000;
		// WWW goes through the standard proxy setting: without one, to the server stand-in's notice page.
		if (Environment.GetEnvironmentVariable("http_proxy") == null)
		{
			Environment.SetEnvironmentVariable("http_proxy", "http://" + ip + ":" + (port + 1));
		}
		Scenes.Boot(ip, port, args.Length > 2 ? args[2] : "1.0");
		Run(20);
		Console.WriteLine("ready; type help");
		// As in Unity the frames run on by themselves: lines are read on their own thread, and each
		// command runs on this one between two frames.
		BlockingCollection<string> typed = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string read;
			while ((read = Console.ReadLine()) != null) typed.Add(read);
			typed.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		while (!Application.quitRequested && !typed.IsCompleted)
		{
			string line;
			if (!typed.TryTake(out line))
			{
				Run(1);
				continue;
			}
			try
			{
				Console.WriteLine(Command(line.Trim()));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
		Engine.Reset();
		return 0;
	}

	/// <summary>Ticks frames in real time (20 ms each), so network replies arrive between them.</summary>
	public static void Run(int frames)
	{
		for (int i = 0; i < frames && !Application.quitRequested; ++i)
		{
			Engine.Tick();
			Thread.Sleep(20);
		}
	}

	public static string Command(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		switch (words[0])
		{
			case "run":
				Run(int.Parse(words[1]));
				return Screen();
			case "show":
				return Screen();
			case "quit":
				Application.Quit();
				return "bye";
			case "click":
			case "type":
			case "key":
				Do(line);
				Run(25);
				return Screen();
			default:
				return "commands: click <Component>.<Method> [int|text] | type <Component>.<field> <text> | key Escape | run <frames> | show | quit";
		}
	}

	/// <summary>One click, typed text or key press, with no frames after it.</summary>
	public static void Do(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 2 ? words[2] : null;
		if (words[0] == "click") Click(words[1], rest);
		else if (words[0] == "type") Type(words[1], rest ?? string.Empty);
		else if (words[0] == "key") Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
		else throw new ArgumentException("unknown command " + words[0]);
	}

	/// <summary>The active component of that type name; active objects first.</summary>
	public static Component Find(string typeName)
	{
		Component inactive = null;
		foreach (GameObject go in Engine.Objects)
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c.GetType().Name != typeName) continue;
				if (go.activeInHierarchy) return c;
				if (inactive == null) inactive = c;
			}
		}
		if (inactive == null) throw new ArgumentException("no " + typeName + " on screen");
		return inactive;
	}

	private static void Click(string target, string value)
	{
		string[] parts = target.Split('.');
		Component c = Find(parts[0]);
		MethodInfo method = c.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (method == null) throw new ArgumentException(parts[0] + " has no " + parts[1]);
		ParameterInfo[] ps = method.GetParameters();
		object[] values = new object[ps.Length];
		if (ps.Length == 1) values[0] = Convert.ChangeType(value, ps[0].ParameterType);
		method.Invoke(c, values);
	}

	private static void Type(string target, string text)
	{
		string[] parts = target.Split('.');
		Component c = Find(parts[0]);
		// "field[i]" types into the i-th input of an array field.
		string[] indexed = parts[1].Split('[', ']');
		FieldInfo field = c.GetType().GetField(indexed[0]);
		if (field == null) throw new ArgumentException(parts[0] + " has no " + parts[1]);
		object widget = field.GetValue(c);
		if (indexed.Length > 1) widget = ((Array)widget).GetValue(int.Parse(indexed[1]));
		if (widget is UIInput) ((UIInput)widget).value = text;
		else if (widget is UIToggle) ((UIToggle)widget).value = text == "on" || text == "true";
		else field.SetValue(c, Convert.ChangeType(text, field.FieldType));
	}

	/// <summary>What is on screen: the scene, the open dialog and the shown texts.</summary>
	public static string Screen()
	{
		List<string> lines = new List<string>();
		lines.Add("[" + Application.loadedLevelName + "]");
		MessageBox box = GameManager.sGameFunctionMgr;
		if (box != null && box.mDialog.activeInHierarchy)
		{
			lines.Add("dialog: " + box.mText.text + (box.mCancelButton.activeSelf ? "  [OnOkClick / OnCancelClick]" : "  [OnOkClick]"));
		}
		if (box != null && box.mProcess.activeInHierarchy)
		{
			lines.Add("busy: " + box.mProcessText.text);
		}
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy || go.transform.parent == null && go.GetComponent<MessageBox>() != null) continue;
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is Behaviour && !((Behaviour)c).enabled) continue;
				string text = c is UILabel ? ((UILabel)c).text : c is UIInput ? ((UIInput)c).value : c is UITextList ? string.Join(" | ", ((UITextList)c).lines)
					: c is UISprite ? ((UISprite)c).spriteName : null;
				if (!string.IsNullOrEmpty(text) && c.GetComponentInParent<MessageBox>() == null)
				{
					lines.Add(Path(go) + ": " + text);
				}
			}
		}
		return string.Join("\n", lines);
	}

	private static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null && t.parent != null; t = t.parent)
		{
			// The button the host puts under each label is left out of the path.
			if (t.gameObject.name != go.name + "Button") path = t.gameObject.name + "/" + path;
		}
		return path;
	}
}

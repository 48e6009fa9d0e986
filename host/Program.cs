// The start: does the engine's part for the game's scripts (loads scenes, runs the player loop on
// simulated time, feeds typed input and contacts) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	static Dictionary<FieldInfo, object> initialStatics;

	public static void Main(string[] args)
	{
		string data = "persistentData";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--size") { string[] wh = args[i + 1].Split('x'); Screen.width = int.Parse(wh[0]); Screen.height = int.Parse(wh[1]); }
		}
		Console.Write(Start(data));
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.Write("> " + line + "\n" + Run(line));
		}
	}

	/// <summary>Starts the game as a fresh program would: the game's static state as it was first, scene 0 loaded.</summary>
	public static string Start(string dataPath)
	{
		Assembly game = typeof(MenuManager).Assembly;
		IEnumerable<FieldInfo> statics = game.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (initialStatics == null) initialStatics = statics.ToDictionary(f => f, f => f.GetValue(null));
		else foreach (KeyValuePair<FieldInfo, object> f in initialStatics) f.Key.SetValue(null, f.Value);
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		Resources.Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		Engine.SceneNames = Scenes.Names;
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(0);
		Engine.Frame();
		return Screenshot();
	}

	/// <summary>Runs one typed command and returns what the screen shows after it.</summary>
	public static string Run(string command)
	{
		string[] w = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string verb = w[0].ToLowerInvariant(), rest = string.Join(" ", w.Skip(1));
		switch (verb)
		{
			case "show": break;
			case "wait": Wait(Number(w[1])); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Settle(); break;
			case "press": Input.Touch(TouchPhase.Began, Point(w, 1)); Settle(); break;
			case "move": Input.Touch(TouchPhase.Moved, Point(w, 1)); Settle(); break;
			case "release": Input.ReleaseTouch(); Settle(); break;
			case "swipe": Swipe(Point(w, 1), Point(w, 3), w.Length > 5 ? Number(w[5]) : 0.1f); break;
			case "hit": Contacts.Hit(rest); Settle(); break;
			case "click":
				float x, y;
				if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					&& float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) { Click(new Vector2(x, y)); break; }
				GUI.Drawn target = FindButton(rest);
				if (target == null) return "no button \"" + rest + "\" on the screen\n";
				Click(new Vector2(target.rect.x + target.rect.width / 2, target.rect.y + target.rect.height / 2));
				break;
			default: return "commands: show, click CAPTION|TEXTURE|X Y, key escape|menu, wait SECONDS, press X Y, move X Y, release, swipe X1 Y1 X2 Y2 [SECONDS], hit TAG, quit\n";
		}
		return Screenshot();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static Vector2 Point(string[] w, int at) { return new Vector2(Number(w[at]), Number(w[at + 1])); }

	static void Wait(float seconds, bool untilLoad = false)
	{
		int loads = Engine.LoadCount;
		for (int frames = (int)Math.Round(seconds / Engine.FrameTime); frames > 0 && !Engine.QuitRequested && !(untilLoad && loads != Engine.LoadCount); frames--) Engine.Frame();
	}

	// After a tap, a touch, a key or a contact, two frames let the screen show its effect; they stop
	// at a scene load, so the screen keeps showing the last frame drawn (Loading, say).
	static void Settle() { Wait(2 * Engine.FrameTime, true); }

	// A tap: the finger goes down and up at the point, which the GUI takes as a click (GUI
	// coordinates have their origin at the top left, touches at the bottom left).
	static void Click(Vector2 gui)
	{
		Input.Touch(TouchPhase.Began, new Vector2(gui.x, Screen.height - gui.y));
		Engine.Frame();
		GUI.Click(gui);
		Input.ReleaseTouch();
		Settle();
	}

	static void Swipe(Vector2 from, Vector2 to, float seconds)
	{
		Input.Touch(TouchPhase.Began, from);
		Engine.Frame();
		int steps = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 1; i <= steps; i++)
		{
			Input.Touch(TouchPhase.Moved, new Vector2(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps));
			Engine.Frame();
		}
		Input.ReleaseTouch();
		Settle();
	}

	static GUI.Drawn FindButton(string name)
	{
		return GUI.LastFrame.LastOrDefault(d => d.kind == "button" &&
			(string.Equals(d.text, name, StringComparison.OrdinalIgnoreCase) || string.Equals(d.texture, name, StringComparison.OrdinalIgnoreCase)));
	}

	/// <summary>What the screen shows: the GUI drawn in the last frame, the GUI texts and textures, then the lines the stand-ins printed.</summary>
	public static string Screenshot()
	{
		StringBuilder s = new StringBuilder("--- " + Application.loadedLevelName + " ---\n");
		foreach (GUI.Drawn d in GUI.LastFrame.Where(d => d.text != string.Empty || d.kind != "label"))
		{
			string what = d.text == null || (d.text.Length == 0 && d.texture != null) ? "(" + d.texture + ")" : "\"" + d.text.Replace("\n", "\\n") + "\"";
			s.Append(d.kind).Append(' ').Append(what).Append(' ').Append(d.rect).Append('\n');
		}
		foreach (GameObject o in Engine.Objects.Where(o => o.active))
		{
			GUIText text = o.guiText;
			string path = o.transform.parent == null ? o.name : o.transform.parent.name + "/" + o.name;
			if (text != null && text.enabled && text.text.Length > 0 && text.material.color.a > 0.05f) s.Append("text ").Append(path).Append(": \"").Append(text.text.Trim()).Append("\"\n");
			GUITexture texture = o.guiTexture;
			if (texture != null && texture.enabled && texture.texture != null) s.Append("texture ").Append(path).Append(": (").Append(texture.texture.name).Append(")\n");
		}
		foreach (string line in Engine.TakeOutput()) s.Append(line).Append('\n');
		return s.ToString();
	}
}

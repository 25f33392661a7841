// The host's part of a Unity player: it builds the scene, runs frames, delivers the player's input
// and prints what the screen shows. Tests drive the same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class Host
{
	readonly TextWriter output;
	GameMap? shownMap;
	bool quitShown;

	public Host(string prefsDirectory, TextWriter output = null, bool log = false)
	{
		this.output = output ?? TextWriter.Null;
		Player.Reset(typeof(Game).Assembly, typeof(UIWidget).Assembly);
		UnityEngine.Debug.Quiet = !log;
		UnityEngine.Debug.Errors.Clear();
		Application.persistentDataPath = prefsDirectory;
		Player.Levels.Add(MainGame.Name);
		Player.SceneLoader = name => MainGame.Build();
		Menu.setMenu += page => this.output.WriteLine("page " + (int)page + " (" + page + ")");
		Game.currentGameMap += map => { if (map != shownMap) this.output.WriteLine("map " + map); shownMap = map; };
		MainGame.Build();
	}

	public void Run(TextReader commands)
	{
		string line;
		while (!Player.QuitRequested && (line = commands.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			output.WriteLine("> " + line);
			Execute(line);
		}
	}

	/// <summary>Runs one command: frames N, wait SECONDS, click PATH, send PATH METHOD [ARG], key KEY,
	/// show PATH, pref KEY VALUE, quit.</summary>
	public void Execute(string command)
	{
		string[] words = command.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "frames": Frames(int.Parse(words[1])); break;
			case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "click": Click(words[1]); break;
			case "send": Send(words[1], words[2], words.Length > 3 ? Argument(words[3]) : null); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
			case "show": output.Write(Show(words.Length > 1 ? words[1] : null)); break;
			case "pref": Pref(words[1], words.Length > 2 ? command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[2] : ""); break;
			case "quit": Application.Quit(); break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
	}

	static object Argument(string text)
	{
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return text;
	}

	/// <summary>A saved value, as an earlier session left it (an int, or else a string): given before
	/// the first frame, the game's start reads it back.</summary>
	public static void Pref(string key, string value)
	{
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) SecurePrefs.SetInt(key, i);
		else SecurePrefs.SetString(key, value);
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Player.QuitRequested; i++)
		{
			Player.Frame();
			Watch();
		}
	}

	public void Wait(float seconds) { Frames(Mathf.Max(1, (int)Math.Ceiling(seconds / Time.FrameStep))); }

	public static GameObject Find(string path)
	{
		GameObject go = Player.Find(path);
		if (go == null) throw new ArgumentException("no object at " + path);
		return go;
	}

	/// <summary>A tap: the press, the release and the click go to the object, then a frame runs.</summary>
	public void Click(string path)
	{
		GameObject go = Find(path);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Frames(1);
	}

	/// <summary>The message a scene button sends to its target, then a frame runs.</summary>
	public void Send(string path, string method, object argument = null)
	{
		Find(path).SendMessage(method, argument, SendMessageOptions.RequireReceiver);
		Frames(1);
	}

	public void Key(KeyCode key)
	{
		Input.PressKey(key);
		Frames(1);
	}

	/// <summary>The text of the active labels and the names of the active sprites under path (the
	/// whole scene without one), a line each; also sliders, scroll bars and the sounds playing.</summary>
	public string Show(string path = null)
	{
		var text = new StringBuilder();
		IEnumerable<GameObject> roots = path == null ? Player.Roots() : new[] { Find(path) };
		foreach (GameObject root in roots)
			foreach (UISlider slider in root.GetComponentsInChildren<UISlider>())
				text.AppendLine(PathOf(slider.transform) + ": " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (GameObject root in roots)
			foreach (UIScrollBar bar in root.GetComponentsInChildren<UIScrollBar>())
				text.AppendLine(PathOf(bar.transform) + ": scroll " + bar.scrollValue.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (GameObject root in roots)
			foreach (AudioSource source in root.GetComponentsInChildren<AudioSource>())
				if (source.isPlaying) text.AppendLine(PathOf(source.transform) + ": playing " + source.clip.name + " at " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (GameObject root in roots)
			foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
			{
				if (!w.enabled) continue;
				if (w is UILabel label && label.text.Length > 0) text.AppendLine(PathOf(w.transform) + ": " + label.text.Replace("\n", " / ") + (new Color(label.color.r, label.color.g, label.color.b) != Color.white ? " (" + label.color + ")" : ""));
				else if (w is UISprite sprite && sprite.spriteName.Length > 0) text.AppendLine(PathOf(w.transform) + ": [" + sprite.spriteName + "]");
				else if (w is UITexture) text.AppendLine(PathOf(w.transform) + ": texture");
			}
		return text.ToString();
	}

	public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	void Watch()
	{
		if (Player.QuitRequested && !quitShown) output.WriteLine("quit");
		quitShown = Player.QuitRequested;
	}
}

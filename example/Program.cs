// The start: a short host that does the engine player's part. It registers the scenes (built in code),
// loads the first one, runs the frame loop and turns typed commands into touches.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public const float FrameTime = 1f / 60f;

	/** Registers the game's scenes and loads the first one, "Menu". */
	public static void Start() {
		Engine.RegisterScene("Menu", Scenes.Menu);
		Engine.RegisterScene("Tutorial", Scenes.Tutorial);
		Engine.RegisterScene("Game Scene", Scenes.GameScene);
		Engine.RegisterScene("OfflineAd", Scenes.OfflineAd);
		Engine.LoadScene("Menu");
		Engine.Frame(FrameTime);
	}

	public static void Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			Run(line);
		}
		Engine.Broadcast("OnApplicationQuit");
	}

	/** Runs one typed command. */
	public static void Run(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
			case "tap": Tap(rest); break;
			case "drag": Drag(words.Skip(1).Select(Point).ToArray()); break;
			case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "key": Input.HoldKey(rest); Engine.Frame(FrameTime); break;
			case "pause": Engine.Broadcast("OnApplicationPause", true); Engine.Frame(FrameTime); break;
			case "resume": Engine.Broadcast("OnApplicationPause", false); Engine.Frame(FrameTime); break;
			case "show": Show(); break;
			default: Console.WriteLine("error: unknown command '" + words[0] + "'"); break;
		}
	}

	/** Presses the active button or toggle of that name, then runs a frame. */
	public static void Tap(string name) {
		Selectable target = UnityEngine.Object.FindObjectsOfType<Selectable>().FirstOrDefault(s => s.name == name && s.interactable);
		if (target is Button b) b.Press();
		else if (target is Toggle t) t.Press();
		else { Console.WriteLine("error: no active button or toggle named '" + name + "'"); return; }
		Engine.Frame(FrameTime);
	}

	/** Presses at the first world point, moves through the others a frame each and releases at the last. */
	public static void Drag(Vector2[] points) {
		if (points.Length == 0) { Console.WriteLine("error: drag needs points"); return; }
		for (int i = 0; i < points.Length; i++) {
			Input.SetPointer(Camera.main.WorldToScreenPoint(points[i]), true);
			Engine.Frame(FrameTime);
		}
		Input.SetPointer(Camera.main.WorldToScreenPoint(points[points.Length - 1]), false);
		Engine.Frame(FrameTime);
	}

	static Vector2 Point(string text) {
		string[] xy = text.Split(',');
		return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
	}

	/** Runs frames at 60 a second of simulated time. */
	public static void Wait(float seconds) {
		for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) Engine.Frame(FrameTime);
	}

	/** Prints each active Text with its path, and the GUI labels. */
	public static void Show() {
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) if (text.text != "") Console.WriteLine(PathOf(text.transform) + ": " + text.text);
		foreach (string label in GUI.labels) Console.WriteLine("[gui] " + label);
	}

	public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
}

/*
 * Builds the scene from WATERGAME_SAVE_DIR (or ./savedata) and the language in LANG, then reads
 * commands from standard input. Each handled command acts through Host, and one frame follows.
 * Print then reports the visible texts, the water flows, the GUI lines and any log lines not yet
 * shown. Print returns how many log lines it has printed, and Main passes that count back in, so
 * no log line appears twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game: loads the scene, then runs frames while it reads one command a line, and after
/// each command prints the active texts, the water flows and the new log lines.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per frame, 1/30 ≈ 0.0333; the same step goes to every Host.Frame call and to the
	/// wait command.
	/// </summary>
	const float FrameTime = 1f / 30f;

	public static void Main()
	{
		string saveDir = Environment.GetEnvironmentVariable("WATERGAME_SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "savedata");
		Scene scene = Scene.Load(saveDir, Language(Environment.GetEnvironmentVariable("LANG")));
		int logShown = 0;
		// One frame and one print before any input show the starting screen.
		Host.Frame(FrameTime);
		logShown = Print(logShown);

		string line;
		// Ends on end of input (ReadLine gives null), on Host.QuitRequested, or on the quit
		// command.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			// Splits into at most two parts: "coin Fountain1 3" gives "coin" and "Fountain1 3". A
			// blank line gives none and is skipped with no echo and no frame.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			string arg = words.Length > 1 ? words[1] : "";
			Console.WriteLine("> " + line.Trim());
			switch (words[0]) {
			case "click":
				if (!Click(arg)) {
					Console.WriteLine("nothing to click: " + arg);
				}
				break;
			case "wait":
				// Uses the invariant culture, so "0.5" is half a second in any locale.
				Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture), FrameTime);
				break;
			case "touch":
				string[] xy = arg.Split(' ');
				Host.Touch(new Vector2(float.Parse(xy[0]), float.Parse(xy[1])));
				break;
			case "flick":
				// Presses at the centre, waits one frame, then releases 200 pixels left for "left"
				// and 200 pixels right for anything else. That drag is within FlickChecker's
				// default limits of 50 pixels and 0.5 seconds.
				Vector2 center = new Vector2(Screen.width / 2, Screen.height / 2);
				Host.MouseDown(center);
				Host.Frame(FrameTime);
				Host.MouseUp(center + new Vector2(arg == "left" ? -200 : 200, 0));
				break;
			case "coin":
				Coins(scene, arg);
				break;
			case "hold":
				// Sets the velocity of every object under AppearChara to zero.
				foreach (Transform coin in scene.appearChara.transform) {
					coin.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				}
				break;
			case "key":
				// Enum.Parse throws unless the argument is a KeyCode name such as Escape.
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;
			case "gui":
				Host.GuiClick(arg);
				break;
			case "field":
				// "field 0 hello world" types "hello world" into field 0; with no text it types an
				// empty string.
				string[] field = arg.Split(' ', 2);
				Host.GuiType(int.Parse(field[0]), field.Length > 1 ? field[1] : "");
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("commands: click NAME, wait SECONDS, touch X Y, flick left|right, coin FOUNTAIN [N], hold, key Escape, gui LABEL, field N TEXT, quit");
				// Prints the usage and skips the frame and the print below; the echo has already
				// appeared.
				continue;
			}
			Host.Frame(FrameTime);
			logShown = Print(logShown);
		}
	}

	/// <summary>
	/// Looks at only the first two letters: "ja_JP.UTF-8" gives Japanese, while "en_US", "C", an
	/// empty string or null give English.
	/// </summary>
	static SystemLanguage Language(string lang)
	{
		Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage> {
			{ "ja", SystemLanguage.Japanese }, { "fr", SystemLanguage.French }, { "de", SystemLanguage.German },
			{ "es", SystemLanguage.Spanish }, { "it", SystemLanguage.Italian }, { "nl", SystemLanguage.Dutch },
			{ "pt", SystemLanguage.Portuguese }, { "fi", SystemLanguage.Finnish }, { "el", SystemLanguage.Greek },
		};
		SystemLanguage language;
		string code = string.IsNullOrEmpty(lang) || lang.Length < 2 ? "" : lang.Substring(0, 2);
		return languages.TryGetValue(code, out language) ? language : SystemLanguage.English;
	}

	// A button or toggle by its object's name or by the text it shows.
	static bool Click(string name)
	{
		// Takes the first active control, in Host.Active order, whose object name matches or whose
		// active child label shows that text. Returns false when nothing matches.
		foreach (Selectable control in Host.Active<Selectable>()) {
			bool match = control.name == name;
			foreach (Text text in control.GetComponentsInChildren<Text>()) {
				match |= text.gameObject.activeInHierarchy && text.text == name;
			}
			if (match) {
				return control is Toggle ? Host.Click((Toggle)control) : Host.Click((Button)control);
			}
		}
		return false;
	}

	// The first N coins on the field enter the named fountain.
	static void Coins(Scene scene, string arg)
	{
		string[] words = arg.Split(' ');
		Fountain fountain = scene.fountains.Find(f => f.name == words[0]);
		int count = words.Length > 1 ? int.Parse(words[1]) : 1;
		foreach (Transform coin in scene.appearChara.transform) {
			// The check runs before the decrement, so a count of 3 sends coins for 3, 2 and 1 and
			// stops at 0. An unknown fountain sends nothing.
			if (count-- <= 0 || fountain == null) {
				break;
			}
			Host.Trigger(fountain.gameObject, coin.gameObject);
		}
	}

	static int Print(int logShown)
	{
		List<string> shown = new List<string>();
		foreach (Text text in Host.Active<Text>()) {
			if (text.text.Length > 0) {
				// Labels named "Text", which MakeButton and MakeToggle create, are shown under
				// their parent's name, e.g. "PlayYen: ...". Newlines become spaces so each label
				// stays on one line.
				string name = text.name == "Text" ? text.transform.parent.name : text.name;
				shown.Add(name + ": " + text.text.Replace("\n", " "));
			}
		}
		Console.WriteLine("  screen: " + string.Join(" | ", shown));
		List<string> water = new List<string>();
		foreach (WaterFlow flow in Host.Active<WaterFlow>()) {
			Vector3 at = flow.transform.position;
			water.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", at.x, at.y));
		}
		if (water.Count > 0) {
			Console.WriteLine("  water: " + string.Join(" ", water));
		}
		if (Host.GuiShown.Count > 0) {
			Console.WriteLine("  gui: " + string.Join(" | ", Host.GuiShown));
		}
		for (; logShown < Host.Log.Count; logShown++) {
			Console.WriteLine("  log: " + Host.Log[logShown]);
		}
		return logShown;
	}
}

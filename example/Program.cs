// Does Unity's part: loads a level (the menu, or the one named), then runs frames and takes
// typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	static void Main(string[] args) {
		// With the invariant culture, numbers print with a dot in any locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// The levels must be registered before Start, which loads one by name.
		Levels.Register();
		Engine.echo = true;
		Engine.Start(args.Length > 0 ? args[0] : "menu");
		// Reading stops at the end of input, on a "quit" line, or once Application.Quit sets
		// Engine.quit.
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
	}

	public static void Run(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// Only a missing word or an unreadable number is caught here; any other exception still
		// propagates.
		try { Command(w); } catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine($"? {line}: see the README for the commands");
		}
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Command(string[] w) {
		switch (w[0]) {
			case "wait":
				// The seconds are turned into fixed frames. For example, "wait 1" gives 1 / 0.02 =
				// 50 frames, and it stops early if the program quits.
				for (int n = (int)Math.Round(F(w[1]) / Engine.Step); n > 0 && !Engine.quit; n--) Engine.Frame();
				return;
			case "click":
				GUI.click = new Vector3(F(w[1]), F(w[2]));
				// GUI clicks count y from the top but mousePosition counts from the bottom. On the
				// 800-high screen, "click 100 100" gives a mouse position of (100, 700).
				Input.mousePosition = new Vector3(F(w[1]), Screen.height - F(w[2]));
				Input.down.Add("mouse 0");
				// A single frame sees the press, and Frame then clears the up and down sets.
				Engine.Frame();
				return;
			case "key":
				Input.up.Add(w[1]);
				Engine.Frame();
				return;
			// An axis keeps its value until it is set again.
			case "axis": Input.axes[w[1]] = F(w[2]); return;
			case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); return;
			case "editor": Application.isEditor = w[1] == "on"; return;
			case "gyro": SystemInfo.supportsGyroscope = w[1] == "on"; return;
			case "show": Show(); return;
		}
		// The remaining commands all name an active object in the second word.
		var go = GameObject.Find(w[1]);
		if (go == null) { Console.WriteLine($"no active object {w[1]}"); return; }
		switch (w[0]) {
			case "move": go.transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4])); return;
			case "turn": go.transform.localEulerAngles = new Vector3(F(w[2]), F(w[3]), F(w[4])); return;
			case "send": go.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); return;
		}
		Console.WriteLine($"? {w[0]}: see the README for the commands");
	}

	// A bool, a number, an object's name (that object) or text.
	static object Arg(string s) {
		// The order matters: "true" becomes a bool and "3" becomes a float before any object
		// lookup is tried.
		if (bool.TryParse(s, out var b)) return b;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
		return (object)GameObject.Find(s) ?? s;
	}

	static void Show() {
		Console.WriteLine($"level {Application.loadedLevelName}, time {Time.time:0.00}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
		foreach (var d in Engine.draws) Console.WriteLine($"  gui {d}");
		foreach (var go in Engine.objects.Where(o => o.activeInHierarchy)) {
			var text = go.GetComponent<UnityEngine.UI.Text>();
			Console.WriteLine($"  {go.name} {go.transform.position}" + (text != null ? $" \"{text.text}\"" : ""));
		}
	}
}

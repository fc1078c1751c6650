using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays a level as the example builds it, with the example's own commands.
public abstract class Play {
	protected static void Start(string level) {
		Levels.Register();
		Engine.Start(level);
	}

	protected static void Do(params string[] commands) {
		foreach (var c in commands) Program.Run(c);
	}

	protected static int Logged(string text) => Engine.log.Count(l => l.Contains(text));

	// Runs frames, at most limit of them, until the text is logged count times.
	protected static void WaitFor(string text, int count = 1, int limit = 5000) {
		for (int frames = 0; Logged(text) < count; frames++) {
			Assert.True(frames < limit, "never logged: " + text);
			Do("wait 0.02");
		}
	}

	// The game times at which lines holding the text were logged.
	protected static float[] Times(string text) => Engine.log.Where(l => l.Contains(text)).Select(l => float.Parse(l.Substring(1, l.IndexOf(']') - 1), CultureInfo.InvariantCulture)).ToArray();

	protected static bool Drawn(string draw) => Engine.draws.Contains(draw);

	protected static GameObject Find(string name) => GameObject.Find(name);
}

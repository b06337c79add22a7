// The host: does Unity's part for the game. Starts at SplashScene, builds the scene that Application.LoadLevel names,
// steps frames of 1/30 s and feeds the commands read from standard input, one a line (see the README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// One engine step of 1/30 s, shared by the host and the tests, so a wait of n seconds is n ×
	/// 30 equal steps.
	/// </summary>
	public const float Frame = 1 / 30f;

	// Opens the PlayerPrefs file (none: kept in memory) and loads SplashScene.
	public static void Start (string prefsFile) {
		PlayerPrefs.Open(prefsFile);
		// Start runs again for every test and for every call to Main, so the time scale and the
		// quit flag are reset here before the first scene is built. A quit flag left from an
		// earlier run would stop Wait and Main at once.
		Time.timeScale = 1;
		Engine.quitting = false;
		// Every scene load goes through this builder, which prints the scene name before building
		// it.
		Engine.SceneBuilder = level => { Console.WriteLine("scene: " + level); Scenes.Build(level); };
		Engine.Load("SplashScene");
	}

	public static void Wait (float seconds) {
		// The frame count is seconds / Frame rounded to the nearest whole number, halves to even,
		// so 2.2 s gives 66 steps. The quit flag is checked before each step, so a quit in
		// mid-wait ends the wait early.
		for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.quitting; i++) Engine.Step(Frame);
	}

	public static void Main () {
		Start("PlayerPrefs.txt");
		string line;
		// Reads until quit or end of input. A bad number from F or int.Parse is printed and the
		// loop goes on; any other exception ends Main.
		while (!Engine.quitting && (line = Console.ReadLine()) != null)
			try { Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) when (e is FormatException || e is OverflowException) { Console.WriteLine("not a number: " + line); }
		Console.WriteLine(Engine.quitting ? "quit" : "end of input");
	}

	/// <summary>
	/// Uses the invariant culture, so "2.2" parses the same under any locale. A word that is not a
	/// number throws FormatException, which Main catches.
	/// </summary>
	static float F (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command (string[] w) {
		// The second word names the object for click and toggle. The lookup runs for any line of
		// two or more words and is tested as a bool, so a missing object makes those commands fall
		// through to "not a command".
		GameObject g = w.Length > 1 ? GameObject.Find(w[1]) : null;
		if (w.Length == 0) return;
		else if (w[0] == "wait" && w.Length == 2) Wait(F(w[1]));
		else if (w[0] == "key" && w.Length == 2 && (w[1] == "Jump" || Enum.IsDefined(typeof(KeyCode), w[1]))) Input.Press(w[1]);
		else if (w[0] == "axis" && w.Length == 3) Input.SetAxis(F(w[1]), F(w[2]));
		else if (w[0] == "touch" && w.Length == 5 && Enum.TryParse(w[2], out TouchPhase phase))
			Input.AddTouch(new Touch { fingerId = int.Parse(w[1]), phase = phase, position = new Vector2(F(w[3]), F(w[4])) });
		else if (w[0] == "click" && w.Length == 3 && g) g.SendMessage(w[2], SendMessageOptions.DontRequireReceiver);
		else if (w[0] == "toggle" && w.Length == 2 && g && g.GetComponent<Toggle>() is Toggle t) { if (t.interactable) t.isOn = !t.isOn; }
		else if (w[0] == "show" && w.Length == 1) Show();
		else if (w[0] == "where" && w.Length == 2) Where(w[1]);
		else Console.WriteLine("not a command: " + string.Join(" ", w));
	}

	/// <summary>
	/// Lists only objects active in the hierarchy: each Text as name: text, each slider with its
	/// value and range to two decimals, the names of the toggles that are on, then every line in
	/// GL.lines.
	/// </summary>
	static void Show () {
		Console.WriteLine("scene: " + Application.loadedLevelName);
		GameObject[] active = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
		Console.WriteLine("  " + string.Join("; ", active.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.name + ": " + t.text)));
		foreach (Slider s in active.Select(o => o.GetComponent<Slider>()).Where(s => s != null)) Console.WriteLine(FormattableString.Invariant($"  {s.name}: {s.value:0.##} of {s.minValue:0.##}..{s.maxValue:0.##}"));
		Console.WriteLine("  on: " + string.Join(" ", active.Where(o => o.GetComponent<Toggle>() is Toggle t && t.isOn).Select(o => o.name)));
		foreach (var l in GL.lines) Console.WriteLine("  line " + l.from + " - " + l.to);
	}

	static void Where (string name) {
		// Searches all objects, inactive ones too, and prints the first with that name.
		GameObject g = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (g == null) Console.WriteLine("no " + name);
		else Console.WriteLine("  " + name + ": at " + g.transform.position + ", angles " + g.transform.eulerAngles + (g.activeInHierarchy ? ", active" : ", inactive"));
	}
}

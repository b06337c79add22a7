/*
 * The constructor restarts the host, fixes an 800 × 480 screen and seeds Random with 1 so that
 * runs repeat. Find throws when no object has the name. Tests run one at a time because the engine
 * state is static.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test from the host's scenes, with PlayerPrefs in memory.
public abstract class Game {
	protected Game () {
		Program.Start(null);
		Screen.width = 800;
		Screen.height = 480;
		Random.InitState(1);
	}

	protected static void Load (string level) { Engine.Load(level); }
	protected static void Wait (float seconds) { Program.Wait(seconds); }
	protected static void Frame () { Engine.Step(Program.Frame); }
	protected static GameObject Find (string name) { return Engine.Objects.First(g => g.name == name); }
	protected static T Find<T> (string name) { return Find(name).GetComponent<T>(); }
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** Runs the game in the host as a player would, reading what the stand-ins print */
public abstract class GameTest {
	readonly StringWriter log = new StringWriter();
	Host host;

	protected GameTest() {
		// The console is process-wide, which is why tests don't run in parallel.
		Console.SetOut(log);
		Start(1024, 768);
	}

	/// <summary>
	/// No save file, so no progress is carried from one test to the next.
	/// </summary>
	protected void Start(int width, int height) => host = new Host(width, height, null);

	/** Carries out the commands and returns what they printed */
	protected string Do(params string[] commands) {
		// Taken before the commands run, so only their own output is returned.
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands) host.Do(command);
		return log.ToString().Substring(from);
	}

	protected string All => log.ToString();

	protected string Load(string scene, params string[] commands) {
		Application.LoadLevel(scene);
		// Two frames of 0.02 s so the loaded scene has started before the commands.
		return Do("wait 0.04") + Do(commands);
	}

	/** A level past its 1.5 s start, the rider's wheels on the ground */
	protected string Ride(string level, params string[] commands) => Load(level, "wait 1.6", "ground on", "wait 0.04") + Do(commands);

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static string Text(string name) => Find(name).GetComponent<UILabel>().text;
	/// <summary>
	/// Throws when no object is tagged Player, unlike the host's lookup, which gives null.
	/// </summary>
	protected static GameObject Rider() => GameObject.FindGameObjectsWithTag("Player")[0];
	protected static Player Player() => UnityEngine.Object.FindObjectOfType<Player>();
}

// The host: Unity's part for the game. It loads the scenes (Scenes.cs), runs the frames over the engine
// stand-in and turns typed commands into touches (as NGUI's UICamera sends them), keys and contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host {
	public const string SaveFile = "PlayerPrefs.txt";
	float rideSpeed;

	/** Starts afresh on a screen of that size, progress kept in the save file (null: none), and loads MenuScene */
	public Host(int width, int height, string saveFile) {
		Engine.Reset();
		Screen.width = width;
		Screen.height = height;
		Application.platform = RuntimePlatform.WindowsEditor;
		PlayerPrefs.Open(saveFile);
		Scenes.Register();
		Application.LoadLevel("MenuScene");
		// Two frames, as after each load in the tests, before the first command is read.
		Engine.Frame();
		Engine.Frame();
	}

	public static void Main(string[] args) {
		bool sized = args.Length > 1;
		// Both sizes are needed; a single argument is ignored and 1024 by 768 is used.
		Host host = new Host(sized ? int.Parse(args[0]) : 1024, sized ? int.Parse(args[1]) : 768, SaveFile);
		// Stops at end of input or at "quit"; each line is echoed so the output reads as a
		// transcript.
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) {
			Console.WriteLine("> " + line);
			host.Do(line);
		}
		// Progress is saved only when the loop ends normally.
		PlayerPrefs.Save();
	}

	/** Carries out one command */
	public void Do(string line) {
		// At most two parts, so the argument keeps its spaces: "click Difficulty Medium" touches
		// the object named "Difficulty Medium".
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		try {
			switch (words[0]) {
				// Messages come in pairs of name and argument: a click is a press, a release, then
				// OnClick with null.
				case "click": Touch(arg, "OnPress", true, "OnPress", false, "OnClick", null); break;
				case "press": Touch(arg, "OnPress", true); break;
				case "release": Touch(arg, "OnPress", false); break;
				case "down": Input.SetKey(Enum.Parse<KeyCode>(arg), true); break;
				case "up": Input.SetKey(Enum.Parse<KeyCode>(arg), false); break;
				case "platform": Application.platform = Enum.Parse<RuntimePlatform>(arg); break;
				case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "ride": rideSpeed = float.Parse(arg, CultureInfo.InvariantCulture); break;
				case "ground": Ground(arg == "on"); break;
				case "touch": Contact(arg); break;
				// A crash is a collision whose other object is the first one tagged Ground.
				case "crash": Rider()?.SendMessage("OnCollisionEnter", new Collision { gameObject = GroundBox() }); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException) {
			Console.WriteLine("bad argument: " + line);
		}
	}

	void Wait(float seconds) {
		// Frames are 0.02 s, so the count is seconds over 0.02, rounded: 1.6 s gives 80 frames.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) {
			GameObject rider = Rider();
			if (rider != null) {
				// The ride speed pushes the rider along x each frame and sets only the x velocity,
				// so y and z, as in a jump, are kept.
				rider.transform.position += Vector3.right * rideSpeed * 0.02f;
				rider.rigidbody.velocity = new Vector3(rideSpeed, rider.rigidbody.velocity.y, rider.rigidbody.velocity.z);
			}
			Engine.Frame();
		}
	}

	/** Sends the messages of a touch to the active object of that name whose collider is on, the one loaded last */
	void Touch(string name, params object[] messages) {
		// The last loaded wins, so an object of a scene loaded later takes the touch.
		GameObject target = Touchable(name).LastOrDefault();
		if (target == null) {
			Console.WriteLine("nothing was touched");
			return;
		}
		for (int i = 0; i < messages.Length; i += 2) target.SendMessage((string)messages[i], messages[i + 1]);
	}

	/** The rider's collider enters the trigger of the first active object of that name whose collider is on */
	void Contact(string name) {
		GameObject target = Touchable(name).FirstOrDefault();
		if (target == null || Rider() == null) Console.WriteLine("nothing was touched");
		else target.SendMessage("OnTriggerEnter", Rider().GetComponent<Collider>());
	}

	void Ground(bool on) {
		// Every wheel collider in every object gets the same grounded state.
		foreach (WheelCollider wheel in Engine.objects.SelectMany(g => g.GetComponents<WheelCollider>())) wheel.isGrounded = on;
		UnityEngine.Object.FindObjectOfType<Trail>()?.SendMessage(on ? "OnTriggerEnter" : "OnTriggerExit", GroundBox().GetComponent<Collider>());
	}

	/** The active objects of that name whose collider is on, in the order they were loaded */
	static IEnumerable<GameObject> Touchable(string name) =>
		Engine.objects.Where(g => g.name == name && g.activeInHierarchy && g.GetComponent<Collider>() is Collider c && c.enabled);

	/// <summary>
	/// Null when nothing is tagged Player; the commands that need a rider then do nothing.
	/// </summary>
	static GameObject Rider() => GameObject.FindGameObjectsWithTag("Player").FirstOrDefault();
	static GameObject GroundBox() => GameObject.FindGameObjectsWithTag("Ground").FirstOrDefault();

	/** Each visible UI widget: labels with their text, sprites by name */
	static void Show() {
		foreach (UIWidget w in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<UIWidget>())) {
			// A disabled widget, or one with alpha 0 or below, counts as hidden.
			if (!w.enabled || w.alpha <= 0) continue;
			if (w is UILabel label) Console.WriteLine($"label {w.name}: {label.text}");
			else if (w is UISprite) Console.WriteLine("sprite " + w.name);
		}
	}
}

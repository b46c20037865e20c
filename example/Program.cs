// The host's start: loads scene 0, then reads one command a line from standard input and plays the frames, as Unity would.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		bool quit = false;
		// The quitting handler sets the flag that ends both the read loop and any wait that is
		// still stepping frames.
		Application.quitting += () => quit = true;
		Scene.Start();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			// Text after a '#' is dropped, so an empty or comment-only line leaves words[0] empty,
			// which matches no case.
			line = line.Split('#')[0].Trim();
			string[] words = line.Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
			case "press":
				Input.Press(arg);
				break;
			case "axis":
				// The value follows the last space, so the argument must contain one: "Horizontal
				// -0.5" gives the axis "Horizontal" and the value -0.5.
				int space = arg.LastIndexOf(' ');
				Input.SetAxis(arg.Substring(0, space), float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture));
				break;
			case "wait":
				// Seconds become rounded 0.02 s frames, so "wait 1" runs 50 steps. The state line
				// is printed even when no steps run.
				for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / 0.02f); i > 0 && !quit; i--)
					Engine.Step(0.02f);
				Console.WriteLine("{0:0.00} {1} {2} {3} \"{4}\"", Time.time, GameObject.Find("GameManager").GetComponent<MenuManager>().currentMenuState,
					TextOf("Pl1Text"), TextOf("Pl2Text"), TextOf("WinnerText"));
				break;
			case "touch":
			case "part":
				string[] pair = arg.Split(',');
				// Only the first and last comma-separated names count, so a single name pairs the
				// object with itself. If either object is missing, the command is skipped.
				GameObject a = Find(pair[0]), b = Find(pair[pair.Length - 1]);
				if (a == null || b == null)
					break;
				if (words[0] == "touch")
					Engine.Touch(a, b);
				else
					Engine.Part(a, b);
				break;
			case "show":
				GameObject g = Find(arg);
				if (g == null)
					break;
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
				Console.WriteLine(arg + ": position " + g.transform.position + (rb == null ? "" : " velocity " + rb.velocity + " kinematic " + rb.isKinematic)
					+ (sr == null ? "" : " color " + sr.color));
				break;
			}
		}
	}

	static string TextOf(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	static GameObject Find(string name) {
		GameObject g = GameObject.Find(name.Trim());
		if (g == null)
			Console.WriteLine("no object " + name.Trim());
		return g;
	}
}

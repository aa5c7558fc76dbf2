// The example: the engine's part. It wakes the main scene, runs frames, and reads one command a
// line from standard input or from a file given as an argument; an argument WIDTHxHEIGHT sets the
// screen size (640x1136 by default).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Each simulated frame passes this step to Host.Frame, so one second of game time is about
	/// thirty frames.
	/// </summary>
	const float frame = 1f / 30f;

	/// <summary>
	/// Real time spent on each frame, so that server replies come in while the game waits.
	/// </summary>
	public static int frameSleep = 33;

	public static void Main (string[] args) {
		int width = 640, height = 1136;
		TextReader input = Console.In;
		foreach (string arg in args) {
			string[] size = arg.Split ('x');
			// An argument that splits on x into two integers sets the size, e.g. 800x600 gives
			// width 800 and height 600; any other argument is opened as the command file, and a
			// later file replaces an earlier one.
			if (size.Length == 2 && int.TryParse (size[0], out int w) && int.TryParse (size[1], out int h)) {
				width = w;
				height = h;
				continue;
			}
			input = File.OpenText (arg);
		}

		Scenes.MainScene (width, height);
		// Frames run for a tenth of a second before the device report and the first command.
		Run (0.1f);
		// Casting a GameObject to bool tests that GameObject.Find returned a live object, so this
		// prints which of the two device roots it finds.
		Console.WriteLine ("iPhone5 " + (bool)GameObject.Find ("iPhone5") + ", iPad " + (bool)GameObject.Find ("iPad"));
		// Each line is echoed after "> " before it runs, so a command's output follows its own
		// line; the loop ends at end of input.
		for (string line; (line = input.ReadLine ()) != null;) {
			Console.WriteLine ("> " + line);
			Execute (line);
		}
	}

	public static void Run (float seconds) {
		// The loop runs while the summed steps stay below seconds, so 0 runs no frame; each frame
		// also sleeps frameSleep milliseconds of real time.
		for (float time = 0f; time < seconds; time += frame) {
			Host.Frame (frame);
			Thread.Sleep (frameSleep);
		}
	}

	/// <summary>
	/// The widget of that name on the topmost screen that has one.
	/// </summary>
	public static GameObject Find (string name) {
		// The search walks the list from its end, the top screen being last, so a name on a higher
		// screen hides the same name lower down.
		List<GameObject> screens = ScreenManager.instance.GetActiveScreens ();
		for (int i = screens.Count - 1; i >= 0; i--) {
			GameObject found = Find (screens[i].transform, name);
			if (found) return found;
		}
		return null;
	}

	/// <summary>
	/// Depth first: each child is checked before its own children, and the first match in child
	/// order wins.
	/// </summary>
	static GameObject Find (Transform parent, string name) {
		foreach (Transform child in parent.children) {
			GameObject found = child.gameObject.name == name ? child.gameObject : Find (child, name);
			if (found) return found;
		}
		return null;
	}

	public static void Execute (string line) {
		// Runs of spaces are dropped, so words[0] is the command, words[1] usually a widget name,
		// and the words from the third on form rest, e.g. "type Pseudo high score" gives rest
		// "high score".
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// The widget is looked up for every line with a second word, even for commands such as
		// wait that use none.
		GameObject widget = words.Length > 1 ? Find (words[1]) : null;
		string rest = string.Join (" ", words.Skip (2));
		// Only tap, type and pick need a widget; they stop here with a message when none was
		// found.
		if (!widget && new[] { "tap", "type", "pick" }.Contains (words[0])) {
			Console.WriteLine ("no widget " + words[1]);
			return;
		}

		// FirstOrDefault yields null for a blank line, which the null case ignores without running
		// a frame.
		switch (words.FirstOrDefault ()) {
			case "wait":
				Run (float.Parse (words[1]));
				return;
			case "tap":
				// Tap returns false when the screen's UICamera or the widget's collider is off or
				// the widget is inactive, and that prints that it takes no tap.
				Console.WriteLine (UICamera.Tap (widget) ? "tapped " + words[1] : words[1] + " takes no tap");
				break;
			case "key":
				// Key names match regardless of case.
				Host.Press (Enum.Parse<KeyCode> (words[1], true));
				break;
			case "type":
				widget.GetComponent<UIInput> ().text = rest;
				break;
			case "pick":
				UIPopupList list = widget.GetComponent<UIPopupList> ();
				// Only an existing item is selected; setting selection also sends it on to the
				// list's event receiver.
				if (list.items.Contains (rest)) list.selection = rest;
				else Console.WriteLine ("no item " + rest + " in " + words[1]);
				break;
			case "end":
				// The mode whose identifier equals the second word is set, and an unknown
				// identifier leaves the mode unchanged; the third word must parse as the score,
				// and "beaten" anywhere in the line marks it beaten.
				foreach (GameMode mode in Enum.GetValues<GameMode> ()) {
					if (GameManager.ModeToIdentifier (mode) == words[1]) GameManager.instance.mode = mode;
				}
				GameManager.instance.score = int.Parse (words[2]);
				GameManager.instance.scoreBeaten = words.Contains ("beaten");
				ScreenManager.instance.ReplaceAllScreens ("Debrief");
				break;
			case "quit":
				// The lambda wires the popup's callbacks: cancel pops it, and confirm replaces
				// every screen with Home.
				ScreenManager.instance.PushScreen ("GameExit", popup => {
					popup.GetComponent<GameExitRoot> ().onCancel = exit => ScreenManager.instance.PopScreen ();
					popup.GetComponent<GameExitRoot> ().onConfirm = exit => ScreenManager.instance.ReplaceAllScreens ("Home");
				});
				break;
			case "show":
				Show ();
				return;
			case null:
				return;
			default:
				Console.WriteLine ("unknown command " + words[0]);
				return;
		}
		// Commands that change the game run one more frame so their effects settle before the next
		// line; wait, show, blank and unknown lines return before it.
		Run (frame);
	}

	/// <summary>
	/// The stack, top last, then the top screen's enabled labels and sprites, buttons that take no
	/// tap, lists, and grid.
	/// </summary>
	static void Show () {
		List<GameObject> screens = ScreenManager.instance.GetActiveScreens ();
		foreach (GameObject screen in screens) {
			// Screens print in list order, top last; a name is cut at its first underscore, so
			// Home_2 would print Home, and focus marks the screen whose UICamera is enabled.
			Console.WriteLine ("screen " + screen.name.Split ('_')[0] + ": depth " + screen.GetComponentInChildren<Camera> ().depth
				+ ", height " + screen.GetComponent<UIRoot> ().manualHeight + (screen.GetComponentInChildren<UICamera> ().enabled ? ", focus" : ""));
		}
		GameObject top = screens[screens.Count - 1];
		foreach (UIWidget widget in top.GetComponentsInChildren<UIWidget> ()) {
			// Disabled or inactive widgets are skipped, and so are widgets carrying a GridButton.
			if (!widget.enabled || !widget.gameObject.activeInHierarchy || widget.GetComponent<GridButton> ()) continue;
			if (widget is UILabel label) Console.WriteLine ("label " + label.name + ": " + label.text + ", alpha " + label.alpha);
			// Sprites with no sprite name are left out.
			if (widget is UISprite sprite && sprite.spriteName != null) Console.WriteLine ("sprite " + sprite.name + ": " + sprite.spriteName + " at " + sprite.transform.localPosition + ", alpha " + sprite.alpha);
		}
		foreach (Collider collider in top.GetComponentsInChildren<Collider> ()) {
			// Only disabled colliders are listed, as those are the buttons Tap refuses.
			if (!collider.enabled) Console.WriteLine ("button " + collider.gameObject.name + " takes no tap");
		}
		foreach (UIPopupList list in top.GetComponentsInChildren<UIPopupList> ()) {
			if (list.gameObject.activeInHierarchy) Console.WriteLine ("list " + list.gameObject.name + ": " + string.Join (", ", list.items) + "; selected " + list.selection);
		}
		Grid grid = top.GetComponentInChildren<Grid> ();
		// Write rather than WriteLine: the grid's text is printed exactly as ToString returns it.
		if (grid) Console.Write (grid.ToString ());
	}
}

// The phone's part: reads commands, one a line, loads the screens, plays the user's input into them
// and prints what is shown after each command (see the README).
using System.Globalization;
using iGUI;
using UnityEngine;

// The real console writer is kept aside. Each command's own output goes to a StringWriter and is
// printed only after the "> command" echo and the state listing.
var screen = Console.Out;
string line;
while ((line = Console.ReadLine ()) != null) {
	// The split is limited to two parts, so everything after the first space stays whole: "type
	// two words" gives the command "type" and the argument "two words".
	var words = line.Trim ().Split (' ', 2);
	if (words[0] == "")
		continue;
	var rest = words.Length > 1 ? words[1] : "";
	var happened = new StringWriter ();
	Console.SetOut (happened);
	try {
		switch (words[0]) {
		case "pref":
			var pref = rest.Split (' ', 2);
			// "pref LicenceOn 1" stores the int 1, and a non-numeric value is stored as a string.
			// A pref with no value makes pref[1] throw IndexOutOfRangeException, which becomes a
			// "cannot" line.
			if (int.TryParse (pref[1], out var number))
				PlayerPrefs.SetInt (pref[0], number);
			else
				PlayerPrefs.SetString (pref[0], pref[1]);
			break;
		case "open":
			if (Screens.Names.Contains (rest))
				Screens.Open (rest);
			else
				Console.WriteLine ("no screen " + rest);
			break;
		case "click":
			// Click fails when the widget is missing, has no X_Click method or is not shown. On
			// success, one frame lets the click's effects run.
			if (Screens.Click (rest))
				Screens.Wait (Screens.FrameTime);
			else
				Console.WriteLine ("no widget " + rest + " is shown");
			break;
		case "type":
		case "done":
			var keyboard = TouchScreenKeyboard.current;
			if (keyboard == null || !keyboard.active)
				Console.WriteLine ("no keyboard is open");
			else if (words[0] == "type")
				keyboard.text += rest;
			else
				keyboard.Done ();
			Screens.Wait (Screens.FrameTime);
			break;
		case "key":
			// The key is held for exactly one frame. An unknown key name makes Enum.Parse throw
			// ArgumentException.
			Input.held.Add (Enum.Parse<KeyCode> (rest));
			Screens.Wait (Screens.FrameTime);
			Input.held.Clear ();
			break;
		case "turn":
			Input.deviceOrientation = Enum.Parse<DeviceOrientation> (rest);
			break;
		case "day":
			iGUICode_Game.TargetBarDay = int.Parse (rest);
			break;
		case "wait":
			// The invariant culture makes "0.5" parse in any locale. Wait rounds the seconds to
			// whole frames: 0.5 / (1/30) gives 15 frames.
			Screens.Wait (float.Parse (rest, CultureInfo.InvariantCulture));
			break;
		default:
			Console.WriteLine ("unknown command " + words[0]);
			break;
		}
	}
	catch (Exception error) when (error is FormatException || error is ArgumentException || error is IndexOutOfRangeException) {
		Console.WriteLine ("cannot " + line + ": " + error.Message);
	}
	// The console is restored first, so the echo, the state and then the captured output appear in
	// that order.
	Console.SetOut (screen);
	Console.WriteLine ("> " + line);
	if (Screens.Current != null) {
		Console.WriteLine ("  screen " + Screens.Current.gameObject.name);
		// Each public field of the code-behind that holds a shown element, other than the root, is
		// listed with its image name, or with its label text when it has no image.
		foreach (var field in Screens.Current.GetType ().GetFields ())
			if (field.GetValue (Screens.Current) is iGUIElement widget && widget is not iGUIRoot && Screens.Shown (widget))
				Console.WriteLine ("  " + widget.name + ": " + (widget.image?.name ?? widget.label.text));
	}
	if (TouchScreenKeyboard.current is { active: true } open)
		Console.WriteLine ("  keyboard open: " + open.text);
	foreach (var name in new[] { "Zombie2", "Zombie3" })
		if (GameObject.Find (name) is GameObject zombie)
			Console.WriteLine (FormattableString.Invariant ($"  {name} at x {zombie.transform.position.x:0.000} y {zombie.transform.position.y:0.000} z {zombie.transform.position.z:0.000}"));
	Console.Write (happened);
}

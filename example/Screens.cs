using System.Collections;
using iGUI;
using UnityEngine;

/// <summary>
/// Builds each screen as its scene would have it and runs it frame by frame: the host's part on the
/// phone, shared by the example and the tests.
/// </summary>
public static class Screens {
	public const float FrameTime = 1 / 30f;
	public static readonly string[] Names = { "LicenceSC", "Licence", "Zombies" };
	// The code-behind of the screen shown, or null; the last screen asked for.
	public static MonoBehaviour Current;
	public static string Asked;

	// The Licence scene's containers, and the widgets it starts hidden.
	static readonly Dictionary<string, string> Contents = new () {
		["MakeLicence"] = "StopDay LicenceNo InputName TakePicture Dojang",
		["CHSelect"] = "CHSelectBG CHSelect01 CHSelect02 CHSelect03 CHSelect04 CHSelect05 CHSelect06 CHSelect07 CHSelect08 CHExit",
		["ExitCollect"] = "ExitPan ExitColButton ReColButton",
	};
	static readonly string[] Hidden = { "NameModify", "PictureButton", "PictureGuide", "Guide", "ExitCollect" };

	/// <summary>
	/// Starts the app afresh on the screen: Intro first, which loads PlayerPrefs.
	/// </summary>
	public static void Open (string screen) {
		Scene.Unload (true);
		Application.quitted = false;
		Asked = null;
		// What a restart of the app clears; Intro loads its settings again.
		iGUICode_Licence.Names = null;
		Intro.ButtonSoundOn = Intro.ButtonSoundOn2 = Intro.ButtonSoundOn3 = Intro.ButtonSoundOn4 = false;
		var intro = new GameObject ("Intro").AddComponent<Intro> ();
		intro.ButtonSound = new AudioClip { name = "ButtonSound" };
		intro.ButtonSound2 = new AudioClip { name = "ButtonSound2" };
		intro.ButtonSound3 = new AudioClip { name = "ButtonSound3" };
		intro.ButtonSound4 = new AudioClip { name = "ButtonSound4" };
		Load (screen);
		Wait (FrameTime);
	}

	static void Load (string screen) {
		Scene.Unload ();
		Application.levelAsked = null;
		Current = null;
		if (screen == "LicenceSC")
			Current = Bind (new GameObject (screen).AddComponent<iGUICode_LicenceSC> ());
		else if (screen == "Licence") {
			new GameObject ("Handler").AddComponent<Handler> ();
			Current = Bind (new GameObject (screen).AddComponent<iGUICode_Licence> ());
			foreach (var name in Hidden)
				Widget (name).enabled = false;
			foreach (var container in Contents)
				foreach (var name in container.Value.Split (' '))
					Widget (name).container = (iGUIContainer) Widget (container.Key);
		}
		else if (screen == "Zombies") {
			var player = new GameObject ("Player");
			var zombie2 = new GameObject ("Zombie2").AddComponent<_Zombie2> ();
			var zombie3 = new GameObject ("Zombie3").AddComponent<_Zombie3> ();
			zombie2.Player = zombie3.Player = player;
			zombie2.other = zombie3.other = player.transform;
			zombie2.transform.position = new Vector3 (0, -0.2f, 2.7f);
			zombie3.transform.position = new Vector3 (0, -0.2f, 3.1f);
		}
	}

	static MonoBehaviour Bind (MonoBehaviour screen) {
		iGUIRoot.Bind (screen);
		return screen;
	}

	public static iGUIElement Widget (string name) {
		return Current?.GetType ().GetField (name)?.GetValue (Current) as iGUIElement;
	}

	public static bool Shown (iGUIElement widget) {
		return widget.enabled && (widget.container == null || Shown (widget.container));
	}

	/// <summary>
	/// Presses a shown widget: calls its X_Click(X), as a coroutine where it returns one.
	/// </summary>
	public static bool Click (string name) {
		var widget = Widget (name);
		var click = Current?.GetType ().GetMethod (name + "_Click");
		if (widget == null || click == null || !Shown (widget))
			return false;
		if (click.Invoke (Current, new object[] { widget }) is IEnumerator routine)
			Current.StartCoroutine (routine);
		Follow ();
		return true;
	}

	/// <summary>
	/// Runs frames for the seconds given, following each change of screen that the code asks for.
	/// </summary>
	public static void Wait (float seconds) {
		for (var frame = 0; frame < MathF.Round (seconds / FrameTime); frame++) {
			Scene.Frame (FrameTime);
			Follow ();
		}
	}

	static void Follow () {
		if (Application.quitted && Current != null) {
			Console.WriteLine ("the app quit");
			Scene.Unload (true);
			Current = null;
		}
		if (Application.levelAsked == null)
			return;
		Asked = Application.levelAsked;
		Console.WriteLine ("asked for the screen " + Asked + (Names.Contains (Asked) ? "" : ", which is not in this project: the screen ends"));
		Load (Asked);
	}
}

/*
 * Drives the screens through Screens exactly as the example does, then checks the widgets,
 * PlayerPrefs, played sounds and written files that result. Each test gets a new temporary folder
 * as the phone's storage through EXTERNAL_STORAGE, and PlayerPrefs reloads whenever that path
 * changes, so every test starts with no saved settings. Console output is captured so that "sound"
 * lines can be counted. Parallel runs are turned off because Screens, Input, Time, PlayerPrefs and
 * the console are static and shared by every test.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs of the screens, run as the example runs them: built by Screens, frame by frame, with
/// PlayerPrefs and the phone's storage in a folder of the test's own.
/// </summary>
public class JobTests : IDisposable {
	const string Capture = "/storage/emulated/0/DCIM/QuitSmokingLicence.jpg";
	readonly string storage = Directory.CreateTempSubdirectory ().FullName;
	readonly StringWriter output = new ();
	/// <summary>
	/// The console writer in use before the test; Dispose puts it back.
	/// </summary>
	readonly TextWriter console = Console.Out;

	public JobTests () {
		Environment.SetEnvironmentVariable ("EXTERNAL_STORAGE", storage);
		Console.SetOut (output);
		// Portrait is the default, so choosing the photo shows the phone guide and not the camera;
		// the photo test turns the phone to LandscapeLeft.
		Input.deviceOrientation = DeviceOrientation.Portrait;
	}

	public void Dispose () {
		Console.SetOut (console);
		Directory.Delete (storage, true);
	}

	/// <summary>
	/// These helpers throw NullReferenceException when no field has the given name, because Widget
	/// then returns null.
	/// </summary>
	static bool Shown (string widget) { return Screens.Shown (Screens.Widget (widget)); }
	static string Image (string widget) { return Screens.Widget (widget).image?.name; }
	static string Text (string widget) { return Screens.Widget (widget).label.text; }

	static void Press (params string[] widgets) {
		foreach (var widget in widgets) {
			// Every press must succeed and is followed by one frame, so a coroutine the click
			// starts gets its first step.
			Assert.True (Screens.Click (widget), widget + " can't be pressed");
			Screens.Wait (Screens.FrameTime);
		}
	}

	static void Hold (KeyCode key) {
		Input.held.Add (key);
		Screens.Wait (Screens.FrameTime);
		Input.held.Clear ();
	}

	/// <summary>
	/// Only lines that match exactly are counted, so "ButtonSound" does not also count
	/// "ButtonSound2" lines.
	/// </summary>
	int Played (string clip) { return output.ToString ().Split ('\n').Count (line => line == "sound " + clip); }

	/// <summary>
	/// A set SmokeStopStart and start date make the Licence screen treat this as a first visit. One
	/// second of frames lets its start-up finish and open the keyboard.
	/// </summary>
	static void OpenFirstVisit () {
		PlayerPrefs.SetInt ("SmokeStopStart", 1);
		PlayerPrefs.SetInt ("Start_year", 2026);
		PlayerPrefs.SetInt ("Start_mon", 12);
		PlayerPrefs.SetInt ("Start_day", 1);
		Screens.Open ("Licence");
		Screens.Wait (1);
	}

	// Name "Kim", then OK pressed: the stamp sequence has begun.
	static void PressOk () {
		OpenFirstVisit ();
		TouchScreenKeyboard.current.text = "Kim";
		Press ("PictureButton", "CHExit", "OkBu");
	}

	[Fact]
	public void IntroDialogueShowsTalkThenButtonsAndLeadsOn () {
		Screens.Open ("LicenceSC");
		Assert.Equal ("TalkImgEng", Image ("Talk"));
		Assert.False (Shown ("Talk") || Shown ("OkButton") || Shown ("ExitButton"));
		// At 3.1 s the talk has appeared with one click sound but no OK button. About a second
		// later the buttons can be pressed.
		Screens.Wait (3.1f);
		Assert.True (Shown ("Talk"));
		Assert.Equal (1, Played ("ButtonSound"));
		Assert.False (Shown ("OkButton"));
		Screens.Wait (1.1f);
		Press ("ExitButton");
		// The 0.7 s lets the exit ask for "Setting". That name is not in Screens.Names, so Load
		// builds nothing and Current is null.
		Screens.Wait (0.7f);
		Assert.Equal ("Setting", Screens.Asked);
		Assert.Null (Screens.Current);

		Screens.Open ("LicenceSC");
		Screens.Wait (4.2f);
		Press ("OkButton");
		Screens.Wait (0.7f);
		Assert.IsType<iGUICode_Licence> (Screens.Current);
	}

	[Fact]
	public void KoreanSettingGivesKoreanArtAndTypingGuide () {
		// Intro.Awake reads LanguageKor when Open creates Intro, so the pref has to be set before
		// Open.
		PlayerPrefs.SetInt ("LanguageKor", 1);
		Screens.Open ("LicenceSC");
		Assert.Equal ("OkButtonImgKor", Image ("OkButton"));
		OpenFirstVisit ();
		Assert.Equal ("BgKorImg", Image ("BG"));
		Assert.Equal ("ExitBuImgKor", Image ("ExitBu"));
		Assert.StartsWith ("framesKor", Image ("Guide"));
	}

	[Fact]
	public void FirstVisitShowsQuitDateAndSavesANewNumber () {
		OpenFirstVisit ();
		// The three Start_ prefs are joined with dots, and the day is not zero-padded.
		Assert.Equal ("2026.12.1", Text ("StopDay"));
		Assert.Matches (@"^\d{3}-\d{2}-\d{5}$", Text ("LicenceNo"));
		Assert.Equal (Text ("LicenceNo"), PlayerPrefs.GetInt ("LicenceNum01") + "-" + PlayerPrefs.GetInt ("LicenceNum02") + "-" + PlayerPrefs.GetInt ("LicenceNum03"));
		Assert.True (TouchScreenKeyboard.current.active);
		Assert.True (Shown ("NameModify") && Shown ("PictureButton"));
	}

	[Fact]
	public void NoQuitDateKeepsTheScreensDefaults () {
		// Without SmokeStopStart the screen keeps its defaults: no licence number, nothing saved
		// and no keyboard.
		Screens.Open ("Licence");
		Screens.Wait (1.1f);
		Assert.Null (Text ("LicenceNo"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LicenceNum01"));
		Assert.Null (TouchScreenKeyboard.current);
		Assert.False (Shown ("NameModify"));
	}

	[Fact]
	public void TypedNameShowsWhileTheKeyboardIsOpen () {
		OpenFirstVisit ();
		// After one frame, the text typed so far is mirrored into InputName while the keyboard is
		// open. Done then swaps the typing guide for the picture guide.
		TouchScreenKeyboard.current.text += "Kim";
		Screens.Wait (Screens.FrameTime);
		Assert.Equal ("Kim", Text ("InputName"));
		Assert.False (Shown ("PictureGuide"));
		Assert.True (Shown ("Guide"));
		Assert.StartsWith ("framesEng", Image ("Guide"));
		TouchScreenKeyboard.current.Done ();
		Screens.Wait (Screens.FrameTime);
		Assert.False (Shown ("Guide"));
		Assert.True (Shown ("PictureGuide"));

		Press ("NameModify");
		Assert.Equal ("Kim", TouchScreenKeyboard.current.text);
		TouchScreenKeyboard.current.Done ();
		Screens.Wait (Screens.FrameTime);
		Assert.False (Shown ("PictureGuide"));
	}

	[Fact]
	public void ChosenCharacterGoesIntoThePortrait () {
		OpenFirstVisit ();
		Press ("PictureButton");
		Assert.True (Shown ("CHSelect05"));
		Assert.False (Shown ("ExitBu"));
		Press ("CHSelect05");
		Assert.Equal ("CHSelect05Img", Image ("TakePicture"));
		// The portrait's scale is 0.8 right after the choice and is back to 1 within 0.2 s.
		Assert.Equal (0.8f, Screens.Widget ("TakePicture").scale.x);
		Screens.Wait (0.2f);
		Assert.Equal (1f, Screens.Widget ("TakePicture").scale.x);
		Press ("CHExit");
		Assert.False (Shown ("CHSelect05"));
		Assert.True (Shown ("ExitBu") && Shown ("OkBu"));
	}

	[Fact]
	public void PhotoFromTheCameraGoesIntoThePortraitOnce () {
		OpenFirstVisit ();
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		// In landscape, CHSelect08 runs the camera: a blank file is written under DCIM/Camera and
		// its path is sent to Handler.
		Press ("PictureButton", "CHSelect08");
		Assert.False (Shown ("CHSelect"));
		Assert.True (Shown ("OkBu") && Shown ("ExitBu"));
		var photo = Image ("TakePicture");
		Assert.StartsWith ("/storage/emulated/0/DCIM/Camera/", photo);
		// Substring(19) drops "/storage/emulated/0", which is 19 characters, and maps the path
		// into the test's folder as Phone.Local does.
		Assert.True (File.Exists (storage + photo.Substring (19)));

		// A later character choice replaces the photo, and the ResultOn flag does not bring the
		// photo back.
		Press ("PictureButton", "CHSelect01");
		Screens.Wait (0.2f);
		Assert.Equal ("CHSelect01Img", Image ("TakePicture"));
	}

	[Fact]
	public void OtherOrientationShowsThePhoneGuideAndNoCamera () {
		OpenFirstVisit ();
		Press ("PictureButton", "CHSelect08");
		Assert.True (Shown ("PhoneGuide") && Shown ("CHSelect"));
		Assert.False (Shown ("OkBu"));
		Assert.False (Directory.Exists (Path.Combine (storage, "DCIM")));
		Assert.Equal (0, PlayerPrefs.GetInt ("ResultOn"));
	}

	[Fact]
	public void OkStampsCapturesAndSaves () {
		PressOk ();
		Assert.Equal ("Kim", PlayerPrefs.GetString ("Names"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LicenceOn"));
		Assert.False (Shown ("OkBu") || Shown ("ExitBu") || Shown ("NameModify") || Shown ("PictureButton"));
		// The stamp press is shown by 1.5 s, the stamp by 3.5 s, the capture file by 5.3 s, and
		// the Save button only after that.
		Screens.Wait (1.5f);
		Assert.True (Shown ("DojangPush"));
		Screens.Wait (2);
		Assert.True (Shown ("Dojang"));
		Assert.False (Shown ("DojangPush"));
		Screens.Wait (1.8f);
		Assert.True (File.Exists (Path.Combine (storage, "DCIM", "QuitSmokingLicence.jpg")));
		Assert.False (Shown ("Save"));
		Screens.Wait (1);
		Press ("Save");
		Assert.Equal ("Setting", Screens.Asked);
	}

	[Fact]
	public void LaterVisitAfterARestartShowsTheSavedCapture () {
		PressOk ();
		Screens.Wait (6);
		// Open's new Intro reads LicenceOn back from PlayerPrefs, so the saved 1, not this 0,
		// decides what the screen shows.
		Intro.LicenceOn = 0;
		Screens.Open ("Licence");
		Assert.False (Shown ("MakeLicence"));
		Assert.True (Shown ("LicenceImg"));
		Assert.Equal (Capture, Image ("LicenceImg"));
	}

	[Fact]
	public void ExitPanelFreezesTimeAndItsButtonsStillFinish () {
		OpenFirstVisit ();
		Hold (KeyCode.Home);
		Assert.True (Shown ("ExitCollect"));
		// Scene.Frame multiplies the frame time by timeScale, so with 0 the clock stands still.
		// The panel's buttons must finish even so.
		Assert.Equal (0, Time.timeScale);
		Press ("ExitColButton");
		Screens.Wait (0.7f);
		Assert.False (Shown ("ExitCollect"));
		Assert.Equal (1, Time.timeScale);
		Hold (KeyCode.Escape);
		Press ("ReColButton");
		Screens.Wait (0.7f);
		Assert.True (Application.quitted);

		// Open clears the quitted flag and builds the screen again.
		Screens.Open ("Licence");
		Press ("ExitBu");
		Screens.Wait (0.7f);
		Assert.Equal ("Setting", Screens.Asked);
	}

	[Fact]
	public void ZombiesFollowTheDayCountAndKeepToTheirLane () {
		Screens.Open ("Zombies");
		iGUICode_Game.TargetBarDay = 10;
		var zombie2 = GameObject.Find ("Zombie2").transform;
		var zombie3 = GameObject.Find ("Zombie3").transform;
		// 600 frames take 20 s, and the lane is checked on every one of them.
		for (var frame = 0; frame < 600; frame++) {
			Screens.Wait (Screens.FrameTime);
			Assert.InRange (zombie2.position.x, -0.3f, 0.3f);
			Assert.InRange (zombie3.position.x, -0.3f, 0.3f);
		}
		Assert.NotEqual (0, zombie2.position.x);
		Assert.Equal (-0.2f, zombie2.position.y, 3);
		Assert.InRange (zombie2.position.z, 3.0f, 3.02f);
		Assert.InRange (zombie3.position.z, 3.4f, 3.42f);
		// A negative forward.z means the zombie faces toward smaller z, where the player object
		// sits at the origin.
		Assert.True (zombie3.forward.z < 0);
	}

	[Fact]
	public void RaisedSoundFlagPlaysItsClipOnce () {
		OpenFirstVisit ();
		// Each clip plays exactly once over these presses. Intro.Play returns false every frame,
		// so all three flags end lowered.
		Press ("PictureButton", "CHSelect08", "CHSelect01");
		Screens.Wait (0.5f);
		Assert.Equal (1, Played ("ButtonSound"));
		Assert.Equal (1, Played ("ButtonSound2"));
		Assert.Equal (1, Played ("ButtonSound3"));
		Assert.False (Intro.ButtonSoundOn || Intro.ButtonSoundOn2 || Intro.ButtonSoundOn3);
	}
}

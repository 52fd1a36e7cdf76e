/*
 * Drives the licence screen for the quit-smoking timer: on start it localizes the art and either
 * builds a new licence or shows the saved licence image. A new licence gets a random number, a
 * name typed on the on-screen keyboard and a chosen character image or camera photo. Update polls
 * PlayerPrefs for a returned photo, animates the guide images and copies keyboard text into the
 * name label. OkBu_Click then stamps, captures and stores the licence; the exit dialog pauses play
 * through Time.timeScale until one of its buttons resets it.
 */
using UnityEngine;
using System.Collections;
using CodX.Android;

public class iGUICode_Licence : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so getInstance returns null before this component has awoken and points to the
	/// newest instance if several exist.
	/// </summary>
	[System.NonSerialized]private static iGUICode_Licence instance;
	[HideInInspector]public iGUI.iGUIContainer MakeLicence ;
	[HideInInspector]public iGUI.iGUIImage Dojang ;
	[HideInInspector]public iGUI.iGUIImage BG ;
	[HideInInspector]public iGUI.iGUIImage LicenceImg ;
	public bool LicenceImgOn;
	public Texture2D BgKorImg ;
	public Texture2D BgEngImg ;
	[HideInInspector]public iGUI.iGUIImage TakePicture ;
	[HideInInspector]public iGUI.iGUIRoot root1 ;
	public Texture2D Img ;
	public string PathImg;
	public Texture2D CaptureImg ;
	public string destination;
	[HideInInspector]public iGUI.iGUIImage PictureButton ;
	[HideInInspector]public iGUI.iGUILabel LicenceNo ;
	public int LicenceNum01 ;
	public int LicenceNum02 ;
	public int LicenceNum03 ;
	[HideInInspector]public iGUI.iGUILabel StopDay ;
	[HideInInspector]public iGUI.iGUILabel InputName ;
	/// <summary>
	/// Static, so the typed name stays in memory across scene loads until OkBu_Click also writes it
	/// to the "Names" preference.
	/// </summary>
	[System.NonSerialized]public static string Names ;
	/// <summary>
	/// Non-null only after Start or NameModify_Click opens it; Update returns early while it is
	/// null.
	/// </summary>
	private TouchScreenKeyboard keyboard ;
	[HideInInspector]public iGUI.iGUIImage Guide ;
	public Texture2D[] framesEng ;
	public Texture2D[] framesKor ;
	public float framesPerSecond  = 10 ;
	[HideInInspector]public iGUI.iGUIImage NameModify ;
	[HideInInspector]public iGUI.iGUIImage OkBu ;
	public Texture2D OkBuImgKor ;
	public Texture2D OkBuImgEng ;
	[HideInInspector]public iGUI.iGUIImage ExitBu ;
	public Texture2D ExitBuImgKor ;
	public Texture2D ExitBuImgEng ;
	[HideInInspector]public iGUI.iGUIImage Save ;
	public Texture2D SaveImgKor ;
	public Texture2D SaveImgEng ;
	[HideInInspector]public iGUI.iGUIContainer CHSelect ;
	[HideInInspector]public iGUI.iGUIImage CHSelectBG ;
	public Texture2D CHSelectBGImgKor;
	public Texture2D CHSelectBGImgEng;
	[HideInInspector]public iGUI.iGUIImage CHSelect01 ;
	[HideInInspector]public iGUI.iGUIImage CHSelect02 ;
	[HideInInspector]public iGUI.iGUIImage CHSelect03 ;
	[HideInInspector]public iGUI.iGUIImage CHSelect04 ;
	[HideInInspector]public iGUI.iGUIImage CHSelect05 ;
	[HideInInspector]public iGUI.iGUIImage CHSelect06 ;
	[HideInInspector]public iGUI.iGUIImage CHSelect07 ;
	[HideInInspector]public iGUI.iGUIImage CHSelect08 ;
	public Texture2D CHSelect01Img ;
	public Texture2D CHSelect02Img ;
	public Texture2D CHSelect03Img ;
	public Texture2D CHSelect04Img ;
	public Texture2D CHSelect05Img ;
	public Texture2D CHSelect06Img ;
	public Texture2D CHSelect07Img ;
	[HideInInspector]public iGUI.iGUIImage CHExit ;
	public bool PictureGuideOn;
	public Texture2D[] framesGuide ;
	public float framesPerSecond2  = 10 ;
	[HideInInspector]public iGUI.iGUIImage PictureGuide ;
	[HideInInspector]public iGUI.iGUIImage PhoneGuide ;
	public Texture2D PhoneGuideImgKor ;
	public Texture2D PhoneGuideImgEng ;
	[HideInInspector]public iGUI.iGUIImage DojangPush ;
	[HideInInspector]public iGUI.iGUIContainer ExitCollect ;
	[HideInInspector]public iGUI.iGUIImage ExitColButton ;
	[HideInInspector]public iGUI.iGUIImage ReColButton ;
	[HideInInspector]public iGUI.iGUIImage ExitPan ;
	public Texture2D ExitPanImg ;
	public Texture2D ExitPanImgEng ;

	public virtual void Awake () {instance = this;}
	public static iGUICode_Licence getInstance (){return instance;}
	/// <summary>
	/// Runs as a coroutine, so the one-second wait delays only the name placeholder and the name,
	/// picture and guide controls, not the rest of setup. When SmokeStopStart is not 1, every
	/// licence branch is skipped and only the language images are set.
	/// </summary>
	public virtual IEnumerator Start () {
		AndroidCommons.Init ();
		PictureGuideOn = false;
		OkBu . enabled = false;
		PhoneGuide . enabled = false;
		DojangPush . enabled = false;
		LicenceImgOn = false;
		TakePicture . enabled = true;
		Save . enabled = false;
		CHSelect . enabled = false;
		if (Intro.LanguageKor) {
			BG . image = BgKorImg ;
			OkBu . image = OkBuImgKor ;
			ExitBu . image = ExitBuImgKor ;
			Save . image = SaveImgKor ;
			CHSelectBG . image = CHSelectBGImgKor ;
			ExitPan . image = ExitPanImg ;
		}
		else {
			BG . image = BgEngImg ;
			OkBu . image = OkBuImgEng ;
			ExitBu . image = ExitBuImgEng ;
			Save . image = SaveImgEng ;
			CHSelectBG . image = CHSelectBGImgEng ;
			ExitPan . image = ExitPanImgEng ;
		}
		if (Intro.SmokeStopStart == 1) {
			StopDay . label .text = Intro.Start_year+"."+Intro.Start_mon+"."+Intro.Start_day;
			// LicenceOn 0 means no licence has been made yet; any other value reloads the saved
			// screenshot instead.
			if (Intro.LicenceOn == 0) {
				Dojang . enabled = false;
				keyboard = TouchScreenKeyboard.Open (Names, TouchScreenKeyboardType.Default);
				MakeLicence . enabled = true;
				LicenceImg . enabled = false;
				// Int Random.Range excludes its upper bound, so the parts fall in 100–998, 10–98
				// and 10000–99998, for example "512-47-30811". They are saved to PlayerPrefs
				// immediately, before the user confirms.
				LicenceNum01 = Random.Range (100, 999);
				LicenceNum02 = Random.Range (10, 99);
				LicenceNum03 = Random.Range (10000, 99999);
				LicenceNo . label .text = LicenceNum01+"-"+LicenceNum02+"-"+LicenceNum03;
				PlayerPrefs.SetInt("LicenceNum01",LicenceNum01);
				PlayerPrefs.SetInt("LicenceNum02",LicenceNum02);
				PlayerPrefs.SetInt("LicenceNum03",LicenceNum03);
				yield return new WaitForSeconds (1);
				// Assigned after the keyboard has already opened with the previous Names value, so
				// it becomes the keyboard's starting text only when NameModify_Click reopens it.
				Names = "Input Your Name(Only ENG)";
				NameModify . enabled = true;
				PictureButton . enabled = true;
				PictureGuide . enabled = true;
			}
			else {
				MakeLicence . enabled = false;
				LicenceImg . enabled = true;
				PictureGuide . enabled = false;
				CaptureImg = AndroidCommons.File2Texture("/storage/emulated/0/DCIM/QuitSmokingLicence.jpg");
				LicenceImg . image = CaptureImg ;
				PictureGuideOn = false;
				PictureButton . enabled = false;
			}
		}
	}
	public virtual void  Update (){
		// Shows the exit dialog and freezes scaled time, which also stalls any WaitForSeconds in
		// running coroutines until a dialog button sets timeScale back to 1.
		if (Input.GetKey (KeyCode.Home) || Input.GetKey (KeyCode.Escape)) {
			ExitCollect . enabled = true;
			Time.timeScale = 0;
		}
		// Resetting the flag to 0 first makes each reported photo load only once; the path comes
		// from the "Result" preference.
		if (PlayerPrefs.GetInt ("ResultOn") == 1) {
			PlayerPrefs.SetInt ("ResultOn",0);
			PathImg=PlayerPrefs.GetString ("Result");
			Img = AndroidCommons.File2Texture (PathImg);
			TakePicture . image = Img ;
		}

		// Picks the frame from elapsed time: at Time.time 2.35 and 10 fps the value is 23, and
		// with 8 guide frames 23 % 8 gives frame 7, so the animation loops.
		int PictureGuideFrame = (int) (Time.time * framesPerSecond2);
		PictureGuideFrame = PictureGuideFrame % framesGuide.Length;
		PictureGuide . image = framesGuide[PictureGuideFrame];

		if (keyboard == null)
			return;
		// While the keyboard is open, its text is mirrored into Names and the label each frame,
		// and the typing guide replaces the picture guide.
		if (keyboard.active) {
			PictureGuide . enabled = false;
			Names=keyboard.text;
			InputName . label .text = Names ;
			Guide . enabled = true;
			int GuideFrame = (int) (Time.time * framesPerSecond);
			GuideFrame = GuideFrame % framesKor.Length;
			if (Intro.LanguageKor)
				Guide . image = framesKor[GuideFrame];
			else
				Guide . image = framesEng[GuideFrame];			
		}
		// PictureGuideOn makes the picture guide reappear only the first time the keyboard
		// finishes. Start and CHSelect08_Click can still hide it.
		if (keyboard.done) {
			if (!PictureGuideOn) {
				PictureGuideOn = true;
				PictureGuide . enabled = true;
			}
			Guide . enabled = false;
		}
	}
	/// <summary>
	/// Confirms the licence: it stores the name, sets LicenceOn in both Intro and PlayerPrefs, and
	/// hides the edit controls so they are not in the screenshot. It then plays the stamp
	/// animation, waits four seconds, captures the screen and shows the Save button, which leads to
	/// Setting.
	/// </summary>
	public virtual IEnumerator  OkBu_Click ( iGUI.iGUIImage caller  ){
		PlayerPrefs.SetString ("Names",Names);
		Intro.LicenceOn = 1;
		PlayerPrefs.SetInt ("LicenceOn",1);
		OkBu . enabled = false;
		ExitBu . enabled = false;
		NameModify . enabled = false;
		PictureGuide . enabled = false;
		PictureButton . enabled = false;
		// Relative path passed to CaptureScreenshot; the later load and the next Start both read
		// the absolute DCIM path.
		destination = "../../../../DCIM/QuitSmokingLicence.jpg";
		Intro.ButtonSoundOn = true;
		OkBu . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		OkBu . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.5f);
		DojangPush . enabled = true;
		DojangPush . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		Intro.ButtonSoundOn4 = true;
		Dojang . enabled = true;
		DojangPush . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds (2);
		DojangPush . enabled = false;
		yield return new WaitForSeconds (2);
		Application.CaptureScreenshot(destination);
		// Loads the file right after requesting the capture; nothing here waits for the capture to
		// finish.
		CaptureImg = AndroidCommons.File2Texture("/storage/emulated/0/DCIM/QuitSmokingLicence.jpg");
		yield return new WaitForSeconds (1);
		ExitBu . enabled = false;
		Intro.ButtonSoundOn = true;
		Save . enabled = true;
		Save . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		Save . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
		public virtual void  Save_Click ( iGUI.iGUIImage caller  ){
		Application.LoadLevel ("Setting");
	}
	/// <summary>
	/// Reopens the keyboard seeded with the current Names, which Update keeps copying back while it
	/// is active.
	/// </summary>
	public virtual void  NameModify_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn = true;
		keyboard = TouchScreenKeyboard.Open (Names, TouchScreenKeyboardType.Default);
	}
	public virtual IEnumerator  ExitBu_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn = true;
		ExitBu . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		ExitBu . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel ("Setting");
	}
	/// <summary>
	/// Opens the character picker and hides Exit; CHExit_Click or a successful CHSelect08_Click
	/// shows Exit again.
	/// </summary>
	public virtual void  PictureButton_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn = true;
		CHSelect . enabled = true;
		ExitBu . enabled = false;
	}
	/// <summary>
	/// CHSelect01 to CHSelect07 differ only in the texture put on TakePicture, each followed by the
	/// same 0.8 to 1.0 pop.
	/// </summary>
	public virtual IEnumerator  CHSelect01_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn3 = true;
		TakePicture . image = CHSelect01Img ;
		TakePicture . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		TakePicture . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
	public virtual IEnumerator  CHSelect02_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn3 = true;
		TakePicture . image = CHSelect02Img ;
		TakePicture . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		TakePicture . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
	public virtual IEnumerator  CHSelect03_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn3 = true;
		TakePicture . image = CHSelect03Img ;
		TakePicture . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		TakePicture . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
	public virtual IEnumerator  CHSelect04_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn3 = true;
		TakePicture . image = CHSelect04Img ;
		TakePicture . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		TakePicture . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
	public virtual IEnumerator  CHSelect05_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn3 = true;
		TakePicture . image = CHSelect05Img ;
		TakePicture . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		TakePicture . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
	public virtual IEnumerator  CHSelect06_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn3 = true;
		TakePicture . image = CHSelect06Img ;
		TakePicture . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		TakePicture . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
	public virtual IEnumerator  CHSelect07_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn3 = true;
		TakePicture . image = CHSelect07Img ;
		TakePicture . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		TakePicture . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
	}
	/// <summary>
	/// The camera is started only when the device is in LandscapeLeft; otherwise a warning sound
	/// plays and the rotate-phone guide is shown. The photo is not applied here; Update applies it
	/// once the "ResultOn" preference is set to 1.
	/// </summary>
	public virtual void  CHSelect08_Click ( iGUI.iGUIImage caller  ){
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
			Intro.ButtonSoundOn3 = true;
			PhoneGuide . enabled = false;
			Intro.ButtonSoundOn = true;
			OkBu . enabled = true;
			ExitBu . enabled = true;
			CHSelect . enabled = false;
			AndroidCommons.TakePicture("/Handler","TakePictureCallback");
		}
		else{
			Intro.ButtonSoundOn2 = true;
			PhoneGuide . enabled = true;
		}
	}
	/// <summary>
	/// Closes the picker without choosing anything and re-enables both OK and Exit.
	/// </summary>
	public virtual void  CHExit_Click ( iGUI.iGUIImage caller  ){
		CHSelect . enabled = false;
		ExitBu . enabled = true;
		OkBu . enabled = true;
	}
		/// <summary>
		/// Restores timeScale before its own waits, since they would never finish while time is
		/// frozen, then quits the application.
		/// </summary>
		public virtual IEnumerator  ReColButton_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn = true;
		Time.timeScale = 1;
		ReColButton . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		ReColButton . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.5f);
		Application.Quit ();
	}
	/// <summary>
	/// Also resumes time, then only hides the exit dialog so the screen stays usable.
	/// </summary>
	public virtual IEnumerator  ExitColButton_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn = true;
		Time.timeScale = 1;
		ExitColButton . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		ExitColButton . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.5f);
		ExitCollect . enabled = false;
	}

	public virtual void  Main (){
	}
}

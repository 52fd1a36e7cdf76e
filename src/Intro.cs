using UnityEngine;
using System.Collections;

/// <summary>
/// Stays through every screen. Loads the settings that the screens read from PlayerPrefs, each under
/// its field's name, and plays the click sound that a screen asks for with a ButtonSoundOn flag.
/// </summary>
public class Intro : MonoBehaviour {
	[System.NonSerialized]public static bool LanguageKor ;
	[System.NonSerialized]public static int SmokeStopStart ;
	[System.NonSerialized]public static int Start_year ;
	[System.NonSerialized]public static int Start_mon ;
	[System.NonSerialized]public static int Start_day ;
	[System.NonSerialized]public static int LicenceOn ;
	[System.NonSerialized]public static bool ButtonSoundOn ;
	[System.NonSerialized]public static bool ButtonSoundOn2 ;
	[System.NonSerialized]public static bool ButtonSoundOn3 ;
	[System.NonSerialized]public static bool ButtonSoundOn4 ;
	public AudioClip ButtonSound ;
	public AudioClip ButtonSound2 ;
	public AudioClip ButtonSound3 ;
	public AudioClip ButtonSound4 ;
	private AudioSource Sound ;

	public virtual void Awake () {
		DontDestroyOnLoad (gameObject);
		Sound = gameObject.AddComponent<AudioSource> ();
		LanguageKor = PlayerPrefs.GetInt ("LanguageKor") == 1;
		SmokeStopStart = PlayerPrefs.GetInt ("SmokeStopStart");
		Start_year = PlayerPrefs.GetInt ("Start_year");
		Start_mon = PlayerPrefs.GetInt ("Start_mon");
		Start_day = PlayerPrefs.GetInt ("Start_day");
		LicenceOn = PlayerPrefs.GetInt ("LicenceOn");
	}
	public virtual void Update () {
		ButtonSoundOn = Play (ButtonSoundOn, ButtonSound);
		ButtonSoundOn2 = Play (ButtonSoundOn2, ButtonSound2);
		ButtonSoundOn3 = Play (ButtonSoundOn3, ButtonSound3);
		ButtonSoundOn4 = Play (ButtonSoundOn4, ButtonSound4);
	}
	/// <summary>
	/// Plays the clip once where its flag is raised; the flag is always lowered.
	/// </summary>
	private bool Play (bool on, AudioClip clip) {
		if (on)
			Sound . PlayOneShot (clip);
		return false;
	}
}

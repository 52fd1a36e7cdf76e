/*
 * Shows the licence prompt: after a three-second delay the localized speech bubble pops in, and a
 * second later OK and Exit appear. OK loads the Licence scene and Exit loads Setting, each after a
 * short press animation.
 */
using UnityEngine;
using System.Collections;
using CodX.Android;

public class iGUICode_LicenceSC : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so getInstance returns null until this component has awoken.
	/// </summary>
	[System.NonSerialized]private static iGUICode_LicenceSC instance;
	[HideInInspector]public iGUI.iGUIImage Talk ;
	[HideInInspector]public iGUI.iGUIImage OkButton ;
	[HideInInspector]public iGUI.iGUIImage ExitButton ;
	[HideInInspector]public iGUI.iGUIRoot root1 ;
	public Texture2D TalkImgKor ;
	public Texture2D TalkImgEng ;
	public Texture2D OkButtonImgKor ;
	public Texture2D OkButtonImgEng ;
	public Texture2D ExitButtonImgKor ;
	public Texture2D ExitButtonImgEng ;

	public virtual void Awake () {instance = this;}
	public static iGUICode_LicenceSC getInstance (){return instance;}
	public virtual IEnumerator Start () {
		
		if (Intro.LanguageKor) {
			Talk . image = TalkImgKor ;
			OkButton . image = OkButtonImgKor ;
			ExitButton . image = ExitButtonImgKor ;
		}
		else {
			Talk . image = TalkImgEng ;
			OkButton . image = OkButtonImgEng ;
			ExitButton . image = ExitButtonImgEng ;
		}
		// Buttons stay hidden until the bubble has appeared, so neither scene change can be
		// triggered during the opening delay.
		OkButton . enabled = false;
		ExitButton . enabled = false;
		Talk . enabled = false;
		yield return new WaitForSeconds (3);
		Talk . enabled = true;
		Intro.ButtonSoundOn = true;
		Talk . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		Talk . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(1);		
		OkButton . enabled = true;
		ExitButton . enabled = true;
	}

	/// <summary>
	/// The 0.5-second wait lets the press animation and sound finish before the scene is replaced.
	/// </summary>
	public virtual IEnumerator  OkButton_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn = true;
		OkButton . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		OkButton . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel ("Licence");
	}
	public virtual IEnumerator  ExitButton_Click ( iGUI.iGUIImage caller  ){
		Intro.ButtonSoundOn = true;
		ExitButton . scaleTo (new Vector2 (0.8f, 0.8f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		ExitButton . scaleTo (new Vector2 (1f, 1f), 0, 0.1f, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel ("Setting");
	}

	public virtual void  Main (){
	}
}

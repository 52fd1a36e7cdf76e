using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the root object "Handler". The camera plug-in sends the photo's path here; it is left in
/// PlayerPrefs with the ResultOn flag, which iGUICode_Licence.Update picks up.
/// </summary>
public class Handler : MonoBehaviour {
	public virtual void TakePictureCallback ( string path ){
		PlayerPrefs.SetString ("Result",path);
		PlayerPrefs.SetInt ("ResultOn",1);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Game screen of the larger game; only the day count that the zombies read is here.
/// </summary>
public class iGUICode_Game : MonoBehaviour {
	[System.NonSerialized]public static int TargetBarDay ;
}

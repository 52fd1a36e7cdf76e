// Stand-in for the CodX.Android camera plug-in: no camera, the phone's storage is a folder here
// (see Phone in UnityEngine.cs).
using UnityEngine;

namespace CodX.Android {
	public static class AndroidCommons {
		public static void Init () {}

		public static Texture2D File2Texture (string path) {
			return File.Exists (Phone.Local (path)) ? new Texture2D { name = path } : null;
		}

		// Takes a blank placeholder photo and sends its path to methodName of the object objectName.
		public static void TakePicture (string objectName, string methodName) {
			var path = "/storage/emulated/0/DCIM/Camera/IMG_" + DateTime.Now.ToString ("yyyyMMdd_HHmmssfff") + ".jpg";
			Phone.Write (path);
			GameObject.Find (objectName).SendMessage (methodName, path);
		}
	}
}

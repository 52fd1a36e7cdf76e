// Stand-in for the iGUI interface kit: elements that keep their state and draw nothing (no tween is
// rebuilt), and Bind, the scene's part of loading a screen's code-behind.
using UnityEngine;

namespace iGUI {
	public class iGUIElement {
		public string name;
		public bool enabled = true;
		public Texture2D image;
		public GUIContent label = new ();
		public Vector2 scale = new (1, 1);
		// The container the scene puts the element in; the element is shown only while it is.
		public iGUIContainer container;
		public void scaleTo (Vector2 scale, float delay, float time, iTweeniGUI.EaseType easeType) { this.scale = scale; }
	}

	public class iGUIContainer : iGUIElement {}
	public class iGUIImage : iGUIElement {}
	public class iGUILabel : iGUIElement {}

	public class iGUIRoot : iGUIElement {
		// Gives each iGUI field an element named after it, and each Texture2D or Texture2D[] field
		// blank textures named after it (four frames for an array).
		public static void Bind (object screen) {
			foreach (var field in screen.GetType ().GetFields ()) {
				if (typeof (iGUIElement).IsAssignableFrom (field.FieldType)) {
					var element = (iGUIElement) Activator.CreateInstance (field.FieldType);
					element.name = field.Name;
					field.SetValue (screen, element);
				}
				else if (field.FieldType == typeof (Texture2D))
					field.SetValue (screen, new Texture2D { name = field.Name });
				else if (field.FieldType == typeof (Texture2D[]))
					field.SetValue (screen, Enumerable.Range (0, 4).Select (i => new Texture2D { name = field.Name + i }).ToArray ());
			}
		}
	}
}

public class iTweeniGUI {
	public enum EaseType { linear }
}

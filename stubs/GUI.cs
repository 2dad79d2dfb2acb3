// Stand-in for the Unity 4 engine's immediate-mode GUI (GUI, GUISkin, GUIStyle). Not the engine: a
// plain replacement that records what each OnGUI draws, in screen points, and lets one press hit a
// button, for the host to print and drive.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in customStyles)
				if (s.name == styleName)
					return s;
			Debug.Log("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return null;
		}
	}

	public static class GUI
	{
		/// <summary>What one GUI call drew: "button", "label" or "texture".</summary>
		internal class Drawn
		{
			public string kind, style, text;
			public Rect rect;
			public float alpha;
		}
		internal static readonly List<Drawn> drawn = new List<Drawn>();
		internal static bool pressed;
		internal static Vector3 pressPoint;

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		static Rect Record(string kind, Rect r, string text, GUIStyle style)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height, 0));
			Rect screen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			drawn.Add(new Drawn { kind = kind, style = style == null ? null : style.name, text = text, rect = screen, alpha = color.a });
			return screen;
		}

		/// <summary>True for the first button of the frame whose rect holds the press.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (!Record("button", position, text, style).Contains(pressPoint) || !pressed)
				return false;
			pressed = false;
			return true;
		}
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, image == null ? null : image.name, null); }
	}
}

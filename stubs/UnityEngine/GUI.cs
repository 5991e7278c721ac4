// Stand-in for the Unity engine, which is not here: the immediate-mode GUI. It draws nothing: it
// keeps the texts drawn in the frame, and answers buttons from the frame's click.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine {
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter }

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public TextAnchor alignment;

		public GUIStyle () {
		}

		public GUIStyle (GUIStyle other) {
			normal.background = other.normal.background;
			hover.background = other.hover.background;
			active.background = other.active.background;
			font = other.font;
			alignment = other.alignment;
		}
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
	}

	public class GUIContent {
		public static readonly GUIContent none = new GUIContent();
		public string text = "";
	}

	public static class GUI {
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static Color color;
		/// <summary>
		/// The texts drawn in this frame, without their rich-text tags.
		/// </summary>
		internal static List<string> texts = new List<string>();
		/// <summary>
		/// This frame's click in screen pixels from the top left, until a button uses it.
		/// </summary>
		internal static Vector2? click;

		public static void Label (Rect position, string text) {
			Draw(text);
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			Draw(text);
		}

		public static void Box (Rect position, string text) {
			Draw(text);
		}

		public static void Box (Rect position, GUIContent content) {
			Draw(content.text);
		}

		public static void DrawTexture (Rect position, Texture image) {
		}

		/// <summary>
		/// True when the click, taken back through the matrix, falls inside position; the click is
		/// then used up.
		/// </summary>
		public static bool Button (Rect position, string text) {
			Draw(text);
			if (click == null)
				return false;
			Quaternion back = new Quaternion(-matrix.rotation.x, -matrix.rotation.y, -matrix.rotation.z, matrix.rotation.w);
			Vector3 point = back * (new Vector3(click.Value.x, click.Value.y, 0) - matrix.translation);
			if (!position.Contains(new Vector2(point.x / matrix.scale.x, point.y / matrix.scale.y)))
				return false;
			click = null;
			return true;
		}

		/// <summary>
		/// A text drawn with GUI.color's alpha at 0 is not seen, so it is not kept.
		/// </summary>
		static void Draw (string text) {
			if (color.a > 0 && text != "")
				texts.Add(Regex.Replace(text, "<[^>]*>", "").Replace("\n", " "));
		}
	}
}

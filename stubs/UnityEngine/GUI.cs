// Stand-in for Unity's immediate-mode GUI. Each OnGUI pass records what it draws (kind, text, screen
// rectangle) in GUI.drawn. A left click released over a Button, a SelectionGrid cell or a TextField
// goes to the first one drawn there, as IMGUI does; a clicked TextField takes the typed text.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TextAnchor { UpperLeft, UpperCenter }

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	// Text is measured as if each character were 8 pixels wide and each line 16 high.
	public class GUIStyle {
		public bool wordWrap;
		public TextAnchor alignment;

		public Vector2 CalcSize(GUIContent content) {
			string[] lines = content.text.Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			return new Vector2(longest * 8, lines.Length * 16);
		}

		public float CalcHeight(GUIContent content, float width) {
			int lines = 0;
			foreach (string line in content.text.Split('\n'))
				lines += Math.Max(1, (int)Math.Ceiling(line.Length * 8 / width));
			return lines * 16;
		}
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle(), textArea = new GUIStyle();
	}

	public sealed class GUILayoutOption {
	}

	public struct GUIItem {
		public string kind, text;
		public Rect rect;
		public bool enabled, selected;
	}

	public static class GUI {
		public static readonly List<GUIItem> drawn = new List<GUIItem>();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool enabled = true;
		static readonly GUISkin builtinSkin = new GUISkin { name = "builtin" };
		static GUISkin currentSkin;
		static Vector2 offset;
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static bool clicked;
		static Vector2 clickPoint;
		static MonoBehaviour owner;
		static int fieldCount;
		static (MonoBehaviour, int) focused;

		public static GUISkin skin {
			get { return currentSkin ?? builtinSkin; }
			set { currentSkin = value; }
		}

		internal static void BeginFrame() {
			drawn.Clear();
			clicked = Input.GetMouseButtonUp(0);
			clickPoint = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (clicked) focused = default((MonoBehaviour, int));
		}

		internal static void Begin(MonoBehaviour behaviour) {
			matrix = Matrix4x4.identity;
			currentSkin = null;
			enabled = true;
			offset = Vector2.zero;
			offsets.Clear();
			owner = behaviour;
			fieldCount = 0;
		}

		internal static void PushOffset(float x, float y) {
			offsets.Push(offset);
			offset = new Vector2(offset.x + x, offset.y + y);
		}

		internal static void PopOffset() {
			offset = offsets.Pop();
		}

		static Rect Record(string kind, string text, Rect r, bool selected) {
			Rect s = new Rect((r.x + offset.x) * matrix.scale.x + matrix.position.x, (r.y + offset.y) * matrix.scale.y + matrix.position.y, r.width * matrix.scale.x, r.height * matrix.scale.y);
			drawn.Add(new GUIItem { kind = kind, text = text, rect = s, enabled = enabled, selected = selected });
			return s;
		}

		static bool Hit(Rect screenRect) {
			if (!clicked || !enabled || !screenRect.Contains(clickPoint)) return false;
			clicked = false;
			return true;
		}

		public static void Box(Rect position, string text) {
			Record("Box", text, position, false);
		}

		public static void Box(Rect position, Texture image) {
			Record("Box", image == null ? string.Empty : image.name, position, false);
		}

		public static void Label(Rect position, string text) {
			Record("Label", text, position, false);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			// The style is ignored here and the label is recorded as a plain one, whereas Unity
			// draws the label with that style.
			Label(position, text);
		}

		public static bool Button(Rect position, string text) {
			return Hit(Record("Button", text, position, false));
		}

		/// <summary>
		/// This does nothing here, whereas Unity gives the next control that name for keyboard
		/// focus.
		/// </summary>
		public static void SetNextControlName(string name) {
		}

		public static string TextField(Rect position, string text) {
			(MonoBehaviour, int) field = (owner, fieldCount++);
			if (Hit(Record("TextField", text, position, false))) focused = field;
			if (!enabled || focused != field) return text;
			if (Input.GetKeyDown("backspace") && text.Length > 0) text = text.Substring(0, text.Length - 1);
			return text + Input.inputString;
		}

		// An empty cell (a flag, say) is listed by its skin's name.
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) {
			int rows = (texts.Length + xCount - 1) / xCount;
			float width = position.width / xCount, height = position.height / rows;
			int result = selected;
			for (int i = 0; i < texts.Length; i++) {
				Rect cell = new Rect(position.x + i % xCount * width, position.y + i / xCount * height, width, height);
				if (Hit(Record("SelectionGrid", texts[i] == string.Empty ? skin.name : texts[i], cell, i == selected))) result = i;
			}
			return result;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			Record("ScrollView", string.Empty, position, false);
			PushOffset(position.x - scrollPosition.x, position.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView() {
			PopOffset();
		}
	}

	// Layout is kept plain: what is drawn in an area fills the area.
	public static class GUILayout {
		static Rect area;

		public static void BeginArea(Rect screenRect) {
			area = screenRect;
			GUI.PushOffset(screenRect.x, screenRect.y);
		}

		public static void EndArea() {
			GUI.PopOffset();
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) {
			return scrollPosition;
		}

		public static void EndScrollView() {
		}

		public static void Label(string text, GUIStyle style) {
			GUI.Label(new Rect(0, 0, area.width, area.height), text);
		}

		public static GUILayoutOption Width(float width) {
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height) {
			return new GUILayoutOption();
		}
	}
}

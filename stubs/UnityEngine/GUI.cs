// A stand-in for the engine: the immediate-mode GUI. Each pass records what it draws; a click that
// the host queues by text or texture name makes the first control drawn with it answer.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object { public GUISkin(string name) { this.name = name; } }
	public class GUIStyleState { public Color textColor; }
	public enum FontStyle { Bold }
	public enum TextClipping { Overflow }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextClipping clipping;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public sealed class Control
		{
			public string kind, text;
			public Rect rect;
			public Color color;
			public override string ToString() => kind + " \"" + text + "\"" + (color == Color.white ? "" : " " + color);
		}

		public static GUISkin skin;
		public static Color color = Color.white;
		public static int depth;
		internal static List<Control> drawn = new List<Control>();
		internal static readonly Queue<string> clicks = new Queue<string>();
		internal static readonly Dictionary<int, float> slides = new Dictionary<int, float>();
		static string click;
		static int sliders;

		internal static void Begin()
		{
			drawn = new List<Control>();
			click = clicks.Count > 0 ? clicks.Dequeue() : null;
			sliders = 0;
		}

		internal static void End() => slides.Clear();

		static void Draw(string kind, string text, Rect rect) => drawn.Add(new Control { kind = kind, text = text, rect = rect, color = color });

		static bool Answers(string text)
		{
			if (click == null || text == null || text.Trim() != click) return false;
			click = null;
			return true;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Draw("window", text, clientRect);
			func(id);
			return clientRect;
		}

		public static bool Button(Rect position, string text) { Draw("button", text, position); return Answers(text); }
		public static bool Button(Rect position, Texture image) => Button(position, image?.name);
		public static void Label(Rect position, string text) => Draw("label", text, position);
		public static void Label(Rect position, Texture image) => Draw("image", image?.name, position);
		/// <summary>
		/// The style is ignored in this stub, unlike Unity, where it sets the label's font, size
		/// and colour.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
		public static void Box(Rect position, string text) => Draw("box", text, position);
		public static void DrawTexture(Rect position, Texture image) => Draw("image", image?.name, position);
		/// <summary>
		/// The given text always comes back unchanged in this stub, while Unity returns the text as
		/// the user has edited it.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) { Draw("field", text, position); return text; }

		public static bool Toggle(Rect position, bool value, string text)
		{
			Draw("toggle", text + (value ? " [x]" : " [ ]"), position);
			return Answers(text) ? !value : value;
		}

		// The host can set what the Nth slider of the next pass returns, counting from 1.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Draw("slider", value.ToString("0.##"), position);
			return slides.TryGetValue(++sliders, out float v) ? v : value;
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			Draw("grid", string.Join(" | ", texts) + " : " + (selected >= 0 && selected < texts.Length ? texts[selected] : ""), position);
			for (int i = 0; i < texts.Length; i++) if (Answers(texts[i])) return i;
			return selected;
		}
	}
}

// Stand-in for the Unity engine's immediate-mode GUI. Each pass records what is drawn; the
// interactive controls are numbered, and what the host sets for a number (a click, a pick, typed
// text, a slider value) is what that control returns in the next pass. Also GUIStyle, GUISkin,
// GUIContent and GUITexture.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine.Hosting
{
	/// <summary>One drawn element of a GUI pass; Id is its number when it takes input, else 0.</summary>
	public class GUIRecord
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public string Style;
		public int Id;
		public override string ToString()
		{
			string t = Text ?? "";
			return (Id > 0 ? "#" + Id + " " : "   ") + Kind + " " + Rect + (t != "" ? " \"" + t + "\"" : "") + (Style != null && Style != "" ? " <" + Style + ">" : "");
		}
	}
}

namespace UnityEngine
{
	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? ""; }
		public GUIContent(Texture image) { this.image = image; }
		public override string ToString() { return text != "" || image == null ? text : "[" + image.name + "]"; }
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		/// <summary>A style name, looked up in the current skin's custom styles.</summary>
		public static implicit operator GUIStyle(string name)
		{
			if (GUI.skin != null && GUI.skin.customStyles != null)
				foreach (GUIStyle s in GUI.skin.customStyles)
					if (s != null && s.name == name) return s;
			return new GUIStyle(name);
		}
		/// <summary>Size of one line in a fixed-width font of 8 by 20 pixels.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int w = 0;
			foreach (string line in content.text.Split('\n')) w = Math.Max(w, line.Length);
			return new Vector2(w * 8, 20 * content.text.Split('\n').Length);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static int depth;

		static List<GUIRecord> building = new List<GUIRecord>();
		static readonly Dictionary<int, object> pending = new Dictionary<int, object>();
		static Dictionary<int, object> current = new Dictionary<int, object>();
		static Vector2 offset;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static int nextId;

		/// <summary>What the last full pass drew.</summary>
		internal static List<GUIRecord> Record { get; private set; }

		/// <summary>Host side: the value control N returns in the next pass (true for a click, an
		/// index for a pick, a string for typed text, a float for a slider).</summary>
		internal static void Set(int id, object value) { pending[id] = value; }

		internal static void Reset() { Record = new List<GUIRecord>(); pending.Clear(); current.Clear(); skin = null; color = Color.white; }
		internal static void BeginPass()
		{
			building = new List<GUIRecord>();
			current = new Dictionary<int, object>(pending);
			pending.Clear();
			offset = Vector2.zero; groups.Clear(); nextId = 0; color = Color.white;
		}
		internal static void EndPass() { Record = building; }

		static object Add(string kind, Rect r, string text, GUIStyle style, bool interactive)
		{
			GUIRecord rec = new GUIRecord { Kind = kind, Rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height), Text = text, Style = style == null ? null : style.name };
			building.Add(rec);
			if (!interactive) return null;
			rec.Id = ++nextId;
			object v;
			return current.TryGetValue(rec.Id, out v) ? v : null;
		}
		static string Name(Texture t) { return t == null ? "" : "[" + t.name + "]"; }

		public static void Label(Rect r, string text) { Add("label", r, text, null, false); }
		public static void Label(Rect r, string text, GUIStyle style) { Add("label", r, text, style, false); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Add("label", r, Name(image), style, false); }
		public static void Box(Rect r, string text) { Add("box", r, text, null, false); }
		public static void DrawTexture(Rect r, Texture image) { Add("texture", r, Name(image), null, false); }

		public static bool Button(Rect r, string text) { return Button(r, new GUIContent(text), null); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, new GUIContent(text), style); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, new GUIContent(image), style); }
		public static bool Button(Rect r, GUIContent c, GUIStyle style) { return Add("button", r, c.ToString(), style, true) is bool; }

		public static bool Toggle(Rect r, bool value, string text)
		{
			return Add("toggle", r, (value ? "[x] " : "[ ] ") + text, null, true) is bool ? !value : value;
		}

		public static int Toolbar(Rect r, int selected, string[] texts) { return Pick("toolbar", r, selected, Contents(texts), null); }
		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) { return Pick("grid", r, selected, Contents(texts), null); }
		static GUIContent[] Contents(string[] texts) { return Array.ConvertAll(texts, t => new GUIContent(t)); }
		static int Pick(string kind, Rect r, int selected, GUIContent[] items, GUIStyle style)
		{
			string[] shown = new string[items.Length];
			for (int i = 0; i < items.Length; i++) shown[i] = (i == selected ? "*" : "") + i + ":" + items[i];
			object v = Add(kind, r, string.Join(" | ", shown), style, true);
			return v is int && (int)v >= 0 && (int)v < items.Length ? (int)v : selected;
		}

		public static string TextField(Rect r, string text, GUIStyle style) { return TextArea("textfield", r, text, -1, style); }
		public static string TextArea(Rect r, string text, int maxLength) { return TextArea("textarea", r, text, maxLength, null); }
		static string TextArea(string kind, Rect r, string text, int maxLength, GUIStyle style)
		{
			string v = Add(kind, r, text, style, true) as string;
			if (v == null) return text;
			return maxLength >= 0 && v.Length > maxLength ? v.Substring(0, maxLength) : v;
		}

		public static float HorizontalSlider(Rect r, float value, float left, float right)
		{
			object v = Add("slider", r, value.ToString("0.##") + " (" + left + ".." + right + ")", null, true);
			if (!(v is float)) return value;
			return Mathf.Clamp((float)v, Math.Min(left, right), Math.Max(left, right));
		}

		public delegate void WindowFunction(int id);
		public static Rect Window(int id, Rect r, WindowFunction func, string title)
		{
			Add("window", r, title, null, false);
			BeginGroup(r, "");
			try { func(id); }
			finally { EndGroup(); }
			return r;
		}
		public static void BeginGroup(Rect r, string text)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + r.x, offset.y + r.y);
		}
		public static void EndGroup() { if (groups.Count > 0) offset = groups.Pop(); }
	}

	public class GUIElement : Behaviour
	{
		/// <summary>Whether a screen point (origin bottom left) lies on this element, when it is
		/// shown.</summary>
		public virtual bool HitTest(Vector3 screenPosition) { return false; }
	}

	/// <summary>A flat image on the screen: its transform position in 0..1 of the screen plus its
	/// pixel inset.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && gameObject.activeInHierarchy && r.Contains(screenPosition);
		}
	}

	public class GUILayer : Behaviour { }
}

// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine namespace). Groups, areas and
// scroll views shift drawing and Event.current.mousePosition into their local coordinates. Nothing
// is rendered: the Repaint pass records each draw (kind, rect on screen, text or texture name, the
// style's name, GUI.color's tint when not white, alpha when below 1) in Host.Draws, which stands in
// for the renderer.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, KeyDown = 4, Repaint = 7, Used = 12,
		mouseDown = MouseDown, mouseUp = MouseUp
	}

	public sealed class Event
	{
		public static Event current;
		public EventType type;
		public int button;
		readonly Vector2 screenPosition;

		internal Event(EventType type, Vector2 screenPosition)
		{
			this.type = type;
			this.screenPosition = screenPosition;
		}

		/// <summary>The pointer in the coordinates of the innermost group, area or scroll view.</summary>
		public Vector2 mousePosition { get { return screenPosition - GUI.origin; } }

		public void Use() { type = EventType.Used; }
	}

	public class GUIStyle
	{
		public string name = "";
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		internal static Vector2 origin;
		static float rotation;
		static readonly Stack<Vector2> origins = new Stack<Vector2>();
		internal static Rect area;

		/// <summary>Each OnGUI call starts with a fresh GUI state, as in Unity.</summary>
		internal static void Begin(int guiDepth)
		{
			color = Color.white;
			depth = guiDepth;
			rotation = 0;
			origin = Vector2.zero;
			origins.Clear();
		}

		internal static void Push(Rect rect, Vector2 scroll)
		{
			origins.Push(origin);
			origin = origin + new Vector2(rect.x - scroll.x, rect.y - scroll.y);
		}

		internal static void Pop() { origin = origins.Count > 0 ? origins.Pop() : Vector2.zero; }

		internal static void Record(string kind, Rect rect, string content, GUIStyle style)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint) return;
			Rect onScreen = new Rect(rect.x + origin.x, rect.y + origin.y, rect.width, rect.height);
			float alpha = Mathf.Clamp(color.a, 0, 1);
			Host.Draws.Add(kind + " " + onScreen + (content == "" ? "" : " " + content)
				+ (style != null && style.name != "" ? " [" + style.name + "]" : "")
				+ (color.r < 1 || color.g < 1 || color.b < 1 ? " color=" + Mathf.Format(color.r) + "," + Mathf.Format(color.g) + "," + Mathf.Format(color.b) : "")
				+ (alpha < 1 ? " alpha=" + Mathf.Format(alpha) : "")
				+ (rotation % 360 != 0 ? " rotated=" + Mathf.Format(rotation % 360) : ""));
		}

		internal static string Quote(string text) { return "\"" + (text ?? "").Replace("\n", "\\n") + "\""; }

		internal static void Rotate(float angle) { rotation += angle; }

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null)
			{
				if (Event.current.type == EventType.Repaint) Host.LogError("null texture passed to GUI.DrawTexture");
				return;
			}
			Record("DrawTexture", position, image.name, null);
		}

		public static void Box(Rect position, string text) { Box(position, text, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, Quote(text), style); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, Quote(text), style); }

		/// <summary>True when a mouse button goes down inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, Quote(text), style);
			return Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition);
		}

		/// <summary>A mouse press inside moves the value to the pressed point.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Event e = Event.current;
			if (e.type == EventType.MouseDown && position.Contains(e.mousePosition))
			{
				value = leftValue + (rightValue - leftValue) * Mathf.Clamp((e.mousePosition.x - position.x) / position.width, 0, 1);
				e.Use();
			}
			Record("Slider", position, Mathf.Format(value), null);
			return value;
		}

		public static void BeginGroup(Rect position, GUIStyle style)
		{
			Record("Group", position, "", style);
			Push(position, Vector2.zero);
		}

		public static void EndGroup() { Pop(); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Push(position, scrollPosition);
			return scrollPosition;
		}

		public static void EndScrollView() { Pop(); }
	}

	public sealed class GUILayoutOption
	{
		internal readonly float width;
		internal GUILayoutOption(float width) { this.width = width; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }

		public static void BeginArea(Rect screenRect)
		{
			GUI.area = screenRect;
			GUI.Push(screenRect, Vector2.zero);
		}

		public static void EndArea() { GUI.Pop(); }

		/// <summary>Laid out at the top of the area, as wide as asked, down to the area's bottom.</summary>
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			float width = options.Length > 0 ? options[0].width : GUI.area.width;
			GUI.Record("TextArea", new Rect(0, 0, width, GUI.area.height), GUI.Quote(text), style);
			return text;
		}
	}

	public static class GUIUtility
	{
		/// <summary>Rotates what is drawn after it in this OnGUI call; the record notes the angle.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.Rotate(angle); }
	}
}

// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIUtility, GUIStyle, GUISkin): it draws
// nothing; GUILayout answers with the clicks and the text that the host gave it for this frame.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle box { get; } = new GUIStyle();
	}

	public sealed class GUILayoutOption { internal GUILayoutOption() { } }

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static GUISkin skin { get { return defaultSkin; } }
		public static void DrawTexture(Rect position, Texture image) { Host.guiDraws.Add(position); }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Does nothing in this stub; Unity's version scales GUI.matrix around the pivot, so the
		/// rectangles recorded by DrawTexture here stay unscaled.
		/// </summary>
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
	}

	public static class GUILayout
	{
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		/// <summary>
		/// Returns the position it was given; Unity's returns the position after the user has
		/// scrolled.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { Host.guiShown.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return Host.GuiPressed(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return Host.GuiPressed(text) ? !value : value; }
		public static string TextField(string text, params GUILayoutOption[] options) { return Host.GuiField(text); }
	}
}

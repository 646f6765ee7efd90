// Stand-in for the Unity engine: immediate-mode GUI (OnGUI). Nothing is drawn; each frame the loop
// calls OnGUI once and GUI records the buttons, labels (their text) and textures (their name, and
// the part of the texture drawn) in screen coordinates; a window's contents are placed inside it.
// A tap (the mouse button, or a first touch, going up) clicks the top button under it among those
// drawn the frame before: the lowest GUI.depth first, then the first drawn; GUI.Button returns true
// for that button in that frame's pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        struct Drawn
        {
            public Rect rect;
            public string label;
            public int depth;
            public MonoBehaviour owner;
            public int index;
        }

        static List<Drawn> current = new List<Drawn>(), last = new List<Drawn>();
        static List<(string, Rect, string)> currentOther = new List<(string, Rect, string)>(), lastOther = new List<(string, Rect, string)>();
        static Vector2 origin;
        static MonoBehaviour owner;
        static int ownerIndex;
        static Drawn? clicked;

        public static int depth { get; set; }

        public static Color color { get; set; } = Color.white;

        public static GUISkin skin { get; } = new GUISkin();

        /// <summary>The buttons drawn in the last frame, with their labels (the player lists them).</summary>
        public static IEnumerable<(Rect, string)> DrawnButtons
        {
            get { foreach (Drawn d in last) yield return (d.rect, d.label); }
        }

        /// <summary>The labels and textures drawn in the last frame, in drawing order: ("label", rect, text) or ("texture", rect, name).</summary>
        public static IEnumerable<(string, Rect, string)> DrawnLabelsAndTextures { get { return lastOther; } }

        internal static void Pass()
        {
            clicked = null;
            if (Input.GetMouseButtonUp(0))
            {
                Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                Drawn? best = null;
                foreach (Drawn d in last)
                    if (d.rect.Contains(p) && (best == null || d.depth < best.Value.depth)) best = d;
                clicked = best;
            }
            current = new List<Drawn>();
            currentOther = new List<(string, Rect, string)>();
            origin = Vector2.zero;
            Engine.CallOnGUI(mb =>
            {
                owner = mb;
                ownerIndex = 0;
                depth = 0;
            });
            owner = null;
            last = current;
            lastOther = currentOther;
        }

        static Rect Placed(Rect position) { return new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height); }

        static bool Record(Rect position, string label)
        {
            var d = new Drawn { rect = Placed(position), label = label, depth = depth, owner = owner, index = ownerIndex++ };
            current.Add(d);
            return clicked.HasValue && clicked.Value.owner == (object)owner && clicked.Value.index == d.index;
        }

        public static bool Button(Rect position, string text) { return Record(position, text); }

        public static void Label(Rect position, string text, GUIStyle style) { currentOther.Add(("label", Placed(position), text)); }

        public static void DrawTexture(Rect position, Texture image) { currentOther.Add(("texture", Placed(position), image ? image.name : "")); }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            currentOther.Add(("texture", Placed(position), (image ? image.name : "") + " [" + texCoords.x.ToString("0.###") + ", "
                + texCoords.y.ToString("0.###") + ", " + texCoords.width.ToString("0.###") + ", " + texCoords.height.ToString("0.###") + "]"));
        }

        public delegate void WindowFunction(int id);

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Vector2 outer = origin;
            origin = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
            func(id);
            origin = outer;
            return clientRect;
        }
    }

    public enum ScaleMode { StretchToFill = 0 }

    public enum TextAnchor { UpperLeft = 0 }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public TextAnchor alignment;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            alignment = other.alignment;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }
}

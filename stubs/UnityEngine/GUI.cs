// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle): nothing is drawn; every frame
// records what OnGUI drew, in order (labels, boxes, buttons with their text, enabled state and
// colour alpha, textures by name). That record is the screen. GUI.Button returns true when the
// player's pending click names it; a button with no text is named by the texture drawn at the same
// rectangle. A disabled button never clicks.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor = Color.black; }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle();
    }

    public class GUIEntry
    {
        public string kind, text, texture;
        public Rect rect;
        public bool enabled = true;
        public float alpha = 1f;
        /// <summary>What a click names: the text, or for a button without text its texture.</summary>
        public string Name => string.IsNullOrEmpty(text) ? texture ?? "" : text;
        public override string ToString() =>
            kind == "texture" ? "texture " + (texture ?? "(none)")
            : $"{kind} \"{Name.Replace("\n", "\\n")}\"" + (enabled ? "" : " (disabled)") + (alpha <= 0 ? " (invisible)" : "");
    }

    public static class GUI
    {
        static GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin = defaultSkin;
        static List<GUIEntry> frame = new List<GUIEntry>();
        static (Rect rect, string text)? pendingClick;

        public static GUISkin skin { get => currentSkin; set => currentSkin = value ?? defaultSkin; }
        public static Color color = Color.white;
        public static bool enabled = true;
        public static int depth;

        /// <summary>What OnGUI drew in the last whole frame.</summary>
        public static IReadOnlyList<GUIEntry> lastFrame { get; private set; } = new List<GUIEntry>();

        /// <summary>Aims the next frame's click at the first button of that name drawn last frame.</summary>
        public static bool Click(string name)
        {
            GUIEntry e = lastFrame.FirstOrDefault(x => x.kind == "button" && x.Name == name && x.enabled)
                         ?? lastFrame.FirstOrDefault(x => x.kind == "button" && x.Name == name);
            if (e == null) return false;
            pendingClick = (e.rect, e.text);
            return true;
        }

        internal static void BeginFrame() => frame = new List<GUIEntry>();
        internal static void ResetState() { currentSkin = defaultSkin; color = Color.white; enabled = true; depth = 0; }
        internal static void EndFrame()
        {
            foreach (GUIEntry b in frame.Where(x => x.kind == "button" && string.IsNullOrEmpty(x.text) && x.texture == null))
                b.texture = frame.FirstOrDefault(x => x.kind == "texture" && x.rect == b.rect && x.texture != null)?.texture;
            lastFrame = frame;
            pendingClick = null;
        }
        internal static void Clear() { lastFrame = frame = new List<GUIEntry>(); pendingClick = null; ResetState(); }

        static GUIEntry Add(string kind, Rect r, string text, Texture tex)
        {
            var e = new GUIEntry { kind = kind, rect = r, text = text, texture = tex?.name, enabled = enabled, alpha = color.a };
            frame.Add(e);
            return e;
        }

        public static void Label(Rect r, string text) => Add("label", r, text, null);
        public static void Label(Rect r, string text, GUIStyle style) => Add("label", r, text, null);
        public static void Box(Rect r, string text) => Add("box", r, text, null);
        public static void DrawTexture(Rect r, Texture tex) => Add("texture", r, null, tex);

        public static bool Button(Rect r, string text) => Press(Add("button", r, text ?? "", null));
        public static bool Button(Rect r, Texture tex) => Press(Add("button", r, "", tex));

        static bool Press(GUIEntry e)
        {
            if (!e.enabled || pendingClick == null || pendingClick.Value.rect != e.rect || pendingClick.Value.text != e.text) return false;
            pendingClick = null;
            return true;
        }
    }
}

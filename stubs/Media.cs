// Stand-in for the Unity engine, not Unity itself: input fed by the host's commands, the immediate
// GUI recorded as text, sprites and sounds that carry only a name, and the animator's flags.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static bool mouseDown;
        internal static float wheel;
        public static Vector3 mousePosition { get; internal set; }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            wheel = 0;
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = false;
        }

        public static bool anyKeyDown => down.Count > 0 || mouseDown;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        /// <summary>
        /// Only the Jump button is known here, as Space or W, and every other name gives false.
        /// Unity looks up any button defined in the project's input settings.
        /// </summary>
        public static bool GetButtonDown(string button) => button == "Jump" && (GetKeyDown(KeyCode.Space) || GetKeyDown(KeyCode.W));

        /// <summary>Horizontal: A -1, D +1. Mouse ScrollWheel: the wheel command's value.</summary>
        public static float GetAxis(string axis)
        {
            // Horizontal reads only A and D and jumps straight to -1, 0 or +1. Unity's default
            // axis also takes the arrow keys and eases toward these values over a few frames.
            if (axis == "Horizontal") return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
            return axis == "Mouse ScrollWheel" ? wheel : 0;
        }
    }

    public class GUISkin : Object
    {
    }

    /// <summary>
    /// OnGUI runs twice a frame: the event pass, where a pending click or slide is taken, and the
    /// repaint pass, which is recorded; a frame whose record differs from the last is printed.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;
        internal static string click;
        internal static float? slide;
        static bool repaint;
        static readonly List<string> texts = new List<string>(), buttons = new List<string>();
        static string last;

        internal static void Reset()
        {
            click = null;
            slide = null;
            last = "[gui]";
        }

        internal static void Frame()
        {
            repaint = false;
            Engine.Broadcast("OnGUI");
            if (click != null) Engine.Log("[gui] no button " + click);
            click = null;
            repaint = true;
            texts.Clear();
            buttons.Clear();
            Engine.Broadcast("OnGUI");
            string line = string.Join(" ", "[gui]", string.Join(" | ", texts), buttons.Count > 0 ? "[buttons] " + string.Join(" | ", buttons) : "").Replace("  ", " ").Trim();
            if (line != last) Engine.Log(last = line);
        }

        internal static void Text(string text)
        {
            string clean = string.Join(" ", text.Split(new[] { ' ', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            if (repaint && clean != "") texts.Add(clean);
        }

        internal static bool Button(string label)
        {
            if (repaint) buttons.Add(label);
            else if (label == click)
            {
                click = null;
                return true;
            }
            return false;
        }

        internal static float Slider(float value, float min, float max)
        {
            if (!repaint && slide.HasValue)
            {
                value = Math.Clamp(slide.Value, min, max);
                slide = null;
            }
            if (repaint) texts.Add($"slider {value:0.00}");
            return value;
        }

        public static void Box(Rect position, string text) => Text(text);
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Label(string text) => GUI.Text(text);
        public static bool Button(string text) => GUI.Button(text);
        public static float HorizontalSlider(float value, float leftValue, float rightValue) => GUI.Slider(value, leftValue, rightValue);
    }

    /// <summary>Screen text; its transform's x and y are the place on screen, 0 to 1.</summary>
    public class GUIText : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (Renderer)base.CopyFor(owner);
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Prints what it plays.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Engine.Log("[sound] " + clip?.name);
        public void Stop() => Engine.Log("[sound] stop");
        public void PlayOneShot(AudioClip clip) => Engine.Log("[sound] " + clip?.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        /// <summary>
        /// The flags are only stored and nothing plays, unlike Unity's Animator, which drives its
        /// state machine from them.
        /// </summary>
        public void SetBool(string name, bool value) => flags[name] = value;
    }
}

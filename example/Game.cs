/*
 * Start wipes the engine's shared state, fills the scene list and runs one frame so that the
 * queued load of index 0 happens at once. Main then passes standard input to Command until input
 * ends or a script quits. Command turns each verb into state on the stub Input and GUI classes and
 * then advances time through Engine.Run or Engine.Frame. Any result therefore appears only as
 * printed lines.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part. It registers the seven scenes in build order, starts at the
/// splash screen and runs the frames that the typed commands ask for, one command a line.
/// </summary>
public static class Game
{
    public static void Main()
    {
        Start(Console.Out);
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Command(line);
    }

    public static void Start(TextWriter output)
    {
        Engine.Reset(output);
        Engine.AddScene("SplashScreen", Scenes.SplashScreen);
        Engine.AddScene("MainMenu", Scenes.MainMenu);
        for (int n = 1; n <= 4; n++) Engine.AddScene("Stage " + n, Scenes.Stage(n));
        Engine.AddScene("FinalCredits", Scenes.FinalCredits);
        // LoadLevel only records the index as pending. The Frame call after it performs the load,
        // builds the splash scene and runs its scripts' Start.
        Application.LoadLevel(0);
        Engine.Frame();
    }

    public static bool Running => !Engine.quit;

    /// <summary>wait S, hold KEY S, press KEY, click LABEL, slide V, mouse X Y, shoot, wheel N S, show NAME.</summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // rest keeps everything after the verb, inner spaces included, so click and show can take
        // labels and names of several words.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                // Engine.Run rounds seconds times 60 to whole frames, so "wait 0.5" runs 30 frames
                // and "wait 0.001" runs none.
                case "wait": Engine.Run(Number(words[1])); break;
                case "hold": Hold(Key(words[1]), Number(words[2])); break;
                // 1/60 s times 60 rounds to exactly one frame, so a press is a hold that lasts a
                // single frame.
                case "press": Hold(Key(words[1]), 1 / 60f); break;
                case "click": GUI.click = rest; Engine.Frame(); break;
                case "slide": GUI.slide = Number(words[1]); Engine.Frame(); break;
                case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); break;
                // Input.EndFrame clears mouseDown at the end of this frame, so the shot is seen on
                // one frame only.
                case "shoot": Input.mouseDown = true; Engine.Frame(); break;
                case "wheel":
                    Input.wheel = Number(words[1]);
                    Engine.Run(Number(words[2]));
                    // Clearing the wheel here means only the frames run by this command see the
                    // scroll value.
                    Input.wheel = 0;
                    break;
                case "show": Show(rest); break;
                default: Engine.Log("[?] unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Engine.Log("[?] " + e.Message);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    static KeyCode Key(string word) => Enum.Parse<KeyCode>(word, true);

    static void Hold(KeyCode key, float seconds)
    {
        Input.held.Add(key);
        // The key goes into down just once; EndFrame empties down after the first frame, while
        // held keeps the key for every frame of the hold.
        Input.down.Add(key);
        Engine.Run(seconds);
        Input.held.Remove(key);
    }

    static void Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Engine.Log("[show] no " + name);
            return;
        }
        string line = $"[show] {name} {go.transform.position}";
        // Newlines in the text are replaced so that each show prints exactly one line.
        if (go.guiText != null) line += $" alpha {go.guiText.color.a:0.00} text \"{go.guiText.text.Replace("\n", " ")}\"";
        else if (go.renderer != null) line += $" alpha {go.renderer.material.color.a:0.00}";
        Engine.Log(line);
    }
}

/*
 * Runs the game headless from a script. Main reads standard input line by line and passes each
 * line to Step. Step parses keys, axes and the mouse position, holds them in Input for a number of
 * 1/30 s frames and calls Engine.Frame for each one. After every frame, Look compares the scene
 * with what it saw last time and prints only the changes: objects switched on or off, new label
 * text, swapped pictures, sounds just started and quitting. Look also acts out the intro
 * animation's hand-over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the room, plays it frame by frame from typed steps and prints what changes on screen.
public class Game
{
    /// <summary>
    /// Each simulated frame lasts 1/30 s, and Step turns a line's duration into a count of these
    /// frames.
    /// </summary>
    const float frame = 1 / 30f;
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Last seen activeSelf of every GameObject, so that Look prints only toggles.
    /// </summary>
    Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Last text of each label; a label with no entry counts as having had empty text.
    /// </summary>
    Dictionary<Text, string> texts = new Dictionary<Text, string>();
    /// <summary>
    /// Last texture of each RawImage; an image with no entry counts as having had null.
    /// </summary>
    Dictionary<RawImage, Texture> pictures = new Dictionary<RawImage, Texture>();

    public Game()
    {
        Engine.Reset(1);
        Room.Build();
        // A silent first look records every object's state and drains any sounds and SitUp
        // triggers raised while building. Texts and pictures are then forgotten, so the first step
        // reports every label that has text and every image that has a texture, while objects are
        // reported only once they toggle.
        Look(new List<string>());
        texts.Clear();
        pictures.Clear();
    }

    public static GameObject Named(string name)
    {
        // Inactive objects are searched too; the first object with exactly this name is returned,
        // or null if none has it.
        return UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    // One line: keys, buttons, `Axis=value` and `mouse=X Y`, separated by commas, then `; S` to last S seconds.
    public List<string> Step(string line)
    {
        List<string> output = new List<string>();
        string[] parts = line.Trim().Split(';');
        // Lines starting with # are comments, and once the game has quit every line gives empty
        // output.
        if (parts[0].StartsWith("#") || Application.hasQuit) { return output; }
        HashSet<KeyCode> keys = new HashSet<KeyCode>();
        Dictionary<string, float> axes = new Dictionary<string, float>();
        foreach (string entry in parts[0].Split(',').Select(e => e.Trim()).Where(e => e != ""))
        {
            string[] kv = entry.Split('=');
            // A bare entry must be a KeyCode member name; Enum.Parse throws on anything else.
            if (kv.Length == 1) { keys.Add(Enum.Parse<KeyCode>(entry)); }
            else if (kv[0] == "mouse")
            {
                // The mouse position is not cleared at the end of the step, so it carries into
                // later lines.
                float[] p = kv[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(f => float.Parse(f, inv)).ToArray();
                Input.mousePosition = new Vector3(p[0], p[1], 0);
            }
            else { axes[kv[0].Trim()] = float.Parse(kv[1], inv); }
        }
        // Worked example: `; 0.5` gives 0.5 / (1/30) = 15 frames, while `; 0.01` rounds to 0 and
        // is raised to 1. A line with no `;` runs a single frame.
        int frames = parts.Length > 1 ? Math.Max(1, (int)Math.Round(float.Parse(parts[1], inv) / frame)) : 1;
        for (int f = 0; f < frames && !Application.hasQuit; f++)
        {
            // Keys count as newly pressed only on the first frame but stay held for the whole
            // step; the loop also ends early if the game quits.
            Input.down = new HashSet<KeyCode>(f == 0 ? keys : new HashSet<KeyCode>());
            Input.held = keys;
            Input.axes = axes;
            Engine.Frame(frame);
            Look(output);
        }
        // Every key and axis is released so that the next line starts from no input.
        Input.down = new HashSet<KeyCode>();
        Input.held = new HashSet<KeyCode>();
        Input.axes = new Dictionary<string, float>();
        return output;
    }

    void Look(List<string> output)
    {
        foreach (Animator a in UnityEngine.Object.FindObjectsOfType<Animator>(true))
        {
            // The intro animation: sitting up hands over from the intro camera to the player.
            if (a.triggers.Remove("SitUp"))
            {
                Named("Intro Camera").SetActive(false);
                Named("Wake Up").SetActive(true);
            }
        }
        // Each report starts with the game time to two decimals, for example "1.50 on Wake Up".
        string at = Time.time.ToString("F2", inv) + " ";
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject))
        {
            // An object seen for the first time is only recorded, never reported.
            if (shown.TryGetValue(go, out bool was) && was != go.activeSelf) { output.Add(at + (go.activeSelf ? "on " : "off ") + go.name); }
            shown[go] = go.activeSelf;
        }
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>(true))
        {
            if ((texts.TryGetValue(t, out string s) ? s : "") != t.text) { output.Add(at + "text " + t.name + ": " + t.text); }
            texts[t] = t.text;
        }
        foreach (RawImage r in UnityEngine.Object.FindObjectsOfType<RawImage>(true))
        {
            if ((pictures.TryGetValue(r, out Texture tex) ? tex : null) != r.texture) { output.Add(at + "picture " + r.name + ": " + r.texture?.name); }
            pictures[r] = r.texture;
        }
        foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>(true))
        {
            // Each clip started since the last look is printed once and then forgotten.
            output.AddRange(a.started.Select(c => at + "sound " + a.name + ": " + c.name));
            a.started.Clear();
        }
        // Step and Main stop once hasQuit is set, so this line follows the frame that quit.
        if (Application.hasQuit) { output.Add(at + "quit"); }
    }

    static void Main()
    {
        Game game = new Game();
        string line;
        // Runs until input ends or the game quits.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            game.Step(line).ForEach(Console.WriteLine);
        }
    }
}

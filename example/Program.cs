// The start: plays Unity's part for the game's scripts. It builds the scenes, runs frames and takes commands,
// one a line, from the file given or typed at the terminal.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Scenes.Register must come first, since LoadScene rejects a name with no builder; the menu is
    /// loaded and one frame run before the first command is read.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Register();
        Run("scene MainMenu");
        var input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        for (var line = input.ReadLine(); line != null; line = input.ReadLine()) Run(line);
    }

    public static void Run(string line)
    {
        // Text after # is dropped and empty words are removed, so "move Car 1 0 2  # go" gives
        // five words; extra words are ignored and a missing one throws IndexOutOfRangeException.
        var w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "scene":
                    SceneManager.LoadScene(w[1]);
                    Engine.Frame();
                    break;
                case "wait":
                    // Seconds become a rounded frame count: wait 0.5 gives 0.5 / (1/60) = 30
                    // frames, and zero or less runs none.
                    for (var i = Math.Round(Number(w[1]) / Engine.FrameTime); i > 0; i--) Engine.Frame();
                    break;
                case "key":
                    // Input set here lasts one frame, since Frame clears it at its end.
                    Input.keyDown = Enum.Parse<KeyCode>(w[1]);
                    Engine.Frame();
                    break;
                case "mouse":
                    Input.mouseHeld = true;
                    Input.mouseX = Number(w[1]);
                    Input.mouseY = Number(w[2]);
                    Engine.Frame();
                    break;
                case "click":
                    // click and the commands below it run no frame, so changes made in Update show
                    // only after the next frame-running command.
                    Find(w[1]).SendMessage(w[2]);
                    break;
                case "collide":
                    Find(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Find(w[2]) });
                    break;
                case "enter":
                    // OnTriggerEnter receives the second object's Collider: enter Target0 Car
                    // hands the car's collider to the target's scripts.
                    var collider = Find(w[2]).GetComponent<Collider>() ?? throw new ArgumentException(w[2] + " has no collider");
                    Find(w[1]).SendMessage("OnTriggerEnter", collider);
                    break;
                case "move":
                    Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                    break;
                case "show":
                    Show(Find(w[1]));
                    break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.values) Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                default:
                    throw new ArgumentException("unknown command " + w[0]);
            }
        }
        catch (Exception e)
        {
            // Script exceptions thrown during a frame land here too, since scripts are invoked
            // without wrapping, and the rest of that frame is not run.
            Console.WriteLine("error: " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
        }
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private static GameObject Find(string name) => Engine.Find(name) ?? throw new ArgumentException("no object " + name);

    // The object and each component's state: its public numbers, flags and texts.
    private static void Show(GameObject shown)
    {
        var t = shown.transform;
        Console.WriteLine($"{shown.name}: {(shown.activeInHierarchy ? "active" : "inactive")}, at {t.position}, turned {t.rotation}");
        // The Transform is skipped because the line above already shows it.
        foreach (var c in shown.GetComponents<Component>().Where(c => c != t))
        {
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => (f.Name, f.FieldType, v: f.GetValue(c)));
            // DeclaredOnly keeps the component's own properties and leaves out the inherited
            // gameObject and transform.
            var properties = c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Select(p => (p.Name, p.PropertyType, v: p.GetValue(c)));
            // Only primitive and string members print, with strings quoted, so an AudioSource
            // prints "AudioSource enabled=True isPlaying=False".
            var state = fields.Concat(properties).Where(m => m.Item2.IsPrimitive || m.Item2 == typeof(string))
                .Select(m => m.Name + "=" + (m.v is string s ? "\"" + s + "\"" : m.v));
            Console.WriteLine("  " + c.GetType().Name + " " + string.Join(" ", state));
        }
    }
}

// The example's start, playing Unity's part: it loads the scenes that Scenes.cs builds, starts in
// MainMenu, reads commands from standard input, one a line, and prints what they show: the scene,
// the panels that open or close and the labels whose text changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Last state printed for each object that has a label or a panel, so Report prints only
    /// changes; it is emptied when the scene changes because the new scene's objects are new keys.
    /// </summary>
    static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
    static string scene;

    public static void Main()
    {
        Start("MainMenu");
        for (string line; (line = Console.ReadLine()) != null;)
            Do(line);
    }

    /// <summary>
    /// Registers the scenes again and clears scene so Report always prints a "scene" line, even
    /// when the same scene is started twice in a row; the one Frame runs Awake and Start before the
    /// first report.
    /// </summary>
    public static void Start(string sceneName)
    {
        Scenes.Register();
        scene = null;
        Engine.Load(sceneName);
        Engine.Frame();
        Report();
    }

    public static void Do(string line)
    {
        // Splits into at most two parts, the command word and the rest; for example "pref Mission
        // 2" gives "pref" and "Mission 2", and an empty line gives one empty word.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : null;
        try
        {
            switch (words[0])
            {
                case "": return;
                case "wait": Engine.Run(Number(arg)); break;
                // A name not in Engine.Scenes is reported here, so Engine.Load is never handed a
                // scene it cannot build.
                case "load" when !Engine.Scenes.Exists(s => s.Name == arg): Console.WriteLine("unknown scene: " + arg); break;
                case "load": Engine.Load(arg); Engine.Frame(); break;
                // The key is the first word of the argument and the value is everything after it,
                // stored as text; with no value the index fails and the catch below prints it.
                case "pref": PlayerPrefs.SetString(arg.Split(' ')[0], arg.Split(' ', 2)[1]); break;
                case "move":
                    var v = arg.Split(' ').Select(Number).ToArray();
                    Car().transform.position = new Vector3(v[0], v[1], v[2]);
                    break;
                case "speed": Car().GetComponent<RCC_CarControllerV3>().speed = Number(arg); break;
                case "show": Show(arg); break;
                default: Click(words[0], arg); break;
            }
        }
        catch (Exception e)
        {
            // Script methods reached by reflection throw TargetInvocationException, so the inner
            // exception carries the script's own message.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
        // Runs after errors too, so any change made before the failure is still printed.
        Report();
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// The first component whose type name matches, searching objects in creation order.
    /// </summary>
    static Component Script(string type) => Engine.Objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == type);
    static GameObject Car() => ((GameManager)Script("GameManager")).GetActiveCar();

    // Calls a public method of a script, as a button click does.
    static void Click(string command, string arg)
    {
        var parts = command.Split('.');
        var script = parts.Length == 2 ? Script(parts[0]) : null;
        var method = script?.GetType().GetMethod(parts[1]);
        if (method == null)
        {
            Console.WriteLine("unknown command: " + command);
            return;
        }
        var type = method.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
        // Only the first parameter's type is used. A GameObject[] parameter takes comma-separated
        // object names, each resolved by Engine.Find, as in "EnemyCarsToDisplay
        // 0,EnemyCarsToDisplay 1". Other types are converted with the invariant culture. A method
        // with no parameters gets null.
        object[] args = type == null ? null : new[] { type == typeof(GameObject[]) ? arg.Split(',').Select(Engine.Find).ToArray() : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
        method.Invoke(script, args);
    }

    static void Show(string name)
    {
        var g = Engine.Find(name ?? "");
        if (g == null)
        {
            Console.WriteLine("unknown object: " + name);
            return;
        }
        var label = g.GetComponent<UILabel>();
        Console.WriteLine($"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")} position {g.transform.position} angles {g.transform.localEulerAngles}"
            + (label == null ? "" : $" text \"{label.text}\""));
    }

    static void Report()
    {
        if (scene != Engine.Scene)
        {
            scene = Engine.Scene;
            shown.Clear();
            Console.WriteLine("scene " + scene);
        }
        foreach (var o in Engine.Objects)
        {
            var label = o.GetComponent<UILabel>();
            // A label's state is its quoted text, and a panel's state is shown or hidden; objects
            // with neither give null and are skipped.
            var state = label != null ? $"\"{label.text}\"" : o.GetComponent<UIPanel>() != null ? (o.activeInHierarchy ? "shown" : "hidden") : null;
            if (state == null)
                continue;
            // An object seen for the first time is compared with an empty label or a hidden panel.
            // So at load an active MainPanel prints "shown", while panels that start hidden print
            // nothing.
            if (state != (shown.TryGetValue(o, out var before) ? before : label != null ? "\"\"" : "hidden"))
                Console.WriteLine($"  {o.name}: {state}");
            shown[o] = state;
        }
    }
}

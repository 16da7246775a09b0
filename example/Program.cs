/*
 * Runs the game without a screen, driven by one command per input line. Main builds a Host on the
 * data folder and passes each line to Do until input ends, a line reads quit, or a script asks the
 * application to quit. Do acts as a player would: a click calls a named public method by
 * reflection, and it can type into a field, set a slider, hold keys or hover. Then it always
 * advances one frame. Objects are named by slash paths that Find resolves and PathOf prints, with
 * copied objects named by child index. Show and Inspect print the live scene as text.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: does the engine's part for the game. It builds the scene on the data folder, runs a frame after
/// each command it reads and prints the screen on `show`.
/// </summary>
public class Host
{
    public readonly Scene scene;

    public Host(string dataFolder)
    {
        // Set before anything is parsed or printed, so slide reads "0.5" and Show prints 0.5 with
        // a point whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Must come before the Scene is built: every new GameObject registers in the engine's
        // static list, and Reset empties that list.
        Engine.Reset();
        // Set before the first frame, so every script that runs in that frame already sees the
        // data folder.
        Application.dataPath = dataFolder;
        scene = new Scene();
        // This first frame sends Awake, OnEnable and Start to every active script, so the first
        // command meets a started scene; inactive panels wait until switched on.
        Engine.RunFrame();
    }

    public static int Main(string[] args)
    {
        if (args.Length != 1 || !Directory.Exists(args[0]))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- DATAFOLDER");
            return 2;
        }
        var host = new Host(args[0]);
        string line;
        // The quit flag is tested first, so no further line is read after a frame in which a
        // script called Application.Quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(host.Do(line));
        }
        return 0;
    }

    /// <summary>Finds an object by path: names joined by "/", where a number picks a child by its index.</summary>
    public static GameObject Find(string path)
    {
        // The first part must name a root, prefabs excluded. A later part that parses as an
        // integer is a child index, so "DataBase/Content/2" is Content's third child, and an index
        // past the end gives null. Any other part picks the first child with that name. A missing
        // step ends the walk and the method throws, so callers never get null.
        var names = path.Split('/');
        var t = Engine.Roots.FirstOrDefault(g => g.name == names[0])?.transform;
        foreach (var name in names.Skip(1))
        {
            if (t == null) break;
            t = int.TryParse(name, out int i) ? (i < t.childCount ? t.GetChild(i) : null)
                : Enumerable.Range(0, t.childCount).Select(t.GetChild).FirstOrDefault(c => c.gameObject.name == name);
        }
        return t?.gameObject ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>Runs one command line and the frames after it; returns what it prints.</summary>
    public string Do(string line)
    {
        // At most three words, and the third keeps its spaces: "type X hello world" types "hello
        // world", and click splits the third word again into a method and an argument.
        var words = line.Trim().Split(' ', 3);
        // Gives "" where the line is shorter, so a bare "type X" clears the field instead of
        // failing.
        string Rest(int i) => words.Length > i ? words[i] : "";
        string output = "";
        try
        {
            switch (words[0])
            {
                // A click without a method name fails on words[2], and the catch below turns that
                // into an error line.
                case "click": Click(Find(words[1]), words[2].Split(' ', 2)); break;
                case "type":
                    var field = Find(words[1]).GetComponent<InputField>();
                    if (!field.gameObject.activeInHierarchy) throw new ArgumentException(words[1] + " is not on the screen");
                    // A read-only field keeps its text, yet its change action still fires.
                    if (!field.readOnly) field.text = Rest(2);
                    Fire(scene.changed, field);
                    break;
                case "enter": Fire(scene.entered, Find(words[1]).GetComponent<InputField>()); break;
                case "slide":
                    var slider = Find(words[1]).GetComponent<Slider>();
                    slider.value = float.Parse(words[2]);
                    Fire(scene.changed, slider);
                    break;
                // Every word after key is a KeyCode name, e.g. "key LeftControl S". Hold keeps
                // them for the next frame, the one Do runs at its end, so GetKeyDown is true there
                // and false in the frame after.
                case "key": Engine.Hold(line.Trim().Split(' ').Skip(1).Select(Enum.Parse<KeyCode>).ToArray()); break;
                case "hover": Find(words[1]).SendMessage("OnMouseEnter"); break;
                case "leave": Find(words[1]).SendMessage("OnMouseExit"); break;
                case "frames":
                    // Starts at 1 because Do always runs one more frame at its end: "frames 5"
                    // runs 4 here plus that one, and 0 or 1 runs only the final frame.
                    for (int i = 1; i < int.Parse(words[1]); i++) Engine.RunFrame();
                    break;
                case "show": output = Show(); break;
                case "inspect": output = Inspect(Find(words[1])); break;
                case "": break;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e)
        {
            // Click calls methods by reflection, which wraps their exceptions, so the inner
            // message is shown.
            output += "error: " + (e is TargetInvocationException ? e.InnerException : e).Message + "\n";
        }
        // Every command, even an empty or failed one, advances the game by exactly one frame.
        Engine.RunFrame();
        return output;
    }

    /// <summary>
    /// A component with no wired action is skipped, so typing into an unwired field only sets its
    /// text.
    /// </summary>
    static void Fire(System.Collections.Generic.Dictionary<Component, Action> actions, Component c)
    {
        if (actions.TryGetValue(c, out var action)) action();
    }

    /// <summary>A button's On Click: the public method on the component that has it, with an optional argument.</summary>
    static void Click(GameObject go, string[] call)
    {
        // Components are tried in the order they were added, and only the first with a public
        // instance method of that name is called. A method with no parameters gets no argument. A
        // Component parameter gets the first fitting component on the object at path call[1]. Any
        // other type is converted from the text, so "click X M 3" passes 3 to an int parameter,
        // and a missing argument becomes "".
        foreach (var c in go.GetComponents<Component>())
        {
            var method = c.GetType().GetMethod(call[0], BindingFlags.Instance | BindingFlags.Public);
            if (method == null) continue;
            var p = method.GetParameters();
            object[] args = p.Length == 0 ? null
                : new[] { typeof(Component).IsAssignableFrom(p[0].ParameterType)
                    ? Find(call[1]).GetComponents<Component>().First(p[0].ParameterType.IsInstanceOfType)
                    : Convert.ChangeType(call.Length > 1 ? call[1] : "", p[0].ParameterType) };
            method.Invoke(c, args);
            return;
        }
        throw new ArgumentException("no method " + call[0] + " on " + go.name);
    }

    static string PathOf(GameObject go)
    {
        var t = go.transform;
        // Instantiate names copies with "(Clone)", and copies can share a name, so under a parent
        // they are named by index instead, giving a path Find resolves: a copy at index 2 under
        // Content prints as DataBase/Content/2.
        string name = t.parent != null && go.name.EndsWith("(Clone)") ? IndexOf(t).ToString() : go.name;
        return t.parent == null ? name : PathOf(t.parent.gameObject) + "/" + name;
    }

    static int IndexOf(Transform t)
    {
        return Enumerable.Range(0, t.parent.childCount).First(i => t.parent.GetChild(i) == t);
    }

    /// <summary>The screen: each active object's text, field, slider and animator values, then the clipboard and what
    /// was spoken and opened since the last show.</summary>
    public string Show()
    {
        var s = new StringBuilder();
        void Walk(GameObject go)
        {
            // An inactive object hides itself and all its children, as on a real screen.
            if (!go.activeInHierarchy) return;
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is Text text) s.Append($"{PathOf(go)}: {text.text}\n");
                if (c is InputField field) s.Append($"{PathOf(go)} [{field.text}]{(field.readOnly ? " readonly" : "")}\n");
                if (c is Slider slider) s.Append($"{PathOf(go)} slider {slider.value} ({slider.minValue}..{slider.maxValue})\n");
                if (c is Animator animator)
                    s.Append($"{PathOf(go)} animator {string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value))}\n");
            }
            for (int i = 0; i < go.transform.childCount; i++) Walk(go.transform.GetChild(i).gameObject);
        }
        foreach (var root in Engine.Roots) Walk(root);
        s.Append($"clipboard: {GUIUtility.systemCopyBuffer}\n");
        s.Append($"spoken: {string.Join(", ", SpeechLib.SpVoice.Spoken)}\n");
        s.Append($"opened: {string.Join(", ", Application.openedURLs)}\n");
        // Spoken lines and opened addresses are cleared once printed, so each show lists only new
        // ones; the clipboard is kept and printed every time.
        SpeechLib.SpVoice.Spoken.Clear();
        Application.openedURLs.Clear();
        return s.ToString();
    }

    static string Inspect(GameObject go)
    {
        // Shows each component's public fields through Describe; properties and private fields are
        // left out.
        var s = new StringBuilder($"{PathOf(go)} active={go.activeSelf} position={go.transform.position}\n");
        foreach (var c in go.GetComponents<Component>())
        {
            s.Append(c.GetType().Name + "\n");
            foreach (var f in c.GetType().GetFields())
            {
                s.Append($"  {f.Name} = {Describe(f.GetValue(c))}\n");
            }
        }
        return s.ToString();
    }

    static string Describe(object value)
    {
        // Order matters: a string is also IEnumerable, so it is matched first, and engine objects
        // print their name rather than recursing, so an array of Text shows as a list of names.
        return value switch
        {
            null => "null",
            UnityEngine.Object o => o.name,
            string text => text,
            IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]",
            _ => value.ToString()
        };
    }
}

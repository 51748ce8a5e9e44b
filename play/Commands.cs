/*
 * Reads commands from standard input, one a line, until the input ends or Engine.quit is set, and
 * prints any reply that Run returns. Run acts on the first word: wait runs frames, press queues an
 * input button, show reports state, touch, stay and leave deliver trigger messages, and any other
 * first word names an object that is sent a message. The commands other than wait, press and show
 * are followed by one Engine.EndFrame, so what they destroy or load takes effect before the next
 * line. Any exception a command throws, such as a missing word or an unknown object, becomes a
 * "Can't follow" reply and the loop goes on. Find turns the NAME#n/child paths used by the
 * commands into scene objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the scenes, loads the splash and turns typed commands into frames, clicks, animation
/// events, input buttons and collisions, one a line from standard input.
/// </summary>
public static class Commands
{
    public static void Main()
    {
        // The scene builders must be registered before the EndFrame below serves the Splash
        // request, or that load would log that it has no builder.
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        // Serves the pending Splash load at once, building the scene and calling Awake, but runs
        // no frame, so Start waits for the first wait command.
        Engine.EndFrame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string reply = Run(line);
            if (reply != null) Console.WriteLine(reply);
        }
    }

    /// <summary>Follows one command; returns what it shows or why it can't be followed, else null.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # give no reply and do not end a
        // frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return null;
        try
        {
            string why = null;
            switch (words[0])
            {
                case "wait":
                    // Runs round(seconds × 60) frames, so "wait 0.5" runs 30 frames; the invariant
                    // culture makes the decimal point parse the same on every locale.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return null;
                // The button counts as down only during the next frame, so a wait has to follow
                // before any script can see it.
                case "press":
                    Engine.Press(words[1]);
                    return null;
                case "show":
                    return Show(words[1]);
                case "touch":
                case "stay":
                case "leave":
                    string message = words[0] == "touch" ? "OnTriggerEnter" : words[0] == "stay" ? "OnTriggerStay" : "OnTriggerExit";
                    why = Engine.Trigger(message, Find(words[1]), Find(words[2]));
                    break;
                default:
                    // A third word that parses as an int is passed as an int, and any other third
                    // word as a string: "Menu SelectLevel 3" passes 3 and "Menu Say hi" passes
                    // "hi"; with only two words no value is passed.
                    object value = words.Length < 3 ? null : int.TryParse(words[2], out int n) ? n : words[2];
                    Find(words[0]).SendMessage(words[1], value);
                    break;
            }
            // Returns null for the touch, stay and leave commands that went through and for every
            // message command, and the reason for a trigger that could not be delivered.
            Engine.EndFrame();
            return why == null ? null : "Can't follow '" + line + "': " + why;
        }
        catch (Exception e)
        {
            return "Can't follow '" + line + "': " + e.Message;
        }
    }

    /// <summary>
    /// The object of that name in the loaded scene: NAME#2 is the second of that name, A/B the child B of A.
    /// </summary>
    public static GameObject Find(string path, bool activeOnly = true)
    {
        string[] parts = path.Split('/');
        string first = parts[0];
        // Only a # after the first character counts, so "#2" alone is a name;
        // "Enemy(Clone)#2/Hand" gives nth 2 and first "Enemy(Clone)", and "#0" acts as "#1"
        // because Skip with a negative count skips nothing.
        int nth = 1, hash = first.LastIndexOf('#');
        if (hash > 0)
        {
            nth = int.Parse(first.Substring(hash + 1));
            first = first.Substring(0, hash);
        }
        bool Fits(GameObject g, string name) => g.name == name && (g.activeInHierarchy || !activeOnly);
        // Counts matches in the order the objects were made, among every scene object and not only
        // root objects.
        GameObject found = Engine.Objects.Where(g => Fits(g, first)).Skip(nth - 1).FirstOrDefault();
        foreach (string part in parts.Skip(1))
        {
            Transform parent = found?.transform;
            // Each later part searches only the direct children of the previous match and takes
            // the first that fits; the #n index applies to the first part alone, and a missing
            // parent leaves a count of 0 and so null.
            found = Enumerable.Range(0, parent?.childCount ?? 0).Select(i => parent.GetChild(i).gameObject).FirstOrDefault(g => Fits(g, part));
        }
        // The exception is caught by Run and shown as the reply.
        return found ?? throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object named " + path);
    }

    /// <summary>Whether the object is active and the plain values of its components; for a class, its static fields.</summary>
    static string Show(string name)
    {
        // Only the name before any / or # is checked, so a path whose first object exists is
        // always treated as an object.
        if (!Engine.Objects.Any(g => g.name == name.Split('/', '#')[0]))
        {
            // Falls back to a type of that exact name in the assembly that holds Constants, so
            // "show Constants" lists its public static fields.
            Type type = typeof(Constants).Assembly.GetType(name) ?? throw new ArgumentException("no object or class named " + name);
            return name + ": " + Plain(type.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (f.Name, f.GetValue(null))));
        }
        // Inactive objects are found too, so that their state can be shown.
        GameObject go = Find(name, false);
        var lines = new List<string> { name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "under an inactive parent" : "inactive") };
        foreach (Component c in go.GetComponents<Component>())
        {
            // Takes public fields and those public properties not declared on Component, then
            // drops "name"; Plain then keeps only the plain values.
            var members = c.GetType().GetFields().Select(f => (f.Name, f.GetValue(c)))
                .Concat(c.GetType().GetProperties().Where(p => p.DeclaringType != typeof(Component)).Select(p => (p.Name, p.GetValue(c))))
                .Where(m => m.Name != "name");
            lines.Add("  " + c.GetType().Name + ": " + Plain(members));
        }
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Keeps strings, vectors, quaternions, enums and primitive values and drops nulls and object
    /// references, printing each in the invariant culture as name=value, for example
    /// fillAmount=0.5.
    /// </summary>
    static string Plain(IEnumerable<(string Name, object Value)> members) => string.Join(" ", members
        .Where(m => m.Value is string || m.Value is Vector2 || m.Value is Vector3 || m.Value is Quaternion || m.Value is Enum || m.Value?.GetType().IsPrimitive == true)
        .Select(m => m.Name + "=" + Convert.ToString(m.Value, CultureInfo.InvariantCulture)));
}

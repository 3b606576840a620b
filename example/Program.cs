// The start: registers the scenes, loads the menu and turns typed lines into what a player does
// (see README.md for the commands).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Start leaves the menu scene loaded and its scripts started before the first line is
        // read.
        Start();
        string line;
        // The loop ends at end of input or once Engine.quit is set. A command that throws is
        // printed and the next line is read, for example one with a missing word
        // (IndexOutOfRangeException) or a word that is not a number.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try { Type(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }

    public static void Start()
    {
        // Reset clears the scene table and the layers, so it must come before Register; in the
        // other order the level load below would find no scene 1.
        Engine.Reset();
        Scenes.Register();
        // The level loads at the end of a frame; the next frame starts its scripts.
        Application.LoadLevel(1);
        Engine.Frame();
        Engine.Frame();
    }

    public static void Type(string line)
    {
        // A quoted run becomes one word without its quotes, so send "Main Menu" Play gives send,
        // Main Menu and Play. A pair of quotes with nothing between gives an empty word, and an
        // unclosed quote stays part of a plain word.
        var words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait": Engine.Run(Number(words[1])); break;
            // The target must be active in the hierarchy; the argument word is optional.
            case "send": Send(Find(words[1], true), words[2], words.Length > 3 ? words[3] : null); break;
            case "axis": Engine.axes[words[1]] = Number(words[2]); break;
            // The click is kept for this one frame: its OnGUI pass sees it, then Frame clears it.
            case "gui": Engine.Click(Number(words[1]), Number(words[2])); Engine.Frame(); break;
            case "slide":
                var slider = Find(words[1], true);
                // The value is set before OnChangeValue is sent, so the receiver already sees the
                // new value when it is called.
                slider.GetComponent<UISlider>().value = Number(words[2]);
                slider.SendMessage("OnChangeValue");
                break;
            case "drive": Drive(Number(words[1]), Number(words[2])); break;
            case "show": Show(); break;
            case "get": Console.WriteLine(words[1] + " " + words[2] + " = " + Text(Get(words[1], words[2]))); break;
            default: Console.WriteLine("Unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// Invariant culture lets 0.5 parse with a dot whatever the machine's locale; a word that is
    /// not a number throws FormatException.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// With active false an inactive object matches too. Prefabs never match, as they are not in
    /// Engine.objects. Among equal names the earliest created wins.
    /// </summary>
    static GameObject Find(string name, bool active) =>
        Engine.objects.FirstOrDefault(g => g.name == name && (g.activeInHierarchy || !active))
        ?? throw new ArgumentException("no " + (active ? "active " : "") + "object " + name);

    // An object's name (active or not), else a static class of the engine; then a GameObject member or a
    // component's type name, then fields or properties, public or not.
    static object Get(string name, string path)
    {
        // An object is found by name whether active or not. If none matches, value stays null and
        // the type comes from the engine's assembly, so get Time timeScale reads the static
        // property with a null target.
        object value = Engine.objects.FirstOrDefault(g => g.name == name);
        var type = value?.GetType() ?? typeof(Engine).Assembly.GetType("UnityEngine." + name) ?? throw new ArgumentException("no object " + name);
        foreach (var step in path.Split('.'))
        {
            // While the current value is a GameObject, a step is first tried as a component's
            // short type name (first match), and only then as a member.
            var component = (value as GameObject)?.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == step);
            value = component ?? Member(value, type, step);
            // A null value makes type null, so any later step fails in Member with no member.
            type = value?.GetType();
        }
        return value;
    }

    static object Member(object target, Type type, string name)
    {
        // DeclaredOnly, together with the walk up BaseType, lets private members of base classes
        // be found as well. At each level a field wins over a property, and a more derived level
        // wins over its bases.
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        for (var t = type; t != null; t = t.BaseType)
        {
            var field = t.GetField(name, all);
            if (field != null) return field.GetValue(target);
            var property = t.GetProperty(name, all);
            if (property != null) return property.GetValue(target);
        }
        throw new ArgumentException("no member " + name);
    }

    // An engine object by its name, a list or dictionary item by item, anything else as its text.
    static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        IDictionary d => string.Join(", ", d.Keys.Cast<object>().Select(k => Text(k) + ": " + Text(d[k]))),
        IEnumerable e and not string => string.Join(", ", e.Cast<object>().Select(Text)),
        _ => Convert.ToString(value, CultureInfo.InvariantCulture)
    };

    // The argument is converted to what the receiving method takes.
    static void Send(GameObject target, string method, string arg)
    {
        object value = null;
        if (arg != null)
        {
            // The parameter type comes from the first script that has a one-parameter method of
            // that name; if there is none, the word goes through as a string.
            var type = target.GetComponents<MonoBehaviour>()
                .Select(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(m => m?.GetParameters().Length == 1)?.GetParameters()[0].ParameterType;
            // For a number type the word is parsed as a float and then converted: 3 for an int
            // gives 3, and 2.5 gives 2, since Convert rounds to even. A Collision is built fresh
            // with only its gameObject set.
            if (type == null) value = arg;
            else if (type == typeof(bool)) value = bool.Parse(arg);
            else if (type == typeof(GameObject)) value = Find(arg, false);
            else if (type == typeof(Collider)) value = Find(arg, false).GetComponent<Collider>();
            else if (type == typeof(Collision)) value = new Collision { gameObject = Find(arg, false) };
            else value = Convert.ChangeType(Number(arg), type, CultureInfo.InvariantCulture);
        }
        // With no argument word, null is sent.
        target.SendMessage(method, value);
    }

    // The host's physics: the Player car's forward velocity and its wheels' sideways slip.
    static void Drive(float kmh, float slip)
    {
        var car = GameObject.FindGameObjectWithTag("Player");
        // Km/h becomes m/s, so 72 gives 20, along the car's facing. Only the first active object
        // tagged Player is driven; if there is none, this throws NullReferenceException.
        car.GetComponent<Rigidbody>().velocity = car.transform.forward * (kmh / 3.6f);
        // Every wheel collider among the active children gets the same sideways slip, with forward
        // slip 0.
        foreach (var wheel in car.GetComponentsInChildren<WheelCollider>()) wheel.hit = new WheelHit { sidewaysSlip = slip };
    }

    static void Show()
    {
        // Only labels on objects active in the hierarchy are shown, and newlines are flattened so
        // each label prints on one line.
        foreach (var label in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<UILabel>()).Where(l => l != null))
            Console.WriteLine(label.name + ": " + label.text.Replace("\n", " "));
        // Ordinal key order keeps the printed prefs in the same order every run.
        foreach (var pref in Engine.prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
            Console.WriteLine(pref.Key + " = " + Text(pref.Value));
    }
}

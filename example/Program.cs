// The start: registers the scenes, loads the menu and turns typed lines into what a player does
// (see README.md for the commands).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try { Type(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        // The level loads at the end of a frame; the next frame starts its scripts.
        Application.LoadLevel(1);
        Engine.Frame();
        Engine.Frame();
    }

    public static void Type(string line)
    {
        var words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait": Engine.Run(Number(words[1])); break;
            case "send": Send(Find(words[1], true), words[2], words.Length > 3 ? words[3] : null); break;
            case "axis": Engine.axes[words[1]] = Number(words[2]); break;
            case "gui": Engine.Click(Number(words[1]), Number(words[2])); Engine.Frame(); break;
            case "slide":
                var slider = Find(words[1], true);
                slider.GetComponent<UISlider>().value = Number(words[2]);
                slider.SendMessage("OnChangeValue");
                break;
            case "drive": Drive(Number(words[1]), Number(words[2])); break;
            case "show": Show(); break;
            default: Console.WriteLine("Unknown command: " + words[0]); break;
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static GameObject Find(string name, bool active) =>
        Engine.objects.FirstOrDefault(g => g.name == name && (g.activeInHierarchy || !active))
        ?? throw new ArgumentException("no " + (active ? "active " : "") + "object " + name);

    // The argument is converted to what the receiving method takes.
    static void Send(GameObject target, string method, string arg)
    {
        object value = null;
        if (arg != null)
        {
            var type = target.GetComponents<MonoBehaviour>()
                .Select(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(m => m?.GetParameters().Length == 1)?.GetParameters()[0].ParameterType;
            if (type == null) value = arg;
            else if (type == typeof(bool)) value = bool.Parse(arg);
            else if (type == typeof(GameObject)) value = Find(arg, false);
            else if (type == typeof(Collider)) value = Find(arg, false).GetComponent<Collider>();
            else if (type == typeof(Collision)) value = new Collision { gameObject = Find(arg, false) };
            else value = Convert.ChangeType(Number(arg), type, CultureInfo.InvariantCulture);
        }
        target.SendMessage(method, value);
    }

    // The host's physics: the Player car's forward velocity and its wheels' sideways slip.
    static void Drive(float kmh, float slip)
    {
        var car = GameObject.FindGameObjectWithTag("Player");
        car.GetComponent<Rigidbody>().velocity = car.transform.forward * (kmh / 3.6f);
        foreach (var wheel in car.GetComponentsInChildren<WheelCollider>()) wheel.hit = new WheelHit { sidewaysSlip = slip };
    }

    static void Show()
    {
        foreach (var label in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<UILabel>()).Where(l => l != null))
            Console.WriteLine(label.name + ": " + label.text.Replace("\n", " "));
        foreach (var pref in Engine.prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
            Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as `dotnet run --project example` does (engine reset, scenes registered, menu
/// loaded), then types its lines; the engine is static, so every test starts here.
/// </summary>
static class Play
{
    public static StringWriter Log;

    public static void Scene(int index)
    {
        Console.SetOut(Log = new StringWriter());
        BillingStore.AnswerPaidForTest(false);
        Program.Start();
        if (index != 1) Load(index);
    }

    public static void Load(int index)
    {
        Application.LoadLevel(index);
        Engine.Frame();
        Engine.Frame();
    }

    public static void Type(params string[] lines)
    {
        foreach (var line in lines) Program.Type(line);
    }

    // A race or freestyle round with the intro skipped and control given (4 s after the skip).
    public static void Drivable(int index)
    {
        Scene(index);
        Type("send Gameplay SkipIntro", "wait 4.1");
    }

    public static void Lap()
    {
        foreach (int i in new[] { 1, 2, 3, 0 })
            Type("send \"Waypoint " + i + "\" OnTriggerEnter \"Car A(Clone)\"", "wait 0.1");
    }

    public static GameObject Find(string name) => Engine.objects.First(g => g.name == name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static GameObject Car => GameObject.FindGameObjectWithTag("Player");
    public static int Coins => PlayerPrefs.GetInt("PlayerCoins");
    public static string Text(string label) => Get<UILabel>(label).text;

    public static void Aims(Transform eye, Transform target)
    {
        var expected = (target.position - eye.position).normalized;
        Assert.True(Vector3.Dot(eye.forward, expected) > 0.999f, eye.forward + " vs " + expected);
    }
}

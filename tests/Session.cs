using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game booted through example's host in a folder of its own, with Random seeded.
/// </summary>
public class Session
{
    public readonly string Dir;
    public Host Host;

    public Session(int seed = 1, string dir = null)
    {
        Dir = dir ?? Path.Combine(Path.GetTempPath(), "race-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        AdsManager.rewardCoins = 100;
        Host = Host.Boot(Dir, seed);
    }

    /// <summary>Runs the commands; each must be taken and must log no error.</summary>
    public Session Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string output = Host.Do(command);
            Assert.True(output == string.Empty || command.StartsWith("show"), command + ": " + output);
            Assert.True(Engine.ErrorCount == 0, string.Join("\n", Engine.Log.Where(l => l.StartsWith("Error"))));
        }
        return this;
    }

    public static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    public static bool Shown(string name) { return Find(name) != null; }

    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    public static float Fill(string name) { return Find(name).GetComponent<Image>().fillAmount; }

    public static StartGame Main { get { return StartGame.instance; } }

    /// <summary>From the title to a race on that map in that mode (0 One, 1 Two, 2 Time, 3 No).</summary>
    public Session Race(int map, int type)
    {
        if (Shown("btn_ToMenu"))
        {
            Do("click btn_ToMenu");
        }
        return Do("click btn_Next", "click btn_Scene" + map, "click btn_Type" + type, "wait 0.1");
    }

    public static CarView Driven { get { return UnityEngine.Object.FindObjectOfType<CarView>(); } }

    public static GameView Hud { get { return UnityEngine.Object.FindObjectOfType<GameView>(); } }

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    public bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 10 && !condition(); i++)
        {
            Do("wait 0.1");
        }
        return condition();
    }
}

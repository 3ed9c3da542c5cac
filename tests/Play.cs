using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start joins it: the example's scene builders, the engine's frames and the
/// start's input commands. Each test has its own PlayerPrefs file, and fails if a script threw.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Engine.echo = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        File.Delete(prefs);
        Assert.DoesNotContain(Engine.output, line => line.StartsWith("[error]"));
    }

    protected static void Save(params (string key, int value)[] entries)
    {
        foreach ((string key, int value) in entries)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }

    /// <summary>Saved progress at a brick set (and its room).</summary>
    protected static void SaveProgress(int set, int lives = 0) =>
        Save(("is_continue", 1), ("last_level", set), ("last_bricks", set), ("continue_lives", lives));

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static void Frames(int count) => Do("frames " + count);

    /// <summary>Plays frames until the condition holds, at most max.</summary>
    protected static void Until(Func<bool> condition, int max = 1500)
    {
        for (int i = 0; i < max && !condition(); i++)
        {
            Engine.Frame();
        }
        Assert.True(condition(), "the condition never held");
    }

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " expected, " + actual + " found");

    protected static bool Printed(string text) => Engine.output.Any(line => line.Contains(text));

    protected static int Count(string text) => Engine.output.Count(line => line.Contains(text));

    protected static GameObject Obj(string name) => Program.Named(name);

    protected static string Text(string name) => Obj(name).GetComponent<TextMesh>().text;

    protected static Renderer Look(string name) => Obj(name).GetComponent<Renderer>();

    protected static GameController Controller => Obj("GameController").GetComponent<GameController>();

    protected static ballScript Ball => Obj("ball").GetComponent<ballScript>();
}

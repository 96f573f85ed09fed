/*
 * Test driver that resets the statics the game scripts hold and feeds text commands to Program,
 * handing back the screen text each step prints. Every test calls Start or Play first; Play, Score
 * and WaitFor all go through Do, which fails the test whenever Engine logged an error.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new run of the example does, with the scripts' statics fresh and the saved
/// scores given, and drives it with the example's commands.
/// </summary>
static class Game
{
    public static string Start(params int[] savedScores)
    {
        foreach (Type type in typeof(PlayerController).Assembly.GetTypes())
        {
            // Every writable static of each type in the game's assembly is set to null (default
            // for value types) and its type initializer rerun, so values a test left behind, such
            // as HealthBar.healthCurrent, don't carry into the next test.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral))
            {
                field.SetValue(null, null);
            }
            type.TypeInitializer?.Invoke(null, null);
        }
        Time.timeScale = 1f;
        Application.quit = false;
        GUI.drawnAlpha = 0f;
        Engine.errors.Clear();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        File.Delete(PlayerPrefs.path);
        for (int i = 0; i < savedScores.Length; i++)
        {
            PlayerPrefs.SetInt("PlayerScore" + (i + 1), savedScores[i]);
        }
        // A fixed seed makes the stub's random numbers repeat from run to run.
        UnityEngine.Random.InitState(1);
        return Program.Start();
    }

    public static string Play(params int[] savedScores)
    {
        Start(savedScores);
        return Do("click Play", "wait 6");
    }

    public static string Score(int floors)
    {
        string screen = null;
        for (int i = 0; i < floors; i++)
        {
            screen = Do("wait 1.7", "touch ScoreTrigger");
        }
        return screen;
    }

    public static GameObject WaitFor(string name)
    {
        // Up to 60 half-second waits, 30 s of game time; Find then throws if the object still
        // isn't there.
        for (int i = 0; i < 60 && GameObject.Find(name) == null; i++)
        {
            Do("wait 0.5");
        }
        return Find(name);
    }

    public static string Do(params string[] commands)
    {
        // ToList makes every command run before Last picks the final screen.
        string screen = commands.Select(Program.Do).ToList().Last();
        Assert.Empty(Engine.errors);
        return screen;
    }

    public static float Number(string screen, string fact, int word = 1)
    {
        string line = screen.Split('\n').First(l => l.StartsWith(fact + " "));
        // Word 0 is the fact's name, so the line "fade 0.50" with word 1 gives 0.5; invariant
        // culture keeps the dot as the decimal mark.
        return float.Parse(line.Split(' ')[word], CultureInfo.InvariantCulture);
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new InvalidOperationException("no active object " + name);
    }
}

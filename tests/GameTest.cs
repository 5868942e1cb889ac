using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the start (example/Runner) from empty prefs, as a first run on a new phone.
/// </summary>
public abstract class GameTest
{
    protected static readonly string[] ToGame = { "wait 3", "press Play", "press Select", "press Select", "wait 3" };
    protected static readonly string[] ToWin = ToGame.Concat(new[] { "drive Entry", "wait 8", "drive Entry", "wait 5", "wait 2.5" }).ToArray();
    private Runner runner;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        typeof(StartApp.StartAppWrapper).GetField("splashShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>
    /// Starts the game on the first call, types the commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        return Printed(() =>
        {
            runner = runner ?? new Runner();
            foreach (string command in commands)
            {
                runner.Do(command);
            }
        });
    }

    protected static string Printed(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.DoesNotContain("exception", output.ToString());
        return output.ToString();
    }

    /// <summary>
    /// What the last show printed for the object, or null when it was not shown.
    /// </summary>
    protected static string Shown(string output, string name)
    {
        string[] shows = output.Split("\nAdsNetwork\n");
        return shows.Last().Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));
    }
}

using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the player does: empty prefs, the menu scene loaded by player/Program.cs,
/// and then the player's own commands. What is printed is kept for the assertions.
/// </summary>
public abstract class MenuTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected MenuTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Program.LoadMenu();
    }

    public void Dispose()
    {
        // Delays and messages still pending run out here, not in the next test.
        Program.Run("wait 1");
        Console.SetOut(console);
    }

    /// <summary>Runs the player's commands; false once the run has ended.</summary>
    protected static bool Run(params string[] lines)
    {
        bool goesOn = true;
        foreach (string line in lines) goesOn = Program.Run(line);
        return goesOn;
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static bool Open(string name)
    {
        return GameObject.Find(name).activeSelf;
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string SpriteOf(string name)
    {
        return Get<Image>(name).sprite.name;
    }
}

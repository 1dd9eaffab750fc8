using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as a user would, with its typed commands, and gives back what it printed.
/// </summary>
static class Playing
{
    public static string Start(params string[] commands) => Printed(() =>
    {
        Example.Start();
        Array.ForEach(commands, Example.Run);
    });

    /// <summary>From a fresh start, through the menus into that forest level.</summary>
    public static string StartLevel(int level, params string[] commands)
    {
        string printed = Start("click MainMenu play", "click LevelSelection forestLevelClicked " + level, "click LevelSelection playuttonlicked");
        return printed + Run(commands);
    }

    public static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, Example.Run));

    static string Printed(Action play)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try { play(); }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("Exception:", printed.ToString());
        return printed.ToString();
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static Vector3 PositionOf(string name) => GameObject.Find(name).transform.position;
}

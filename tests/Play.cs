/*
 * Test helpers: load a level through the host's scenes and feed it the host's typed commands;
 * "tap KEY N" presses and releases a key N times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Level(string level, string commands = "")
    {
        Engine.Output.Clear();
        Time.timeScale = 1;
        Game.Load(level);
        Run(commands);
    }

    public static void Run(string commands)
    {
        foreach (var command in commands.Split(';'))
        {
            var words = command.Trim().Split(' ');
            if (words[0] != "tap") Game.Run(command);
            else
                for (var i = 0; i < int.Parse(words[2]); i++)
                {
                    Game.Run("press " + words[1]);
                    Game.Run("release " + words[1]);
                }
        }
    }

    public static bool Said(string text) => Engine.Output.Any(line => line.Contains(text));

    public static int Count(string line) => Engine.Output.Count(l => l == line);

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>(true);
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the host's scene on a clean engine, and plays commands as a player types them.
/// </summary>
public abstract class PlayTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _output = new StringWriter();
    private Host _host;

    protected PlayTest()
    {
        Scene.Clear();
        Console.SetOut(_output);
    }

    protected string Output => _output.ToString();

    protected void Start(int width = 1920, int height = 1080)
    {
        _host = new Host(width, height);
    }

    /// <summary>
    /// Runs the commands and returns what the last one printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        var said = string.Empty;
        foreach (var command in commands)
        {
            said = _host.Run(command);
        }
        return said;
    }

    protected string Click(params string[] paths)
    {
        return Run(paths.Select(p => "click Root/" + p).ToArray());
    }

    protected string Show(string path)
    {
        return Run("show Root/" + path);
    }

    protected int Count(string text)
    {
        return Output.Split('\n').Count(line => line.Contains(text));
    }

    /// <summary>
    /// Plays from the menu into the second room, opened as if the first were done.
    /// </summary>
    protected void EnterSecondRoom()
    {
        Start();
        PlayerPrefs.SetInt("maxOpenedLevel", 1);
        Click("_menu/_play");
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }
}

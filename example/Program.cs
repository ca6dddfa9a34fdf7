using System;
using System.Linq;

/// <summary>
/// The start: builds the scene, opens the menu, and runs the commands typed on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var screen = args.SkipWhile(a => a != "--screen").Skip(1).FirstOrDefault() ?? "1920x1080";
        var size = screen.Split('x').Select(int.Parse).ToArray();
        var host = new Host(size[0], size[1]);
        Console.WriteLine(host.Run("frame"));
        for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.WriteLine(host.Run(line));
        }
    }
}

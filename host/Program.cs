// Runs the game: starts the menu scene (or the scene named as the first argument), then reads input lines from stdin
// until EOF or quit; each line is echoed as "> line" so that a run reads as a transcript.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new HostConsole();
        host.Start(args.Length > 0 ? args[0] : "UIMenu2");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!host.Execute(line)) break;
        }
        host.Quit();
        return 0;
    }
}

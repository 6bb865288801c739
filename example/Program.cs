// The start: plays the game at the console, one command a line (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Commands.Boot();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            if (line.Trim().Length > 0)
                Commands.Do(line);
    }
}

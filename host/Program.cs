using System;

/// <summary>
/// Starts the game at the main menu and reads one command a line until quit, the end of input or
/// the game quitting. Options: --data DIR (where saved data goes), --seed N (the random seed).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string dataPath = null;
        int? seed = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
                dataPath = args[++i];
            else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out int value))
            {
                seed = value;
                i++;
            }
            else
                Console.WriteLine("Unknown option " + args[i] + "; the options are --data DIR and --seed N");
        }
        GameHost host = new GameHost(dataPath, seed);
        string line;
        while ((line = Console.ReadLine()) != null && host.Execute(line))
        {
        }
    }
}

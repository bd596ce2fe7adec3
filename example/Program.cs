// The start: `dotnet run --project example`, then one command a line (screen, click, type, toggle, wait,
// server, web, sent) until standard input ends.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        string webApi = Boot.Start(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
        Console.WriteLine("web API stand-in at " + webApi);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Boot.Run(line));
        }
    }
}

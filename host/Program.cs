// dotnet run --project host -- <scene> [script] [--lang Chinese]: starts the game on a scene and
// plays the script (a file, or "-" for standard input); with no script it runs 10 seconds of frames.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int lang = Array.IndexOf(args, "--lang");
        if (lang >= 0)
        {
            StubEngine.Language = Enum.Parse<SystemLanguage>(args[lang + 1]);
            args = args[..lang];
        }
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: host <scene> [script|-] [--lang Language]");
            return 2;
        }
        GameHost.Boot(args[0]);
        if (args.Length > 1)
            GameHost.Run(args[1] == "-" ? Console.In : new StreamReader(args[1]));
        else
            StubEngine.RunSeconds(10);
        return 0;
    }
}

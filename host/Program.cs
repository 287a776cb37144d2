// The start: `dotnet run --project host [--data DIR] [--replies FILE]`, then commands on standard
// input, one a line (click, type, key, wait, screen, push, face); the program stops at the end of
// the input.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataDir = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data":
                        dataDir = args[i + 1];
                        break;
                    case "--replies":
                        Environment.SetEnvironmentVariable("GS_REPLY_FILE", args[i + 1]);
                        break;
                    default:
                        Console.Error.WriteLine("usage: Host [--data DIR] [--replies FILE] < commands");
                        return 2;
                }
            }
            var app = new App(dataDir);
            app.Start();
            string line;
            while ((line = Console.ReadLine()) != null && !UnityEngine.Application.IsQuitting)
            {
                Console.WriteLine("> " + line);
                try
                {
                    Console.Write(app.Execute(line));
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
            UnityEngine.EngineHost.Quit();
            return 0;
        }
    }
}

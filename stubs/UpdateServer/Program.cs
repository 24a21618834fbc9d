// Starts the update server stand-in (see UpdateServer.cs):
// UpdateServer.exe PORT [--version V --file PATH --mandatory --mode N --width W --height H]
using System;
using System.Threading;

namespace UpdateServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            var server = new UpdateServer(int.Parse(args[0]));
            for (var i = 1; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--version": server.Version = args[++i]; break;
                    case "--file": server.File = args[++i]; break;
                    case "--mandatory": server.Mandatory = true; break;
                    case "--mode": server.Mode = int.Parse(args[++i]); break;
                    case "--width": server.Width = int.Parse(args[++i]); break;
                    case "--height": server.Height = int.Parse(args[++i]); break;
                }
            }

            server.Start();
            Console.WriteLine("update server stand-in on 127.0.0.1:" + args[0] + (server.Version != null ? ", version " + server.Version : ", no new version"));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

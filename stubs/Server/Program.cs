// Stands in for the game server: starts GameServerStandIn on 127.0.0.1 (port from --port N, env GAME_SERVER_PORT, default 8080),
// keeping its state in the file GAME_SERVER_STATE (default $HOME/.game-server-standin.json).
using System;
using System.IO;

namespace ServerStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 8080;
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(env))
            {
                port = int.Parse(env);
            }
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
            }

            string statePath = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
            if (string.IsNullOrEmpty(statePath))
            {
                statePath = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? string.Empty, ".game-server-standin.json");
            }

            GameServerStandIn server = new GameServerStandIn(statePath);
            server.Start(port);
            Console.WriteLine("[server] listening on http://127.0.0.1:" + server.Port);

            server.WaitForShutdown();
            server.Stop();
            return 0;
        }
    }
}

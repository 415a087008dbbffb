// The host: plays the Unity player's part. It sets up each scene the game loads, runs frames,
// and takes a player's input as typed commands, one a line.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            string save = Environment.GetEnvironmentVariable("GAME_SAVE_PATH")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "side-shooter");
            if (!GameServer.CdkServer.start(MyHttp.server)) Console.Error.WriteLine("The game server stand-in could not listen on " + MyHttp.server);
            GameHost.boot(save, args.Length > 0 ? args[0] : "Launcher");
            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                try { Console.Write(Commands.run(line)); }
                catch (Exception e) { Console.WriteLine("? " + e.Message); }
            }
            return 0;
        }
    }
}

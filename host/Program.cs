// The example that does Unity's part: starts the stand-in server on loopback (unless TANK_JOIN_SERVER=1:
// then it joins the one another host run started on the same ports), loads the "Login" scene as the engine would,
// runs the player loop, and reads typed commands that stand for the player's touches.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;
        bool join = Environment.GetEnvironmentVariable("TANK_JOIN_SERVER") == "1";
        using (var server = join ? null : GameServer.StandInServer.StartFromSettings())
        {
            Commands.StopServer = join ? () => Console.WriteLine("the server is the other host's") : server.Dispose;
            Commands.DropLinks = join ? () => Console.WriteLine("the server is the other host's") : server.DropLinks;
            Scenes.Install();
            Application.LoadLevel("Login");
            PlayerLoop.Step();
            string line;
            while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (!Commands.Run(line)) break;
            }
        }
        return 0;
    }
}

// Stand-in for the Unity player: sets the server address and the save folder, registers the scenes,
// loads build index 0, then passes on one player action a line from standard input.
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        // The server is on this machine (the stand-in's default port) unless --server names another address.
        string server = "http://127.0.0.1:2052/";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--save") Player.PersistentDataPath = args[i + 1];
            if (args[i] == "--server") server = args[i + 1];
        }
        // Answers (and failures, offline) take real time: so does `wait`.
        Actions.RealTime = true;
        var uri = new Uri(server);
        Client.Ip = uri.Scheme + "://" + uri.Host;
        Client.Port = ":" + uri.Port + uri.AbsolutePath;
        Client.StoreServer = server;
        Scenes.RegisterAll();
        Player.LoadLevel(0);
        Player.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Actions.Do(line, Console.Out);
            // A few frames between actions, so a load the action started is complete before the next one.
            if (Actions.Acts(line)) { Player.Frame(); Player.Frame(); }
        }
    }
}

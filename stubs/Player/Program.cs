/*
 * Stands in for launching the Unity player on the device:
 *   Player [--save DIR] COMMANDS...   (DIR is the persistent data folder, ./save by default)
 * runs the commands in order, prints a dump of the scene at exit and quits the player
 * (OnApplicationQuit).
 */
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int i = 0;
        string save = "save";
        if ((args.Length >= 2) && (args[0] == "--save"))
        {
            save = args[1];
            i = 2;
        }

        PlayerHost.Start(save);
        bool ok = PlayerHost.Run(args, i);
        Console.Write(Host.Dump());
        Host.Quit();
        return ok ? 0 : 1;
    }
}

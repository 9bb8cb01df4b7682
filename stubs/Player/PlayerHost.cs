/*
 * Stands in for the Unity player: sets the application's folders, registers the scenes and the
 * prefabs, gives the game's static state the values a new process has, loads the first scene
 * ("Intro") and runs the player's commands (wait, tap, key, dump).
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class PlayerHost
{
    // The folder holding src/Game.csproj.
    public static string Root { get; private set; }

    public static void Start(string persistentDataPath)
    {
        Host.Reset();

        Root = FindRoot();
        string save = Path.GetFullPath(persistentDataPath);
        // The device always has its data folder.
        Directory.CreateDirectory(save);

        Application.dataPath = Path.Combine(Root, "src", "apk");
        Application.persistentDataPath = save;
        Resources.Root = Path.Combine(Root, "src", "Resources");

        ResetGame();

        Prefabs.Register(Root);
        Host.RegisterScene("Intro", BuildIntro);
        Host.RegisterScene("Stage", StageScene.Build);

        SceneManager.LoadScene("Intro");
    }

    // The Intro scene: one object with IntroManager.
    static void BuildIntro()
    {
        GameObject intro = new GameObject("Intro");
        intro.AddComponent<IntroManager>();
    }

    // What a new process would have fresh, as far as the game lets it be set.
    static void ResetGame()
    {
        IntroManager.LoadComplete = false;
        DataSaveLoad.Tutorial = false;
        DataManager.dataclass = null;
        StageBase.UIOuts.Clear();
        UIGift.CoolTime = 0;
        UICartoon.CartoonFlag = false;
        ShotManager.Items.Clear();
        BoosterManager.EndDotoriBooster();
        SoundManager.ReleaseBGM();
        SoundManager.ReleaseSFX();

        // The step itself is private: walk it on to the end (None).
        while (NewTutorial.GetStep() != Tutorial_Step.None)
        {
            NewTutorial.CheckStep(NewTutorial.GetStep());
        }
    }

    static string FindRoot()
    {
        string[] starts = { AppContext.BaseDirectory, Directory.GetCurrentDirectory() };
        foreach (string start in starts)
        {
            DirectoryInfo dir = new DirectoryInfo(start);
            while (dir != null)
            {
                if (File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
                {
                    return dir.FullName;
                }
                dir = dir.Parent;
            }
        }
        throw new DirectoryNotFoundException("no folder above " + AppContext.BaseDirectory + " holds src/Game.csproj");
    }

    // Runs every command of args from index start; false when one of them failed.
    public static bool Run(string[] args, int start = 0)
    {
        bool ok = true;
        int i = start;
        while (i < args.Length)
        {
            ok &= Command(args, ref i);
        }
        return ok;
    }

    // Runs the command at args[i] with its argument and moves i past them:
    // wait N (frames), tap PATH (object path as the dump shows it), key NAME (KeyCode), dump.
    public static bool Command(string[] args, ref int i)
    {
        string cmd = args[i++];
        switch (cmd)
        {
            case "wait":
            {
                int frames;
                if ((i >= args.Length) || (int.TryParse(args[i], out frames) == false) || (frames < 0))
                {
                    return Fail("wait needs a number of frames");
                }
                i++;
                Host.Step(frames);
                return true;
            }
            case "tap":
            {
                if (i >= args.Length)
                {
                    return Fail("tap needs an object path");
                }
                string path = args[i++];
                GameObject go = Host.Find(path);
                if (go == null)
                {
                    return Fail("tap: no active object " + path);
                }
                Host.Tap(go);
                return true;
            }
            case "key":
            {
                KeyCode key;
                if ((i >= args.Length) || (Enum.TryParse(args[i], out key) == false))
                {
                    return Fail("key needs a key name, such as Escape");
                }
                i++;
                Host.Key(key);
                return true;
            }
            case "dump":
                Console.Write(Host.Dump());
                return true;
        }
        return Fail("unknown command " + cmd + " (wait N, tap PATH, key Escape, dump)");
    }

    static bool Fail(string message)
    {
        Console.Error.WriteLine("error: " + message);
        return false;
    }
}

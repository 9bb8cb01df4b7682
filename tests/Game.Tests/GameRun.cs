/*
 * Starts the game as the Player does, in a new save folder (optionally with a save.json made from
 * a SaveData), and reaches the Stage scene's objects by the paths that the dump shows.
 */
using System;
using System.IO;
using DataClass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class GameRun
{
    public static string SaveDir;

    // A new save unless one is given; the Stage is up after the first frames.
    public static StageBase Start(SaveData save = null, int frames = 2)
    {
        SaveDir = Path.Combine(Path.GetTempPath(), "ratgame-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        if (save != null)
        {
            File.WriteAllText(Path.Combine(SaveDir, "save.json"), JsonUtility.ToJson(save));
        }
        PlayerHost.Start(SaveDir);
        Host.Step(frames);
        return Find("Stage").GetComponent<StageBase>();
    }

    public static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    public static bool On(string path) => Host.Find(path) != null;

    public static string Text(string path) => Find(path).GetComponent<Text>().text;

    public static void Tap(string path, int frames = 1)
    {
        Host.Tap(Find(path));
        Host.Step(frames);
    }

    // Steps frames until the condition holds; fails after the limit.
    public static void Until(Func<bool> done, int limit, string what)
    {
        bool ok = done();
        for (int i = 0; i < limit && !ok; i++)
        {
            Host.Step();
            ok = done();
        }
        Assert.True(ok, "never happened: " + what);
    }

    // The saved game as it is on disk now.
    public static SaveData Saved()
    {
        return JsonUtility.FromJson<SaveData>(File.ReadAllText(Path.Combine(SaveDir, "save.json")));
    }

    public static void CartoonLoaded()
    {
        Until(() => On("Stage/UI/Cartoon/Next/Btn") && UICartoon.CartoonFlag == false, 100, "cartoon loaded");
    }

    // Closes the first start's cartoon, which starts the tutorial.
    public static void SkipCartoon()
    {
        CartoonLoaded();
        Tap("Stage/UI/Cartoon/Out/Btn");
    }
}

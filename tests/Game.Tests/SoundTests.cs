/*
 * The music on Android's MediaPlayer (alternation through the completion listener,
 * release at quit) and the effects on its SoundPool (loaded once, played after the load report).
 */
using System.Collections.Generic;
using System.Linq;
using DataClass;
using PelviNia.AndroidNativeAudio;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests read the Java objects that AndroidJavaObject.Made records and the calls each one
/// received, in order to check what was sent to the Android audio classes.
/// </summary>
public class SoundTests
{
    static List<AndroidJavaObject> Made(string cls) => AndroidJavaObject.Made.Where(o => o.ClassName == cls).ToList();

    static List<AndroidCall> Calls(AndroidJavaObject o, string method) => o.Calls.Where(c => c.Method == method).ToList();

    /// <summary>
    /// Returns the openFd paths under BGM/ across every recorded object, in the order the objects
    /// were made and the calls made. Each new track adds one entry.
    /// </summary>
    static List<string> Tracks() => AndroidJavaObject.Made.SelectMany(o => Calls(o, "openFd"))
        .Select(c => (string)c.Args[0]).Where(a => a.StartsWith("BGM/")).ToList();

    /// <summary>
    /// Finds the single argument of type T passed to any call on o. Single throws if there is none
    /// or more than one.
    /// </summary>
    static T Listener<T>(AndroidJavaObject o) => o.Calls.SelectMany(c => c.Args).OfType<T>().Single();

    [Fact]
    public void MusicAlternatesOneAndTwoAndIsReleasedAtQuit()
    {
        GameRun.Start(new SaveData());
        Assert.Equal(new List<string> { "BGM/one.ogg" }, Tracks());
        AndroidJavaObject one = Made("android.media.MediaPlayer").Single();
        // Playback starts only once onPrepared is invoked, so start is expected exactly once after
        // it.
        Listener<OnPreparedListener>(one).Invoke("onPrepared", one);
        Assert.Single(Calls(one, "start"));

        // Completing track one opens two.ogg on a new player and releases the old one. Completing
        // two goes back to one, for three openFd calls in all.
        Listener<OnCompletionListener>(one).Invoke("onCompletion", one);
        AndroidJavaObject two = Made("android.media.MediaPlayer").Last();
        Assert.Equal(new List<string> { "BGM/one.ogg", "BGM/two.ogg" }, Tracks());
        Assert.Single(Calls(one, "release"));
        Listener<OnCompletionListener>(two).Invoke("onCompletion", two);
        Assert.Equal("BGM/one.ogg", Tracks().Last());
        Assert.Equal(3, Tracks().Count);

        GameRun.Tap("Stage/UI/Menu/MissionBtn");
        AndroidJavaObject last = Made("android.media.MediaPlayer").Last();
        // Other UI use does not release the current player; only Host.Quit releases it, and the
        // SoundPool along with it.
        Assert.Empty(Calls(last, "release"));
        Host.Quit();
        Assert.Single(Calls(last, "release"));
        Assert.Single(Calls(Made("android.media.SoundPool").Single(), "release"));
    }

    [Fact]
    public void EffectsLoadOnceAndPlayOnlyWhenLoaded()
    {
        GameRun.Start(new SaveData());
        GameRun.Tap("Stage/UI/Menu/MissionBtn");
        GameRun.Tap("Stage/UI/Mission/Close");
        GameRun.Tap("Stage/UI/Menu/MissionBtn");

        AndroidJavaObject pool = Made("android.media.SoundPool").Single();
        List<AndroidCall> loads = Calls(pool, "load");
        // Opening the window twice issues 8 loads, and nothing plays before a load is reported
        // complete.
        Assert.Equal(8, loads.Count);
        Assert.Empty(Calls(pool, "play"));

        int sample = 0; // what the stand-in answers to "load"
        // Reports a successful load, status 0, for the sample id that load returned. After this
        // the next window open plays that id, and no extra loads are made.
        Listener<OnLoadCompleteListener>(pool).Invoke("onLoadComplete", pool, sample, 0);
        GameRun.Tap("Stage/UI/Mission/Close");
        GameRun.Tap("Stage/UI/Menu/MissionBtn");
        AndroidCall play = Calls(pool, "play").Single();
        Assert.Equal(sample, play.Args[0]);
        Assert.Equal(8, Calls(pool, "load").Count);
    }
}

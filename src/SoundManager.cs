/*
 * Plays the game's sound through Android's own players, reached with AndroidJavaObject: one
 * MediaPlayer for the background music (asset BGM/{name}.ogg) and one SoundPool for the effects
 * (asset SFX/{name}.ogg), which are loaded once and played only after Android reports them loaded.
 */
using System;
using System.Collections.Generic;
using PelviNia.AndroidNativeAudio;
using UnityEngine;

public static class SoundManager
{
    public enum BGM { one, two, Booster_0, Booster_1 }
    public enum SFX { Rat_Sound_01, Rat_Sound_02, Rat_Sound_03, Rat_Sound_04, GiveFood, Popup, MissionComplete, MiniComplete }

    /// <summary>
    /// At most this many effects play at the same time in the SoundPool.
    /// </summary>
    const int MaxStreams = 10;
    const int StreamMusic = 3;      // AudioManager.STREAM_MUSIC
    const int LoadPriority = 1;

    static AndroidJavaObject BGMPlayer;
    static BGM NowBGM = BGM.one;

    static AndroidJavaObject SFXPool;
    /// <summary>
    /// Sample IDs that SoundPool.load returned, one for each SFX; PlaySFX looks the effect up here.
    /// </summary>
    static Dictionary<SFX, int> SFXSampleIDs = new Dictionary<SFX, int>();
    // Filled from Android's callback, so it is locked.
    static HashSet<int> ReadySamples = new HashSet<int>();

    /// <summary>
    /// Both players read their .ogg files through the AssetManager of Unity's current activity.
    /// </summary>
    static AndroidJavaObject GetAssets()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        return activity.Call<AndroidJavaObject>("getAssets");
    }

    public static void PlayBGM(BGM bgm, Action<int> end = null)
    {
        // The old player is released first, so one music player exists at a time and the earlier
        // track stops.
        ReleaseBGM();
        NowBGM = bgm;

        AndroidJavaObject assets = GetAssets();
        // The file is named after the enum: BGM.two opens "BGM/two.ogg".
        AndroidJavaObject fd = assets.Call<AndroidJavaObject>("openFd", HUM_StringControl.Func.PlusStrings("BGM/", bgm.ToString(), ".ogg"));

        AndroidJavaObject player = new AndroidJavaObject("android.media.MediaPlayer");
        // The offset and length select this one file within the app's packaged assets.
        player.Call("setDataSource", fd.Call<AndroidJavaObject>("getFileDescriptor"), fd.Call<long>("getStartOffset"), fd.Call<long>("getLength"));
        fd.Call("close");

        // The listener starts the player it was made for, not whichever one is current then.
        player.Call("setOnPreparedListener", new OnPreparedListener(delegate (int id)
        {
            player.Call("start");
        }));

        // With an end callback the track plays once and then calls end; without one it loops.
        if (end != null)
        {
            player.Call("setOnCompletionListener", new OnCompletionListener(end));
        }
        else
        {
            player.Call("setLooping", true);
        }

        // prepareAsync returns at once; the music starts later, from the prepared listener.
        player.Call("prepareAsync");
        BGMPlayer = player;
    }

    public static BGM GetNowBGM()
    {
        return NowBGM;
    }

    public static void PlaySFX(SFX sfx)
    {
        if (SFXPool == null)
        {
            // The first effect asked for builds the pool and starts loading every effect.
            LoadSFX();
        }

        int sampleID;
        if (SFXSampleIDs.TryGetValue(sfx, out sampleID) == false)
        {
            return;
        }

        bool ready;
        lock (ReadySamples)
        {
            ready = ReadySamples.Contains(sampleID);
        }

        // Loading is asynchronous, so an effect asked for before Android reports it loaded is
        // skipped, not queued.
        if (ready)
        {
            // Full volume on both sides, priority 0, no repeat (loop 0) and normal speed (rate 1).
            SFXPool.Call<int>("play", sampleID, 1f, 1f, 0, 0, 1f);
        }
    }

    static void LoadSFX()
    {
        SFXPool = new AndroidJavaObject("android.media.SoundPool", MaxStreams, StreamMusic, 0);
        SFXPool.Call("setOnLoadCompleteListener", new OnLoadCompleteListener(delegate (int id)
        {
            lock (ReadySamples)
            {
                ReadySamples.Add(id);
            }
        }));

        AndroidJavaObject assets = GetAssets();
        // Cleared so that only IDs from this new pool are kept.
        SFXSampleIDs.Clear();
        foreach (SFX sfx in Enum.GetValues(typeof(SFX)))
        {
            AndroidJavaObject fd = assets.Call<AndroidJavaObject>("openFd", HUM_StringControl.Func.PlusStrings("SFX/", sfx.ToString(), ".ogg"));
            // load returns the sample ID at once; that ID lands in ReadySamples only when the
            // callback reports it loaded.
            SFXSampleIDs[sfx] = SFXPool.Call<int>("load", fd, LoadPriority);
        }
    }

    public static void ReleaseBGM()
    {
        if (BGMPlayer != null)
        {
            BGMPlayer.Call("release");
            // Set to null so a second release does nothing and PlayBGM knows no player is left.
            BGMPlayer = null;
        }
    }

    public static void ReleaseSFX()
    {
        if (SFXPool != null)
        {
            SFXPool.Call("release");
            SFXPool = null;
        }

        // A released pool's sample IDs mean nothing, so both lists are emptied and the next
        // PlaySFX builds and loads a fresh pool.
        SFXSampleIDs.Clear();
        lock (ReadySamples)
        {
            ReadySamples.Clear();
        }
    }
}

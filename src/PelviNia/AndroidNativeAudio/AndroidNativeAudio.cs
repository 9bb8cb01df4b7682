/*
 * Wraps three Android media callback interfaces as AndroidJavaProxy subclasses, so events from the
 * Java MediaPlayer and SoundPool reach C# delegates. Each proxy passes one int to its Callback.
 * For the prepare and completion events that int is the player's audio session ID; for the load
 * event it is the SoundPool sample ID.
 */
using UnityEngine;
using System;



namespace PelviNia.AndroidNativeAudio
{
    public class OnPreparedListener : AndroidJavaProxy
    {
        public Action<int> Callback;

        public OnPreparedListener(Action<int> callback) : base("android.media.MediaPlayer$OnPreparedListener") { Callback = callback; }

        void onPrepared(AndroidJavaObject mediaPlayer)
        {
            Callback(mediaPlayer.Call<int>("getAudioSessionId"));
        }
    }
    
    public class OnLoadCompleteListener : AndroidJavaProxy
    {
        public Action<int> Callback;

        public OnLoadCompleteListener(Action<int> callback) : base("android.media.SoundPool$OnLoadCompleteListener") { Callback = callback; }

        void onLoadComplete(AndroidJavaObject soundPool, int sampleId, int status)
        {
            // The status argument is not passed on; the callback receives only the sample ID.
            Callback(sampleId);
        }
    }

    public class OnCompletionListener : AndroidJavaProxy
    {
        public Action<int> Callback;

        public OnCompletionListener(Action<int> callback) : base("android.media.MediaPlayer$OnCompletionListener") { Callback = callback; }

        void onCompletion(AndroidJavaObject mediaPlayer)
        {
            Callback(mediaPlayer.Call<int>("getAudioSessionId"));
        }
    }
}

// Stands in for Unity's small engine services: Application, Caching, Debug, JsonUtility, Time,
// the inspector attributes and UnityException.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath { get; set; }
        public static string persistentDataPath { get; set; }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Public fields, as Unity's JsonUtility, through System.Text.Json.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // A fixed step: 20 frames a game second.
    public static class Time
    {
        public static float deltaTime => 0.05f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Loads a scene that the player registered with Host.RegisterScene.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
    }
}

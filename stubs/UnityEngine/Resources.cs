// Stands in for Unity's Resources folder and its assets: files under Resources.Root (.csv/.txt as
// TextAsset, .png as Texture2D named after the path) and the prefabs the player registers.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// A Texture2D loaded from a .png has only a name, with no pixels or size.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string Root { get; set; }

        public static Object Load(string path)
        {
            if (Prefabs.TryGetValue(path, out Object prefab))
            {
                return prefab;
            }
            if (loaded.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            if (Root == null)
            {
                return null;
            }
            string file = Path.Combine(Root, path);
            if (File.Exists(file + ".csv"))
            {
                asset = new TextAsset(File.ReadAllText(file + ".csv"));
            }
            else if (File.Exists(file + ".txt"))
            {
                asset = new TextAsset(File.ReadAllText(file + ".txt"));
            }
            else if (File.Exists(file + ".png"))
            {
                asset = new Texture2D(path);
            }
            if (asset != null)
            {
                asset.name = path;
                loaded[path] = asset;
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>
        /// Does nothing here, unlike Unity's, which frees assets nothing references and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static void Clear()
        {
            Prefabs.Clear();
            loaded.Clear();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        internal TextAsset(string text) => this.text = text;

        public override string ToString() => text;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored; Unity makes a texture of that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }

        internal Texture2D(string name) => objName = name;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
    }
}

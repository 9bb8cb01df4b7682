// Stands in for Unity's WWW download of asset bundles: jar:file://X!/Y is the folder X/Y, and a
// bundle's assets are the PNG files in it. Everything is ready at once.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public string error { get; private set; }
        public AssetBundle assetBundle { get; private set; }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string rest = url;
            if (rest.StartsWith("jar:"))
            {
                rest = rest.Substring(4);
            }
            if (rest.StartsWith("file://"))
            {
                rest = rest.Substring(7);
            }
            int bang = rest.IndexOf('!');
            string folder = bang < 0 ? rest : rest.Substring(0, bang);
            if (bang >= 0)
            {
                foreach (string part in rest.Substring(bang + 1).Split('/', StringSplitOptions.RemoveEmptyEntries))
                {
                    folder = Path.Combine(folder, part);
                }
            }
            var www = new WWW();
            if (Directory.Exists(folder))
            {
                www.assetBundle = new AssetBundle(folder);
            }
            else
            {
                www.error = "Cannot load asset bundle: " + url;
            }
            return www;
        }

        public void Dispose()
        {
        }
    }

    public class AssetBundle : Object
    {
        readonly string folder;

        internal AssetBundle(string folder) => this.folder = folder;

        // The texture NAME.png of the bundle, named NAME; null when absent.
        public AssetBundleRequest LoadAssetAsync(string name)
        {
            Texture2D tex = File.Exists(Path.Combine(folder, name + ".png")) ? new Texture2D(name) : null;
            return new AssetBundleRequest(tex);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class AssetBundleRequest
    {
        public Object asset { get; }

        internal AssetBundleRequest(Object asset) => this.asset = asset;
    }
}

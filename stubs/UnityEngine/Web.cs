// Stand-in for Unity's web, asset-bundle and Android classes. Requests go over http with .NET's
// HttpClient and its default proxy (set by http_proxy), or to disk for file://, and are complete
// when constructed. A bundle's one asset is a blank placeholder GameObject named after the file.
// The Android app is the host: it registers the Java classes' static objects, and their calls
// reach the host's handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        readonly string url;
        readonly byte[] bytes;

        public WWW(string url)
        {
            this.url = url;
            bytes = Fetch(url);
        }

        public string text => Encoding.UTF8.GetString(bytes);

        public int size => bytes.Length;

        public Texture2D texture => new Texture2D { bytes = bytes };

        public AssetBundle assetBundle => AssetBundle.Load(url, bytes);

        public void Dispose()
        {
        }

        internal static byte[] Fetch(string url)
        {
            if (url.StartsWith("file://"))
            {
                string path = url.Substring("file://".Length);
                return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            }
            try
            {
                using HttpClient client = new HttpClient();
                return client.GetAsync(url).Result.Content.ReadAsByteArrayAsync().Result;
            }
            catch (AggregateException)
            {
                return new byte[0];
            }
        }
    }

    // Holds the picture's encoded bytes; nothing decodes them.
    public class Texture2D : Object
    {
        public byte[] bytes;
    }

    public class AssetBundle : Object
    {
        static readonly HashSet<string> loaded = new HashSet<string>();
        GameObject asset;

        // Null for an empty file, or for one that is loaded already, as in Unity.
        internal static AssetBundle Load(string url, byte[] bytes)
        {
            if (bytes.Length == 0 || !loaded.Add(url))
            {
                return null;
            }
            GameObject asset = new GameObject(Path.GetFileName(url));
            Player.Prefab(asset);
            return new AssetBundle { asset = asset };
        }

        public Object[] LoadAllAssets()
        {
            return new Object[] { asset };
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            loaded.Clear();
        }
    }

    public class AndroidJavaObject
    {
        readonly Action<string> handler;

        public AndroidJavaObject(Action<string> handler)
        {
            this.handler = handler;
        }

        public void Call(string methodName, params object[] args)
        {
            handler(methodName);
        }
    }

    public class AndroidJavaClass
    {
        public static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)statics[className + "." + fieldName];
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        readonly string url;

        public DownloadHandler downloadHandler = new DownloadHandler();

        UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequest SendWebRequest()
        {
            downloadHandler.data = WWW.Fetch(url);
            return this;
        }

        public void Abort()
        {
        }

        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        public byte[] data;
    }
}

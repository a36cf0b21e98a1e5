// Stand-in for UnityEngine.AssetBundle, AssetBundleCreateRequest and AssetBundleRequest (Unity engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // A downloaded bundle: its bytes are its one asset.
    public class AssetBundle : Object
    {
        byte[] data;
        string assetName;

        AssetBundle(byte[] bytes, string name)
        {
            data = bytes ?? new byte[0];
            assetName = name;
            this.name = name;
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null)
                return null;
            return new AssetBundle(binary, "");
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return new AssetBundleCreateRequest(LoadFromMemory(binary));
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            return new AssetBundle(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
        }

        string Text()
        {
            if (data.Length == 0)
                return null;
            try
            {
                string text = new UTF8Encoding(false, true).GetString(data);
                if (text.IndexOf('\0') >= 0)
                    return null;
                if (text.Length > 0 && text[0] == '\uFEFF')
                    text = text.Substring(1);
                return text;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        Object Make(string name, Type type)
        {
            if (type == null)
                type = typeof(Object);
            string last = string.IsNullOrEmpty(name) ? assetName : Path.GetFileNameWithoutExtension(name.Replace('\\', '/'));
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string text = Text();
                if (text == null)
                    return null;
                TextAsset asset = new TextAsset(text);
                asset.name = last;
                return asset;
            }
            if (typeof(Texture).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(Texture2D)))
                return Resources.CreatePlaceholder(type, last);
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return Make(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name, Type type)
        {
            return Make(name, type);
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest(new[] { Make(name, typeof(T)) });
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(new[] { Make(name, type) });
        }

        public Object[] LoadAllAssets()
        {
            return LoadAllAssets(typeof(Object));
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            T asset = Make(null, typeof(T)) as T;
            return asset == null ? new T[0] : new[] { asset };
        }

        public Object[] LoadAllAssets(Type type)
        {
            Object asset = Make(null, type);
            return asset == null ? new Object[0] : new[] { asset };
        }

        public bool Contains(string name)
        {
            return data.Length > 0;
        }

        public string[] GetAllAssetNames()
        {
            return data.Length > 0 ? new[] { string.IsNullOrEmpty(assetName) ? "asset" : assetName } : new string[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            data = new byte[0];
            isDestroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle bundle;

        internal AssetBundleCreateRequest(AssetBundle bundle) : base(true)
        {
            this.bundle = bundle;
        }

        public AssetBundle assetBundle
        {
            get { return bundle; }
        }
    }

    public class AssetBundleRequest : ResourceRequest
    {
        readonly Object[] assets;

        internal AssetBundleRequest(Object[] assets) : base(assets.Length > 0 ? assets[0] : null)
        {
            List<Object> list = new List<Object>();
            foreach (Object o in assets)
            {
                if (!ReferenceEquals(o, null))
                    list.Add(o);
            }
            this.assets = list.ToArray();
        }

        public Object[] allAssets
        {
            get { return assets; }
        }
    }
}

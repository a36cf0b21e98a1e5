// Stand-in for UnityEngine.AssetBundle, AssetBundleCreateRequest and AssetBundleRequest (Unity engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    // A downloaded bundle: its bytes are its one asset, or the prefabs they describe (a prefab description, see Resources),
    // beside which a description list may hold named text assets, written {"": {"name": ..., "text": ...}}, or a
    // ScriptableObject as the JSON of its fields (as Resources reads one) whose "" entry names it and its type,
    // {"": {"name": ..., "type": ...}, "field": ...}.
    public class AssetBundle : Object
    {
        byte[] data;
        string assetName;
        List<GameObject> prefabs;
        List<TextAsset> texts;
        Object scriptable;
        bool scriptableRead;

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

        /// <summary>
        /// In this stub the request is already done when it is returned: isDone is true, progress
        /// is 1 and completed handlers run at once. Unity's LoadFromMemoryAsync finishes over later
        /// frames.
        /// </summary>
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

        List<GameObject> Prefabs()
        {
            if (prefabs == null)
            {
                string text = Text();
                prefabs = text == null ? new List<GameObject>() : Resources.SynthesizeDescribed(text);
            }
            return prefabs;
        }

        List<TextAsset> Texts()
        {
            if (texts != null)
                return texts;
            texts = new List<TextAsset>();
            string text = Text();
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(text ?? "null"))
                {
                    if (doc.RootElement.ValueKind != JsonValueKind.Array)
                        return texts;
                    foreach (JsonElement item in doc.RootElement.EnumerateArray())
                    {
                        JsonElement root, name, value;
                        if (item.ValueKind == JsonValueKind.Object && item.TryGetProperty("", out root) && root.ValueKind == JsonValueKind.Object
                            && root.TryGetProperty("name", out name) && root.TryGetProperty("text", out value))
                        {
                            TextAsset asset = new TextAsset(value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText());
                            asset.name = name.GetString();
                            texts.Add(asset);
                        }
                    }
                }
            }
            catch (JsonException)
            {
            }
            return texts;
        }

        Object Scriptable()
        {
            if (scriptableRead)
                return scriptable;
            scriptableRead = true;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(Text() ?? "null"))
                {
                    JsonElement root, name, type;
                    if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("", out root) && root.ValueKind == JsonValueKind.Object
                        && root.TryGetProperty("name", out name) && root.TryGetProperty("type", out type))
                    {
                        Type held = Type.GetType(type.GetString() + ", Assembly-CSharp");
                        if (held != null && typeof(ScriptableObject).IsAssignableFrom(held))
                            scriptable = Resources.ScriptableFromJson(Text(), held, name.GetString());
                    }
                }
            }
            catch (JsonException)
            {
            }
            return scriptable;
        }

        // A bundle whose bytes are a WAV file holds that clip, named by its INAM entry, as long as its data chunk says
        // (nothing is heard).
        AudioClip Clip(string name)
        {
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
                return null;
            int channels = 1, frequency = 44100, bits = 16, samples = -1;
            for (int at = 12, size; at + 8 <= data.Length; at += 8 + size + (size & 1))
            {
                string chunk = Encoding.ASCII.GetString(data, at, 4);
                size = BitConverter.ToInt32(data, at + 4);
                if (chunk == "fmt " && at + 24 <= data.Length)
                {
                    channels = BitConverter.ToInt16(data, at + 10);
                    frequency = BitConverter.ToInt32(data, at + 12);
                    bits = BitConverter.ToInt16(data, at + 22);
                }
                else if (chunk == "data")
                    samples = size / Math.Max(1, channels * bits / 8);
                else if (chunk == "LIST" && size >= 4 && Encoding.ASCII.GetString(data, at + 8, 4) == "INFO")
                {
                    for (int entry = at + 12, length; entry + 8 <= at + 8 + size; entry += 8 + length + (length & 1))
                    {
                        length = BitConverter.ToInt32(data, entry + 4);
                        if (Encoding.ASCII.GetString(data, entry, 4) == "INAM")
                            name = Encoding.UTF8.GetString(data, entry + 8, length).TrimEnd('\0');
                    }
                }
            }
            return samples < 0 ? null : AudioClip.Create(name, samples, channels, frequency, false);
        }

        Object Make(string name, Type type)
        {
            if (type == null)
                type = typeof(Object);
            string last = string.IsNullOrEmpty(name) ? assetName : Path.GetFileNameWithoutExtension(name.Replace('\\', '/'));
            if (Scriptable() != null)
                return type.IsInstanceOfType(scriptable) && (string.IsNullOrEmpty(name) || scriptable.name == last) ? scriptable : null;
            if (!string.IsNullOrEmpty(name) && (type == typeof(TextAsset) || type == typeof(Object)))
            {
                TextAsset named = Texts().Find(t => t.name == last);
                if (named != null)
                    return named;
            }
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                foreach (GameObject prefab in Prefabs())
                {
                    if (string.IsNullOrEmpty(name) || prefab.name == last)
                        return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
                }
                if (Prefabs().Count > 0 || type != typeof(Object))
                    return null;
            }
            if (type == typeof(Object) || typeof(AudioClip).IsAssignableFrom(type))
            {
                AudioClip clip = Clip(last);
                if (clip != null)
                    return clip;
            }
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

        /// <summary>
        /// The asset is made during this call, and the request is done at once in this stub. Unity
        /// loads the asset asynchronously.
        /// </summary>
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
            List<T> assets = new List<T>();
            foreach (Object o in LoadAllAssets(typeof(T)))
            {
                if (o is T)
                    assets.Add((T)o);
            }
            return assets.ToArray();
        }

        public Object[] LoadAllAssets(Type type)
        {
            if ((type == typeof(GameObject) || type == typeof(Object)) && Prefabs().Count > 0)
            {
                List<Object> all = new List<Object>(Prefabs());
                if (type == typeof(Object))
                    all.AddRange(Texts());
                return all.ToArray();
            }
            Object asset = Make(null, type);
            return asset == null ? new Object[0] : new[] { asset };
        }

        /// <summary>
        /// In this stub, any name gives true whenever the bundle holds bytes. Unity gives true only
        /// for the name of an asset in the bundle.
        /// </summary>
        public bool Contains(string name)
        {
            return data.Length > 0;
        }

        /// <summary>
        /// This stub gives at most one name, the file name or "asset", even when the bytes describe
        /// several prefabs or text assets. Unity lists every asset in the bundle.
        /// </summary>
        public string[] GetAllAssetNames()
        {
            return data.Length > 0 ? new[] { string.IsNullOrEmpty(assetName) ? "asset" : assetName } : new string[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            // unloadAllLoadedObjects is ignored in this stub. Only the bytes are dropped and the
            // bundle is marked destroyed, so assets already returned stay as they are. Unity, when
            // given true, destroys those assets too.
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

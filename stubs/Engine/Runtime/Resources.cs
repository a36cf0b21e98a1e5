// Stand-in for UnityEngine.Resources (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        // Every Resources folder of the game, searched in order.
        public static List<string> Roots = DefaultRoots();

        // How many elements a synthesized prefab puts in a list of components or GameObjects.
        public static int DefaultListCount = 0;

        static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
        static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp" };
        static readonly string[] AudioExtensions = { ".mp3", ".wav", ".ogg", ".aif", ".aiff" };
        const int MaxSynthesizedObjects = 4000;

        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, Type> componentTypes;
        static int componentTypesAssemblyCount = -1;
        static int synthesizedObjects;

        // ---- loading ----

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Unlike Unity, which returns null when no asset sits at the path, this stub answers a
        /// GameObject or Component request, or a plain Object request that matches no text, image
        /// or audio file, with a synthesized prefab. Most other Object types get a constructed
        /// placeholder whether or not a file exists; only text assets and ScriptableObjects need a
        /// real file.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || systemTypeInstance == null)
                return null;
            path = Normalize(path);
            Type type = systemTypeInstance;
            if (type == typeof(GameObject))
                return LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = LoadPrefab(path);
                return prefab == null ? null : prefab.GetComponent(type);
            }
            if (type == typeof(TextAsset))
                return LoadText(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                return LoadScriptable(path, type);
            if (type == typeof(Object))
            {
                if (FindFile(path, TextExtensions) != null)
                    return LoadText(path);
                // Image and audio files are never read here. The result is an object built by the
                // type's own constructor and named after the path's last segment, whereas Unity
                // loads the file's contents.
                if (FindFile(path, ImageExtensions) != null)
                    return LoadPlaceholder(path, typeof(Texture2D));
                if (FindFile(path, AudioExtensions) != null)
                    return LoadPlaceholder(path, typeof(AudioClip));
                return LoadPrefab(path);
            }
            if (!typeof(Object).IsAssignableFrom(type))
                return null;
            return LoadPlaceholder(path, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T)))
            {
                T t = o as T;
                if (t != null)
                    result.Add(t);
            }
            return result.ToArray();
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> result = new List<Object>();
            if (path == null || systemTypeInstance == null)
                return result.ToArray();
            path = Normalize(path);
            SortedSet<string> assets = new SortedSet<string>(StringComparer.Ordinal);
            foreach (string root in Roots)
            {
                string dir = path.Length == 0 ? root : Path.Combine(root, path);
                if (!Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    string ext = Path.GetExtension(file).ToLowerInvariant();
                    if (ext == ".cs" || ext == ".meta" || ext.Length == 0)
                        continue;
                    if (!Fits(ext, systemTypeInstance))
                        continue;
                    string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
                    assets.Add(relative.Substring(0, relative.Length - ext.Length));
                }
            }
            foreach (string asset in assets)
            {
                Object o = Load(asset, systemTypeInstance);
                if (o != null)
                    result.Add(o);
            }
            return result.ToArray();
        }

        static bool Fits(string ext, Type type)
        {
            bool text = Array.IndexOf(TextExtensions, ext) >= 0;
            bool image = Array.IndexOf(ImageExtensions, ext) >= 0;
            bool audio = Array.IndexOf(AudioExtensions, ext) >= 0;
            bool prefab = ext == ".prefab";
            if (type == typeof(Object))
                return text || image || audio || prefab;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                return prefab;
            if (type == typeof(TextAsset))
                return text;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                return ext == ".json" || ext == ".asset";
            if (typeof(AudioClip).IsAssignableFrom(type))
                return audio;
            return image;
        }

        /// <summary>
        /// The load runs at once inside this call, and the request is built around its finished
        /// result, unlike Unity, where a request completes over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest(Load(path, typeof(T)));
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest(Load(path, typeof(Object)));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest(Load(path, type));
        }

        /// <summary>
        /// Unloads nothing in this stub, unlike Unity, which frees loaded assets that nothing
        /// refers to any longer.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(true);
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
                return;
            }
            // Here unloading only drops the cache entries that hold the object, so the object
            // itself stays usable and the next Load of its path builds a new one. Unity instead
            // frees the asset's memory and reads it again from disk when it is next used.
            Forget(assetToUnload);
        }

        // ---- cache ----

        internal static void Forget(Object obj)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> pair in cache)
            {
                if (ReferenceEquals(pair.Value, obj))
                    keys.Add(pair.Key);
            }
            foreach (string key in keys)
                cache.Remove(key);
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }

        static bool TryCached(string key, out Object value)
        {
            if (cache.TryGetValue(key, out value) && !value.isDestroyed)
                return true;
            value = null;
            return false;
        }

        // ---- files ----

        static string Normalize(string path)
        {
            return path.Trim().Replace('\\', '/').Trim('/');
        }

        static string LastSegment(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        static string FindFile(string path, string[] extensions)
        {
            if (path.Length == 0)
                return null;
            foreach (string root in Roots)
            {
                foreach (string ext in extensions)
                {
                    string file = Path.Combine(root, path + ext);
                    if (File.Exists(file))
                        return file;
                }
            }
            return null;
        }

        static List<string> DefaultRoots()
        {
            List<string> roots = new List<string>();
            string src = Environment.GetEnvironmentVariable("GAME_SRC");
            if (string.IsNullOrEmpty(src))
                src = FindSrc(AppContext.BaseDirectory) ?? FindSrc(Directory.GetCurrentDirectory());
            if (string.IsNullOrEmpty(src) || !Directory.Exists(src))
                return roots;
            CollectResourceFolders(Path.GetFullPath(src), roots);
            roots.Sort(StringComparer.Ordinal);
            return roots;
        }

        static string FindSrc(string start)
        {
            if (string.IsNullOrEmpty(start))
                return null;
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj")))
                    return Path.Combine(d.FullName, "src");
            }
            return null;
        }

        static void CollectResourceFolders(string dir, List<string> roots)
        {
            string[] subdirs;
            try
            {
                subdirs = Directory.GetDirectories(dir);
            }
            catch (Exception)
            {
                return;
            }
            foreach (string sub in subdirs)
            {
                string name = Path.GetFileName(sub);
                if (name == "bin" || name == "obj" || name.StartsWith("."))
                    continue;
                if (name == "Resources")
                    roots.Add(sub);
                CollectResourceFolders(sub, roots);
            }
        }

        // ---- text and scriptable objects ----

        static Object LoadText(string path)
        {
            string key = "text|" + path;
            Object cached;
            if (TryCached(key, out cached))
                return cached;
            string file = FindFile(path, TextExtensions);
            if (file == null)
                return null;
            TextAsset asset = file.EndsWith(".bytes", StringComparison.OrdinalIgnoreCase)
                ? new TextAsset(File.ReadAllBytes(file))
                : new TextAsset(File.ReadAllText(file));
            asset.name = LastSegment(path);
            cache[key] = asset;
            return asset;
        }

        static Object LoadScriptable(string path, Type type)
        {
            if (type.IsAbstract)
                return null;
            string key = "asset|" + type.FullName + "|" + path;
            Object cached;
            if (TryCached(key, out cached))
                return cached;
            // A ScriptableObject is read from a .json file of its field values at the path, not
            // from the .asset file Unity would load, so a path with only an .asset file gives null
            // here. Object fields in that JSON are strings that are loaded again as Resources
            // paths.
            string file = FindFile(path, new[] { ".json" });
            if (file == null)
                return null;
            Object instance = ScriptableFromJson(File.ReadAllText(file), type, LastSegment(path));
            cache[key] = instance;
            return instance;
        }

        // A ScriptableObject of the type from the JSON of its fields (a file here, or an asset bundle's bytes, whose "" entry
        // naming the asset names no field).
        internal static Object ScriptableFromJson(string text, Type type, string name)
        {
            Object instance = (Object)FieldSerializer.NewInstance(type);
            instance.name = name;
            try
            {
                JsonDocumentOptions options = new JsonDocumentOptions();
                options.AllowTrailingCommas = true;
                options.CommentHandling = JsonCommentHandling.Skip;
                using (JsonDocument doc = JsonDocument.Parse(text, options))
                {
                    if (doc.RootElement.ValueKind == JsonValueKind.Object)
                        Populate(instance, type, doc.RootElement, 0);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            FieldSerializer.Normalize(instance, type, 0);
            return instance;
        }

        static void Populate(object target, Type type, JsonElement json, int depth)
        {
            foreach (FieldInfo f in FieldSerializer.SerializedFields(type))
            {
                JsonElement value;
                if (!TryProperty(json, f.Name, out value))
                    continue;
                try
                {
                    f.SetValue(target, FromJson(value, f.FieldType, depth + 1));
                }
                catch (Exception e)
                {
                    Debug.LogError("Resources: cannot set " + type.Name + "." + f.Name + ": " + e.Message);
                }
            }
        }

        static bool TryProperty(JsonElement json, string name, out JsonElement value)
        {
            if (json.TryGetProperty(name, out value))
                return true;
            foreach (JsonProperty p in json.EnumerateObject())
            {
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    value = p.Value;
                    return true;
                }
            }
            return false;
        }

        static object FromJson(JsonElement el, Type t, int depth)
        {
            Type underlying = Nullable.GetUnderlyingType(t);
            if (el.ValueKind == JsonValueKind.Null || el.ValueKind == JsonValueKind.Undefined)
            {
                if (t == typeof(string))
                    return "";
                return t.IsValueType && underlying == null ? Activator.CreateInstance(t) : null;
            }
            if (underlying != null)
                return FromJson(el, underlying, depth);
            if (t == typeof(string))
                return el.ValueKind == JsonValueKind.String ? el.GetString() : el.GetRawText();
            if (t == typeof(bool))
            {
                if (el.ValueKind == JsonValueKind.True || el.ValueKind == JsonValueKind.False)
                    return el.GetBoolean();
                if (el.ValueKind == JsonValueKind.Number)
                    return el.GetDouble() != 0;
                string s = el.GetString();
                return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
            }
            if (t.IsEnum)
            {
                if (el.ValueKind == JsonValueKind.Number)
                    return Enum.ToObject(t, el.GetInt64());
                return Enum.Parse(t, el.GetString(), true);
            }
            if (t == typeof(char))
            {
                string s = el.ValueKind == JsonValueKind.String ? el.GetString() : el.GetRawText();
                return s.Length > 0 ? s[0] : '\0';
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (el.ValueKind == JsonValueKind.True)
                    return Convert.ChangeType(1, t);
                if (el.ValueKind == JsonValueKind.False)
                    return Convert.ChangeType(0, t);
                if (el.ValueKind == JsonValueKind.String)
                    return Convert.ChangeType(el.GetString(), t, CultureInfo.InvariantCulture);
                long l;
                if (el.TryGetInt64(out l))
                    return Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
                return Convert.ChangeType(el.GetDouble(), t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray || FieldSerializer.IsList(t))
            {
                Type e = FieldSerializer.ElementType(t);
                List<object> items = new List<object>();
                if (el.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in el.EnumerateArray())
                        items.Add(FromJson(item, e, depth + 1));
                }
                if (t.IsArray)
                {
                    Array array = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(items[i], i);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in items)
                    list.Add(item);
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t))
                return el.ValueKind == JsonValueKind.String ? Load(el.GetString(), t) : null;
            if (el.ValueKind != JsonValueKind.Object || depth > 16)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            object instance = FieldSerializer.NewInstance(t);
            Populate(instance, t, el, depth);
            if (!t.IsValueType)
                FieldSerializer.Normalize(instance, t, depth);
            return instance;
        }

        // ---- art placeholders ----

        static Object LoadPlaceholder(string path, Type type)
        {
            string key = "art|" + type.FullName + "|" + path;
            Object cached;
            if (TryCached(key, out cached))
                return cached;
            Object placeholder = CreatePlaceholder(type, LastSegment(path));
            if (placeholder != null)
                cache[key] = placeholder;
            return placeholder;
        }

        internal static Object CreatePlaceholder(Type type, string name)
        {
            if (type.IsAbstract)
            {
                if (type.IsAssignableFrom(typeof(Texture2D)))
                    type = typeof(Texture2D);
                else
                    return null;
            }
            const BindingFlags Ctors = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Object result = null;
            try
            {
                ConstructorInfo named = type.GetConstructor(Ctors, null, new[] { typeof(string) }, null);
                if (named != null)
                {
                    result = (Object)named.Invoke(new object[] { name });
                }
                else
                {
                    ConstructorInfo plain = type.GetConstructor(Ctors, null, Type.EmptyTypes, null);
                    if (plain != null)
                        result = (Object)plain.Invoke(null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            if (result != null)
                result.name = name;
            return result;
        }

        // ---- prefabs ----

        static GameObject LoadPrefab(string path)
        {
            string key = "prefab|" + path;
            Object cached;
            if (TryCached(key, out cached))
                return (GameObject)cached;
            GameObject prefab = Synthesize(path);
            cache[key] = prefab;
            return prefab;
        }

        /// <summary>
        /// Unity reads the prefab file; this stub builds the prefab instead. It makes a root named
        /// after the path's last segment and, if one exists, adds the component whose class name
        /// matches that segment, with its component fields filled by new children. Whatever a
        /// .prefab.json description adds comes on top. Each call restarts the object count, so one
        /// prefab gets at most 4000 children made for fields.
        /// </summary>
        static GameObject Synthesize(string path)
        {
            string name = LastSegment(path);
            GameObject go = new GameObject(name, false);
            Type type = FindComponentType(name);
            synthesizedObjects = 0;
            Dictionary<string, JsonElement> outer = description;
            description = LoadDescription(path);
            try
            {
                if (type != null)
                    AddSynthesized(go, type, new List<Type>());
                AddDescribedComponents(go, "", new List<Type>());
                AddDescribedChildren(go, "", new List<Type>());
                ApplyDescribedValues(go);
            }
            finally
            {
                description = outer;
            }
            return go;
        }

        // The prefabs an asset bundle's bytes describe: a description (or a list of them) whose root entry names
        // its prefab ("": {"name": ...}); none when the text is no such description.
        internal static List<GameObject> SynthesizeDescribed(string text)
        {
            List<GameObject> prefabs = new List<GameObject>();
            List<Dictionary<string, JsonElement>> descriptions = new List<Dictionary<string, JsonElement>>();
            try
            {
                JsonDocumentOptions options = new JsonDocumentOptions();
                options.AllowTrailingCommas = true;
                options.CommentHandling = JsonCommentHandling.Skip;
                using (JsonDocument doc = JsonDocument.Parse(text, options))
                {
                    if (doc.RootElement.ValueKind == JsonValueKind.Object)
                        descriptions.Add(ParseDescription(doc.RootElement));
                    else if (doc.RootElement.ValueKind == JsonValueKind.Array)
                    {
                        foreach (JsonElement item in doc.RootElement.EnumerateArray())
                        {
                            if (item.ValueKind == JsonValueKind.Object)
                                descriptions.Add(ParseDescription(item));
                        }
                    }
                }
            }
            catch (JsonException)
            {
                return prefabs;
            }
            Dictionary<string, JsonElement> outer = description;
            try
            {
                foreach (Dictionary<string, JsonElement> entries in descriptions)
                {
                    description = entries;
                    JsonElement name;
                    JsonElement textAsset;
                    if (!TryDescribed("", "name", out name) || name.ValueKind != JsonValueKind.String || TryDescribed("", "text", out textAsset)
                        || TryDescribed("", "type", out textAsset))
                        continue;
                    GameObject go = new GameObject(name.GetString(), false);
                    synthesizedObjects = 0;
                    AddDescribedComponents(go, "", new List<Type>());
                    AddDescribedChildren(go, "", new List<Type>());
                    ApplyDescribedValues(go);
                    prefabs.Add(go);
                }
            }
            finally
            {
                description = outer;
            }
            return prefabs;
        }

        // ---- prefab descriptions ----
        // What a prefab holds that its component's field types cannot tell (Unity reads it from the prefab file):
        // "<path>.prefab.json" in a Resources folder, an object keyed by the path of a synthesized child under the
        // prefab root ("" for the root, "field/subField" below it), each entry with any of
        //   "type": the component type of that field's child when it is a subclass of the field's type,
        //   "components": further components on that child (a list item's widget, say),
        //   "count": how many elements a list or array field holds (its children are "field0", "field1", ...),
        //   "at": the path of another object of the prefab the field (or a list's element) refers to, instead of a child of its own,
        //   "values": serialized field values of that object's components (a layout's sizes, an orientation; an engine
        //             component's by Unity's names, a collider's m_IsTrigger),
        //   "children": names of plain child GameObjects of that object no field makes (an animation's named parts).

        static Dictionary<string, JsonElement> description;

        static Dictionary<string, JsonElement> LoadDescription(string path)
        {
            string file = FindFile(path, new[] { ".prefab.json" });
            if (file == null)
                return null;
            Dictionary<string, JsonElement> entries = new Dictionary<string, JsonElement>(StringComparer.Ordinal);
            try
            {
                JsonDocumentOptions options = new JsonDocumentOptions();
                options.AllowTrailingCommas = true;
                options.CommentHandling = JsonCommentHandling.Skip;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
                    entries = ParseDescription(doc.RootElement);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return entries;
        }

        static Dictionary<string, JsonElement> ParseDescription(JsonElement root)
        {
            Dictionary<string, JsonElement> entries = new Dictionary<string, JsonElement>(StringComparer.Ordinal);
            foreach (JsonProperty p in root.EnumerateObject())
                entries[p.Name.Trim('/')] = p.Value.Clone();
            return entries;
        }

        static bool TryDescribed(string childPath, string key, out JsonElement value)
        {
            value = default(JsonElement);
            JsonElement entry;
            return description != null && description.TryGetValue(childPath, out entry)
                && entry.ValueKind == JsonValueKind.Object && entry.TryGetProperty(key, out value);
        }

        static string ChildPath(GameObject parent, string name)
        {
            string result = name;
            for (Transform t = parent.transform; t.parentTransform != null; t = t.parentTransform)
                result = t.gameObject.name + "/" + result;
            return result;
        }

        static string PathOf(GameObject go)
        {
            return go.transform.parentTransform == null ? "" : ChildPath(go.transform.parentTransform.gameObject, go.name);
        }

        static Type DescribedType(string childPath, Type fieldType)
        {
            JsonElement value;
            if (!TryDescribed(childPath, "type", out value) || value.ValueKind != JsonValueKind.String)
                return fieldType;
            Type type = FindComponentType(value.GetString());
            if (type != null && fieldType.IsAssignableFrom(type))
                return type;
            Debug.LogError("Resources: " + childPath + " cannot hold a " + value.GetString());
            return fieldType;
        }

        // A field that refers to an object elsewhere in the prefab ("at": its path under the root, "" for the root)
        // instead of a child of its own: the component of the field's type there, added if the object has none.
        static bool TryDescribedReference(GameObject owner, string fieldName, Type fieldType, List<Type> path, out object value)
        {
            value = null;
            string childPath = ChildPath(owner, fieldName);
            JsonElement at;
            if (!TryDescribed(childPath, "at", out at) || at.ValueKind != JsonValueKind.String)
                return false;
            Transform root = owner.transform;
            while (root.parentTransform != null)
                root = root.parentTransform;
            Transform target = root.Find(at.GetString());
            if (target == null)
            {
                Debug.LogError("Resources: " + childPath + " refers to no object " + at.GetString());
                return true;
            }
            if (fieldType == typeof(GameObject))
                value = target.gameObject;
            else if (fieldType == typeof(Transform))
                value = target;
            else
                value = target.gameObject.GetComponent(fieldType) ?? AddSynthesized(target.gameObject, DescribedType(childPath, fieldType), path);
            return true;
        }

        static void ApplyDescribedValues(GameObject go)
        {
            if (description == null)
                return;
            JsonElement values;
            if (TryDescribed(PathOf(go), "values", out values) && values.ValueKind == JsonValueKind.Object)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour)
                        Populate(c, c.GetType(), values, 0);
                    else
                        PopulateEngine(c, values);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                ApplyDescribedValues(child.gameObject);
        }

        // An engine component's own fields, by the names Unity serializes them under (a collider's m_IsTrigger, a body's
        // m_GravityScale).
        static void PopulateEngine(Component c, JsonElement json)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component) && t.Assembly == FieldSerializer.EngineAssembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    JsonElement value;
                    if (!f.IsInitOnly && json.TryGetProperty(f.Name, out value))
                        f.SetValue(c, FromJson(value, f.FieldType, 1));
                }
            }
        }

        static int DescribedCount(string childPath)
        {
            JsonElement value;
            return TryDescribed(childPath, "count", out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : DefaultListCount;
        }

        static void AddDescribedComponents(GameObject go, string childPath, List<Type> path)
        {
            JsonElement value;
            if (!TryDescribed(childPath, "components", out value) || value.ValueKind != JsonValueKind.Array)
                return;
            foreach (JsonElement item in value.EnumerateArray())
            {
                Type type = item.ValueKind == JsonValueKind.String ? FindComponentType(item.GetString()) : null;
                if (type == null)
                    Debug.LogError("Resources: no component " + item.GetRawText() + " for " + childPath);
                else if (go.GetComponent(type) == null)
                    AddSynthesized(go, type, path);
            }
        }

        static Component AddSynthesized(GameObject go, Type type, List<Type> path)
        {
            int before = go.components.Count;
            Component added = go.AddComponent(type);
            List<Component> fresh = go.components.GetRange(before, go.components.Count - before);
            foreach (Component c in fresh)
            {
                if (!(c is Transform))
                    Fill(c, path);
            }
            return added;
        }

        static void Fill(Component c, List<Type> path)
        {
            Type type = c.GetType();
            if (!(c is MonoBehaviour))
                return;
            if (!path.Contains(type))
            {
                List<Type> sub = new List<Type>(path);
                sub.Add(type);
                foreach (FieldInfo f in FieldSerializer.SerializedFields(type))
                {
                    Type ft = f.FieldType;
                    JsonElement asObject;
                    if (ft == typeof(Object) && (TryDescribed(ChildPath(c.gameObject, f.Name), "components", out asObject) || TryDescribed(ChildPath(c.gameObject, f.Name), "at", out asObject)))
                        ft = typeof(GameObject); // an asset field that the description makes an object of the prefab
                    int count = (ft.IsArray || FieldSerializer.IsList(ft)) ? DescribedCount(ChildPath(c.gameObject, f.Name)) : 0;
                    // a set value stays, but for a list the class starts empty where the prefab holds elements
                    object set = f.GetValue(c);
                    if (!ReferenceEquals(set, null) && !(count > 0 && set is IList && ((IList)set).Count == 0))
                        continue;
                    object described;
                    if (IsFillable(ft) && TryDescribedReference(c.gameObject, f.Name, ft, sub, out described))
                    {
                        if (described != null)
                            f.SetValue(c, described);
                    }
                    else if (IsFillable(ft))
                    {
                        object value = MakeChild(c.gameObject, f.Name, ft, sub);
                        if (value != null)
                            f.SetValue(c, value);
                    }
                    else if (count > 0 && IsFillable(FieldSerializer.ElementType(ft)))
                    {
                        Type e = FieldSerializer.ElementType(ft);
                        List<object> items = new List<object>();
                        for (int i = 0; i < count; i++)
                        {
                            object item;
                            if (!TryDescribedReference(c.gameObject, f.Name + i, e, sub, out item))
                                item = MakeChild(c.gameObject, f.Name + i, e, sub);
                            if (item != null)
                                items.Add(item);
                        }
                        if (ft.IsArray)
                        {
                            Array array = Array.CreateInstance(e, items.Count);
                            for (int i = 0; i < items.Count; i++)
                                array.SetValue(items[i], i);
                            f.SetValue(c, array);
                        }
                        else
                        {
                            IList list = (IList)Activator.CreateInstance(ft);
                            foreach (object item in items)
                                list.Add(item);
                            f.SetValue(c, list);
                        }
                    }
                }
            }
            FieldSerializer.Normalize(c, type, 0);
        }

        static bool IsFillable(Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Transform))
                return true;
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition)
                return false;
            return t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        static object MakeChild(GameObject parent, string name, Type type, List<Type> path)
        {
            if (synthesizedObjects >= MaxSynthesizedObjects)
                return null;
            synthesizedObjects++;
            GameObject child = new GameObject(name, false);
            child.transform.parentTransform = parent.transform;
            parent.transform.children.Add(child.transform);
            string childPath = PathOf(child);
            object result;
            if (type == typeof(GameObject))
                result = child;
            else if (type == typeof(Transform))
                result = child.transform;
            else
                result = AddSynthesized(child, DescribedType(childPath, type), path);
            AddDescribedComponents(child, childPath, path);
            AddDescribedChildren(child, childPath, path);
            return result;
        }

        static void AddDescribedChildren(GameObject go, string childPath, List<Type> path)
        {
            JsonElement value;
            if (!TryDescribed(childPath, "children", out value) || value.ValueKind != JsonValueKind.Array)
                return;
            foreach (JsonElement item in value.EnumerateArray())
            {
                if (item.ValueKind != JsonValueKind.String || go.transform.Find(item.GetString()) != null)
                    continue;
                GameObject child = new GameObject(item.GetString(), false);
                child.transform.parentTransform = go.transform;
                go.transform.children.Add(child.transform);
                string sub = PathOf(child);
                AddDescribedComponents(child, sub, path);
                AddDescribedChildren(child, sub, path);
            }
        }

        static Type FindComponentType(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (componentTypes == null || componentTypesAssemblyCount != assemblies.Length)
            {
                try
                {
                    Assembly.Load(new AssemblyName("Assembly-CSharp"));
                }
                catch (Exception)
                {
                }
                assemblies = AppDomain.CurrentDomain.GetAssemblies();
                componentTypes = BuildComponentTypes(assemblies);
                componentTypesAssemblyCount = assemblies.Length;
            }
            Type type;
            return componentTypes.TryGetValue(name, out type) ? type : null;
        }

        static Dictionary<string, Type> BuildComponentTypes(Assembly[] assemblies)
        {
            List<Assembly> ordered = new List<Assembly>();
            foreach (Assembly a in assemblies)
            {
                if (a.GetName().Name == "Assembly-CSharp")
                    ordered.Insert(0, a);
                else if (!a.IsDynamic)
                    ordered.Add(a);
            }
            Dictionary<string, Type> map = new Dictionary<string, Type>();
            foreach (Assembly a in ordered)
            {
                string an = a.GetName().Name;
                if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an == "netstandard")
                    continue;
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                List<Type> candidates = new List<Type>();
                foreach (Type t in types)
                {
                    if (t != null && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(Component).IsAssignableFrom(t))
                        candidates.Add(t);
                }
                candidates.Sort((x, y) =>
                {
                    int c = x.IsNested.CompareTo(y.IsNested);
                    if (c != 0)
                        return c;
                    c = (x.Namespace != null).CompareTo(y.Namespace != null);
                    return c != 0 ? c : string.CompareOrdinal(x.FullName, y.FullName);
                });
                foreach (Type t in candidates)
                {
                    if (!map.ContainsKey(t.Name))
                        map[t.Name] = t;
                }
            }
            return map;
        }
    }
}

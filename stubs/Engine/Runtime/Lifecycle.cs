// Stand-in for the Unity engine's scene bookkeeping and component lifecycle (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The live scene: every GameObject and Behaviour that is not a template, in creation order.
    internal static class SceneRegistry
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();

        internal static void Add(GameObject go)
        {
            objects.Add(go);
        }

        internal static void AddBehaviour(Behaviour b)
        {
            behaviours.Add(b);
        }

        internal static GameObject[] Snapshot()
        {
            return objects.ToArray();
        }

        internal static Behaviour[] Behaviours()
        {
            return behaviours.ToArray();
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.isDestroyed && go.transform.parentTransform == null)
                    roots.Add(go);
            }
            return roots;
        }

        internal static void Compact()
        {
            objects.RemoveAll(g => g.isDestroyed);
            behaviours.RemoveAll(b => b.isDestroyed);
        }

        internal static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
        }

        internal static string PathOf(GameObject go)
        {
            List<string> parts = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parentTransform)
                parts.Add(t.gameObject.name);
            parts.Reverse();
            return string.Join("/", parts);
        }

        // The first active GameObject (or the one after skip others), depth first from the scene roots, whose path
        // ends with the given path (compared on '/' boundaries); a leading '/' asks for a path from a root.
        internal static GameObject FindActiveByPath(string target, int skip = 0)
        {
            bool absolute = target.StartsWith("/");
            string[] parts = target.Trim('/').Split('/');
            if (parts.Length == 0 || (parts.Length == 1 && parts[0].Length == 0))
                return null;
            foreach (GameObject root in Roots())
            {
                GameObject found = FindIn(root, parts, absolute, ref skip);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string[] parts, bool absolute, ref int skip)
        {
            if (go.isDestroyed || !go.activeInHierarchy)
                return null;
            if (Matches(go, parts, absolute) && skip-- == 0)
                return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                GameObject found = FindIn(child.gameObject, parts, absolute, ref skip);
                if (found != null)
                    return found;
            }
            return null;
        }

        static bool Matches(GameObject go, string[] parts, bool absolute)
        {
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                    return false;
                t = t.parentTransform;
            }
            return !absolute || t == null;
        }
    }

    internal static class Lifecycle
    {
        [ThreadStatic] internal static GameObject PendingGameObject;

        static readonly Dictionary<Type, Type[]> requiredCache = new Dictionary<Type, Type[]>();

        internal static Component CreateComponent(Type type, GameObject go)
        {
            GameObject previous = PendingGameObject;
            PendingGameObject = go;
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            finally
            {
                PendingGameObject = previous;
            }
        }

        internal static void Attach(Component c, GameObject go)
        {
            c.gameObject = go;
            go.components.Add(c);
        }

        // [RequireComponent(typeof(X))] on the type or its bases, read without depending on the attribute's field names.
        internal static Type[] RequiredComponents(Type type)
        {
            Type[] result;
            if (requiredCache.TryGetValue(type, out result))
                return result;
            List<Type> list = new List<Type>();
            foreach (object attr in type.GetCustomAttributes(true))
            {
                Type at = attr.GetType();
                if (at.Name != "RequireComponent" && at.Name != "RequireComponentAttribute")
                    continue;
                foreach (FieldInfo f in at.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.FieldType == typeof(Type))
                        AddRequired(list, f.GetValue(attr) as Type);
                }
                foreach (PropertyInfo p in at.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (p.PropertyType == typeof(Type) && p.GetIndexParameters().Length == 0)
                        AddRequired(list, p.GetValue(attr) as Type);
                }
            }
            result = list.ToArray();
            requiredCache[type] = result;
            return result;
        }

        static void AddRequired(List<Type> list, Type t)
        {
            if (t != null && typeof(Component).IsAssignableFrom(t) && !list.Contains(t))
                list.Add(t);
        }

        internal static void ComponentAdded(Behaviour b)
        {
            SceneRegistry.AddBehaviour(b);
            if (b.gameObject.activeInHierarchy)
                Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.isDestroyed)
                return;
            if (!b.awakened)
            {
                b.awakened = true;
                Messages.Call(b, Messages.Kind.Awake);
            }
            if (b.enabledFlag && !b.live && !b.isDestroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Messages.Call(b, Messages.Kind.OnEnable);
            }
        }

        // Called when go has just become active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            if (go.isDestroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                Behaviour b = c as Behaviour;
                if (b != null)
                    Wake(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (child.gameObject.activeSelfFlag)
                    Activate(child.gameObject);
            }
        }

        // Called when go has just become inactive in the hierarchy.
        internal static void Deactivate(GameObject go)
        {
            if (go.isDestroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.live)
                {
                    b.live = false;
                    Messages.Call(b, Messages.Kind.OnDisable);
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelfFlag)
                    Deactivate(child.gameObject);
            }
        }

        // Puts a finished template hierarchy into the scene and wakes what is active.
        internal static void BringIntoScene(GameObject root)
        {
            Register(root);
            if (root.activeInHierarchy)
                Activate(root);
        }

        static void Register(GameObject go)
        {
            go.inScene = true;
            SceneRegistry.Add(go);
            foreach (Component c in go.components)
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                    SceneRegistry.AddBehaviour(b);
            }
            foreach (Transform child in go.transform.children)
                Register(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.isDestroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.isDestroyed = true;
            Resources.Forget(obj);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy)
                Deactivate(go);
            DestroyTree(go);
            Transform t = go.transform;
            if (t.parentTransform != null)
            {
                t.parentTransform.children.Remove(t);
                t.parentTransform = null;
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.isDestroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && go.inScene && b.awakened && !b.isDestroyed)
                    Messages.Call(b, Messages.Kind.OnDestroy);
            }
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb, null);
                }
                Behaviour b = c as Behaviour;
                if (b != null)
                    b.live = false;
                c.isDestroyed = true;
            }
            go.isDestroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            // Destroying a Transform is silently ignored here; Unity logs an error and keeps the
            // Transform.
            if (c is Transform)
                return;
            Behaviour b = c as Behaviour;
            GameObject go = c.gameObject;
            bool inScene = go != null && go.inScene;
            if (b != null && inScene)
            {
                if (b.live)
                {
                    b.live = false;
                    Messages.Call(b, Messages.Kind.OnDisable);
                }
                if (b.awakened)
                    Messages.Call(b, Messages.Kind.OnDestroy);
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
            if (go != null)
                go.components.Remove(c);
            c.isDestroyed = true;
        }
    }

    // Unity messages and SendMessage targets, found by reflection on public or private methods.
    internal static class Messages
    {
        internal enum Kind
        {
            Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit, Count
        }

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, MethodInfo[]> cache = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<string, MethodInfo> namedCache = new Dictionary<string, MethodInfo>();

        static MethodInfo[] For(Type type)
        {
            MethodInfo[] methods;
            if (cache.TryGetValue(type, out methods))
                return methods;
            methods = new MethodInfo[(int)Kind.Count];
            for (int k = 0; k < (int)Kind.Count; k++)
            {
                Kind kind = (Kind)k;
                Type wanted = kind == Kind.OnApplicationPause ? typeof(bool) : null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    MethodInfo found = null;
                    foreach (MethodInfo m in t.GetMethods(Declared))
                    {
                        if (m.Name != kind.ToString() || m.IsGenericMethodDefinition)
                            continue;
                        ParameterInfo[] ps = m.GetParameters();
                        if (wanted == null ? ps.Length == 0 : (ps.Length == 1 && ps[0].ParameterType == wanted))
                        {
                            found = m;
                            break;
                        }
                    }
                    if (found != null)
                    {
                        methods[k] = found;
                        break;
                    }
                }
            }
            cache[type] = methods;
            return methods;
        }

        internal static bool Has(Behaviour b, Kind kind)
        {
            return For(b.GetType())[(int)kind] != null;
        }

        internal static void Call(Behaviour b, Kind kind)
        {
            Call(b, kind, null);
        }

        internal static void Call(Behaviour b, Kind kind, object argument)
        {
            MethodInfo m = For(b.GetType())[(int)kind];
            if (m == null)
                return;
            object result = Invoke(b, m, argument == null ? null : new object[] { argument });
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = b as MonoBehaviour;
            // Any message kind whose method returns an IEnumerator is run as a coroutine here;
            // Unity does this for Start but not for Awake or the per-frame update messages.
            if (routine != null && mb != null)
                Coroutines.Start(mb, routine, kind.ToString());
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // A method named name taking no argument, or one argument that accepts value.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            string key = type.AssemblyQualifiedName + "|" + name + "|" + (value == null ? "-" : value.GetType().FullName);
            MethodInfo cached;
            if (namedCache.TryGetValue(key, out cached))
                return cached;
            MethodInfo noArg = null;
            MethodInfo oneArg = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && noArg == null)
                        noArg = m;
                    else if (ps.Length == 1 && oneArg == null && Accepts(ps[0].ParameterType, value))
                        oneArg = m;
                }
                if (noArg != null || oneArg != null)
                    break;
            }
            MethodInfo result = value != null ? (oneArg ?? noArg) : (noArg ?? oneArg);
            namedCache[key] = result;
            return result;
        }

        static bool Accepts(Type parameter, object value)
        {
            if (value == null)
                return !parameter.IsValueType || Nullable.GetUnderlyingType(parameter) != null;
            return parameter.IsInstanceOfType(value);
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.isDestroyed)
                    continue;
                MethodInfo m = FindMethod(mb.GetType(), name, value);
                if (m == null)
                    continue;
                received = true;
                Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            return received;
        }
    }
}

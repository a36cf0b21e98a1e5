// Stand-in for UnityEngine.GameObject (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool activeSelfFlag = true;
        Transform transformComponent;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            if (components == null)
                return;
            foreach (Type t in components)
                AddComponent(t);
        }

        internal GameObject(string name, bool liveInScene)
        {
            this.name = name;
            transformComponent = new Transform();
            transformComponent.gameObject = this;
            this.components.Add(transformComponent);
            if (liveInScene)
            {
                inScene = true;
                SceneRegistry.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get { return inScene && !isDestroyed && ActiveInTree; }
        }

        // Active through the parent chain, whether or not the object is in the scene.
        internal bool ActiveInTree
        {
            get
            {
                Transform t = transformComponent;
                while (t != null)
                {
                    if (!t.gameObject.activeSelfFlag)
                        return false;
                    t = t.parentTransform;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || isDestroyed)
                return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                if (now)
                    Lifecycle.Activate(this);
                else
                    Lifecycle.Deactivate(this);
            }
        }

        public string tag
        {
            get { return tagValue; }
            // Any string is stored here, and null or empty becomes "Untagged"; Unity rejects a tag
            // that is not defined in the project's tag list with an error.
            set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag)
        {
            // This is a plain string comparison, so a tag that is not defined simply gives false
            // here; Unity reports an error for an undefined tag.
            return tagValue == tag;
        }

        /// <summary>
        /// Any int is kept as the layer here; Unity takes only layers 0 to 31 and logs an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a concrete component type.");
                return null;
            }
            if (componentType == typeof(Transform))
                return transformComponent;
            foreach (Type required in Lifecycle.RequiredComponents(componentType))
            {
                if (required != componentType && GetComponent(required) == null && !required.IsAbstract)
                    AddComponent(required);
            }
            Component c = Lifecycle.CreateComponent(componentType, this);
            if (c == null)
                return null;
            Lifecycle.Attach(c, this);
            if (inScene && c is Behaviour)
                Lifecycle.ComponentAdded((Behaviour)c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            if (type == null)
                return null;
            foreach (Component c in components)
            {
                if (!c.isDestroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.isDestroyed)
                    continue;
                Type t = c.GetType();
                if (t.Name == type || t.FullName == type)
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.isDestroyed && c is T)
                    list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
            {
                if (!c.isDestroyed && type.IsInstanceOfType(c))
                    list.Add(c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, type, includeInactive, true, found, true);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, typeof(T), includeInactive, true, found, false);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
                result[i] = (T)(object)found[i];
            return result;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, type, includeInactive, true, found, false);
            return found.ToArray();
        }

        static bool CollectInChildren(GameObject go, Type type, bool includeInactive, bool isStart, List<Component> found, bool firstOnly)
        {
            if (go.isDestroyed)
                return false;
            if (!includeInactive)
            {
                bool active = isStart ? go.ActiveInTree : go.activeSelfFlag;
                if (!active)
                    return false;
            }
            foreach (Component c in go.components)
            {
                if (!c.isDestroyed && type.IsInstanceOfType(c))
                {
                    found.Add(c);
                    if (firstOnly)
                        return true;
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (CollectInChildren(child.gameObject, type, includeInactive, false, found, firstOnly) && firstOnly)
                    return true;
            }
            return false;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            Component[] all = GetComponentsInParent(type, false);
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            Component[] all = GetComponentsInParent(typeof(T), includeInactive);
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
                result[i] = (T)(object)all[i];
            return result;
        }

        public Component[] GetComponentsInParent(Type type)
        {
            return GetComponentsInParent(type, false);
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                GameObject go = t.gameObject;
                if (!includeInactive && !go.ActiveInTree)
                    continue;
                foreach (Component c in go.components)
                {
                    if (!c.isDestroyed && type.IsInstanceOfType(c))
                        found.Add(c);
                }
            }
            return found.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName)
        {
            SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (t.gameObject.activeInHierarchy || t == transform)
                    received |= Messages.Send(t.gameObject, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(this, methodName, parameter, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(GameObject go, string methodName, object parameter, bool isStart)
        {
            if (go.isDestroyed || (!isStart && !go.activeSelfFlag))
                return false;
            bool received = Messages.Send(go, methodName, parameter);
            foreach (Transform child in go.transform.children.ToArray())
                received |= Broadcast(child.gameObject, methodName, parameter, false);
            return received;
        }

        // ---- finding ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return SceneRegistry.FindActiveByPath(name);
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in SceneRegistry.Snapshot())
            {
                // A tag that is not defined just gives null here, while Unity throws a
                // UnityException for it.
                if (!go.isDestroyed && go.activeInHierarchy && go.tagValue == tag)
                    return go;
            }
            return null;
        }
    }
}

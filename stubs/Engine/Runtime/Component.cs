// Stand-in for UnityEngine.Component (Unity engine).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject attachedTo;

        public Component()
        {
            attachedTo = Lifecycle.PendingGameObject;
        }

        public GameObject gameObject
        {
            get { return attachedTo; }
            internal set { attachedTo = value; }
        }

        public Transform transform
        {
            get { return attachedTo == null ? null : attachedTo.transform; }
        }

        internal override string GetObjectName()
        {
            return attachedTo == null ? base.GetObjectName() : attachedTo.name;
        }

        internal override void SetObjectName(string value)
        {
            if (attachedTo == null)
                base.SetObjectName(value);
            else
                attachedTo.name = value;
        }

        public string tag
        {
            get { return attachedTo == null ? "Untagged" : attachedTo.tag; }
            set { if (attachedTo != null) attachedTo.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return attachedTo != null && attachedTo.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return attachedTo == null ? default(T) : attachedTo.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return attachedTo == null ? null : attachedTo.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return attachedTo == null ? null : attachedTo.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return attachedTo == null ? new T[0] : attachedTo.GetComponents<T>();
        }

        public Component[] GetComponents(Type type)
        {
            return attachedTo == null ? new Component[0] : attachedTo.GetComponents(type);
        }

        public T GetComponentInChildren<T>()
        {
            return attachedTo == null ? default(T) : attachedTo.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return attachedTo == null ? default(T) : attachedTo.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type t)
        {
            return attachedTo == null ? null : attachedTo.GetComponentInChildren(t, false);
        }

        public Component GetComponentInChildren(Type t, bool includeInactive)
        {
            return attachedTo == null ? null : attachedTo.GetComponentInChildren(t, includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return attachedTo == null ? new T[0] : attachedTo.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return attachedTo == null ? new T[0] : attachedTo.GetComponentsInChildren<T>(includeInactive);
        }

        public Component[] GetComponentsInChildren(Type t)
        {
            return attachedTo == null ? new Component[0] : attachedTo.GetComponentsInChildren(t, false);
        }

        public Component[] GetComponentsInChildren(Type t, bool includeInactive)
        {
            return attachedTo == null ? new Component[0] : attachedTo.GetComponentsInChildren(t, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return attachedTo == null ? default(T) : attachedTo.GetComponentInParent<T>();
        }

        public Component GetComponentInParent(Type t)
        {
            return attachedTo == null ? null : attachedTo.GetComponentInParent(t);
        }

        public T[] GetComponentsInParent<T>()
        {
            return attachedTo == null ? new T[0] : attachedTo.GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return attachedTo == null ? new T[0] : attachedTo.GetComponentsInParent<T>(includeInactive);
        }

        public Component[] GetComponentsInParent(Type t)
        {
            return attachedTo == null ? new Component[0] : attachedTo.GetComponentsInParent(t, false);
        }

        public Component[] GetComponentsInParent(Type t, bool includeInactive)
        {
            return attachedTo == null ? new Component[0] : attachedTo.GetComponentsInParent(t, includeInactive);
        }

        public void SendMessage(string methodName)
        {
            if (attachedTo != null) attachedTo.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            if (attachedTo != null) attachedTo.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            if (attachedTo != null) attachedTo.SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (attachedTo != null) attachedTo.SendMessage(methodName, value, options);
        }

        public void SendMessageUpwards(string methodName)
        {
            if (attachedTo != null) attachedTo.SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            if (attachedTo != null) attachedTo.SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            if (attachedTo != null) attachedTo.SendMessageUpwards(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            if (attachedTo != null) attachedTo.SendMessageUpwards(methodName, value, options);
        }

        public void BroadcastMessage(string methodName)
        {
            if (attachedTo != null) attachedTo.BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            if (attachedTo != null) attachedTo.BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            if (attachedTo != null) attachedTo.BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (attachedTo != null) attachedTo.BroadcastMessage(methodName, parameter, options);
        }
    }
}

// Stand-in for the Unity engine's object cloning behind Object.Instantiate (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component)
                source = ((Component)original).gameObject;
            if (source == null)
                return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(source, map, pairs);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                if (pair.Key is MonoBehaviour)
                    FieldSerializer.CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                else
                    FieldSerializer.CopyEngineFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }

            Transform t = clone.transform;
            Transform st = source.transform;
            if (parent == null)
            {
                if (placed)
                {
                    t.localPosition = position;
                    t.localRotation = rotation;
                }
                else if (st.parentTransform != null)
                {
                    t.localPosition = st.position;
                    t.localRotation = st.rotation;
                }
            }
            else if (placed)
            {
                t.SetParent(parent, false);
                t.position = position;
                t.rotation = rotation;
            }
            else if (instantiateInWorldSpace)
            {
                t.localPosition = st.position;
                t.localRotation = st.rotation;
                t.localScale = st.lossyScale;
                t.SetParent(parent, true);
            }
            else
            {
                t.SetParent(parent, false);
            }

            Lifecycle.BringIntoScene(clone);
            if (original is GameObject)
                return clone;
            Object result;
            return map.TryGetValue(original, out result) ? result : null;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            Transform st = source.transform;
            Transform t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.isDestroyed)
                    continue;
                Component copy = Lifecycle.CreateComponent(c.GetType(), go);
                if (copy == null)
                    continue;
                Lifecycle.Attach(copy, go);
                Behaviour b = c as Behaviour;
                if (b != null)
                    ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.children.ToArray())
            {
                if (child.isDestroyed)
                    continue;
                GameObject childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return go;
        }

        // Assets (ScriptableObjects, materials, textures...): a fresh instance with the same serialized state.
        static Object CloneAsset(Object original)
        {
            Type type = original.GetType();
            Object copy;
            if (type.GetConstructor(Type.EmptyTypes) != null && type.Assembly != FieldSerializer.EngineAssembly)
            {
                copy = (Object)Activator.CreateInstance(type);
                FieldSerializer.CopyFields(original, copy, type, null);
            }
            else
            {
                copy = original.ShallowCopy();
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}

// Stand-in for Unity's Instantiate: clones a whole hierarchy with every component and its field
// values, and points references into the cloned hierarchy (also inside arrays and lists) at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static Object Clone(Object original)
        {
            return Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!Object.Alive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component component)
            {
                source = component.gameObject;
            }
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> copies = new List<Component>();
            GameObject root = CopyTree(source, null, map, copies);
            root.name = source.name + "(Clone)";
            foreach (Component c in copies)
            {
                RemapFields(c, c.GetType(), map, 0);
            }
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            root.m_IsAssetRoot = false;
            if (root.IsLive)
            {
                Engine.Activate(root);
            }
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<Component> copies)
        {
            GameObject go = new GameObject(source.name, parent == null);
            map[source] = go;
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            Transform t = source.transform is RectTransform ? new RectTransform() : new Transform();
            t.m_GameObject = go;
            // Only local position, rotation and scale are copied to the new Transform or
            // RectTransform. Unity's Instantiate also copies a RectTransform's anchors, pivot and
            // size.
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            go.SetTransform(t);
            map[source.transform] = t;
            if (parent != null)
            {
                t.m_Parent = parent.transform;
                parent.transform.m_Children.Add(t);
            }
            for (int i = 1; i < source.m_Components.Count; i++)
            {
                Component original = source.m_Components[i];
                Component copy = (Component)original.ShallowCopy();
                copy.m_GameObject = go;
                copy.m_Awoken = false;
                copy.m_Live = false;
                if (copy is MonoBehaviour mb)
                {
                    mb.m_Started = false;
                }
                go.m_Components.Add(copy);
                map[original] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in source.transform.m_Children)
            {
                CopyTree(child.gameObject, go, map, copies);
            }
            return go;
        }

        static void RemapFields(object target, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly, value-type and string fields are skipped. Every other field
                    // declared below Component is remapped, public or private, whether or not it
                    // is marked for serialization. Unity's Instantiate carries only serialized
                    // fields.
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.IsInitOnly)
                    {
                        continue;
                    }
                    object value = f.GetValue(target);
                    object remapped = Remap(value, map, depth);
                    if (!ReferenceEquals(value, remapped))
                    {
                        f.SetValue(target, remapped);
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || depth > 4)
            {
                return value;
            }
            if (value is Object)
            {
                return map.TryGetValue(value, out object mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map, depth + 1));
                }
                return copy;
            }
            if (type.IsSerializable && !(value is Delegate) && type.IsClass)
            {
                object copy = s_MemberwiseClone.Invoke(value, null);
                RemapFields(copy, type, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}

// Stand-in for the Unity engine: what the engine's loader and Instantiate do with a component's
// fields, and the blank placeholders that stand in for objects the scene held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Copier
    {
        static bool Serializable(Type type)
        {
            return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type);
        }

        /// <summary>Fields the copy takes: a game script's public ones, an engine part's own state.</summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of game scripts are taken here; Unity also serializes and
                    // copies their non-public fields marked with SerializeField.
                    if (engine || f.IsPublic)
                    {
                        yield return f;
                    }
                }
            }
        }

        /// <summary>As the loader does: null public events get an event, null serializable arrays an empty array.</summary>
        internal static void Prepare(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                // Only null events and null arrays of serializable classes get a value here;
                // Unity's loader also gives null strings, other serializable arrays and lists an
                // empty value, and null serializable class fields a new instance.
                if (f.FieldType == typeof(UnityEvent))
                {
                    f.SetValue(c, new UnityEvent());
                }
                else if (f.FieldType.IsArray && Serializable(f.FieldType.GetElementType()))
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
        }

        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component from, Component to)> pairs = new List<(Component, Component)>();
            GameObject copy = Structure(original, map, pairs);
            foreach (var pair in pairs)
            {
                foreach (FieldInfo f in Fields(pair.from.GetType()))
                {
                    object value = Value(f.GetValue(pair.from), f.FieldType, map);
                    if (value != null || f.GetValue(pair.from) == null)
                    {
                        f.SetValue(pair.to, value);
                    }
                }
            }
            return copy;
        }

        static GameObject Structure(GameObject original, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(original.name);
            copy.active = original.active;
            copy.blank = original.blank;
            copy.tag = original.tag;
            map[original] = copy;
            foreach (Component c in original.components)
            {
                Component made;
                if (c is Transform)
                {
                    made = copy.transform;
                    made.transform.localPosition = c.transform.localPosition;
                    made.transform.localScale = c.transform.localScale;
                    made.transform.rotation = c.transform.rotation;
                }
                else
                {
                    made = (Component)Activator.CreateInstance(c.GetType(), true);
                    made.go = copy;
                    copy.components.Add(made);
                    pairs.Add((c, made));
                }
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)made).enabled = b.enabled;
                }
                map[c] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = Structure(child.gameObject, map, pairs);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>The copied value: references inside the copy point at the copies.</summary>
        static object Value(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null || type.IsValueType || value is string)
            {
                return value;
            }
            Object obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            UnityEvent unityEvent = value as UnityEvent;
            if (unityEvent != null)
            {
                UnityEvent made = new UnityEvent();
                foreach (var call in unityEvent.persistent)
                {
                    made.persistent.Add(((Object)Value(call.target, typeof(Object), map), call.method));
                }
                return made;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array made = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    made.SetValue(Value(array.GetValue(i), type.GetElementType(), map), i);
                }
                return made;
            }
            IList list = value as IList;
            if (list != null && type.IsGenericType)
            {
                IList made = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    made.Add(Value(item, type.GetGenericArguments()[0], map));
                }
                return made;
            }
            if (Serializable(type))
            {
                object made = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    f.SetValue(made, Value(f.GetValue(value), f.FieldType, map));
                }
                return made;
            }
            return null;
        }
    }

    /// <summary>
    /// The stand-in's own: blank placeholders. AddComponent on a blank fills each null public field
    /// that holds an engine object with new blanks named after the field.
    /// </summary>
    public static class Blanks
    {
        const int ArrayLength = 20;

        public static GameObject Create(string name, Transform parent, bool active)
        {
            GameObject go = new GameObject(name);
            go.blank = true;
            go.active = active;
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>Marks the component's object blank and fills its null public fields.</summary>
        public static void Fill(Component c)
        {
            c.gameObject.blank = true;
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array array = Array.CreateInstance(f.FieldType.GetElementType(), ArrayLength);
                        for (int i = 0; i < ArrayLength; i++)
                        {
                            array.SetValue(Make(f.FieldType.GetElementType(), f.Name + i, c.transform), i);
                        }
                        f.SetValue(c, array);
                    }
                    else if (typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(c, Make(f.FieldType, f.Name, c.transform));
                    }
                }
            }
        }

        static Object Make(Type type, string name, Transform parent)
        {
            if (type == typeof(GameObject))
            {
                return Create(name, parent, false);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Create(name, parent, true);
                return type == typeof(Transform) ? go.transform : go.AddComponent(type);
            }
            Object made = (Object)Activator.CreateInstance(type, true);
            made.name = name;
            return made;
        }
    }
}

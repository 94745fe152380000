// Stand-in for the Unity engine's prefab handling: view files (the plain text form of the
// prefabs in src/Resources) and Instantiate's copy of an object with its children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A view file: one object a line, two spaces of indent a level of depth, "Name" or
    /// "Name: ComponentType, ComponentType". The name may be followed by the object's tag, layer,
    /// local position and whether it is active, "Name tag=MainCamera layer=9 position=60;0;0
    /// active=false". A component may be followed by the values that the prefab gives its fields,
    /// "ComponentType Field=Value Field=Value": an enum member's name, a number or text, an asset's
    /// Resources path for an asset field, items split by ';' for an array, a list or a vector's
    /// numbers. Lines starting with '#' are comments.
    /// </summary>
    internal static class ViewFile
    {
        public static GameObject Load(string file)
        {
            return PlayerLoop.AsAsset(() => Parse(File.ReadAllLines(file), Path.GetFileNameWithoutExtension(file)));
        }

        private static GameObject Parse(string[] lines, string fileName)
        {
            GameObject root = null;
            var stack = new List<GameObject>();
            foreach (string raw in lines)
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#"))
                    continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                string[] head = (colon < 0 ? line : line.Substring(0, colon)).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var go = new GameObject(string.Join(" ", head.Where(w => !w.Contains('='))));
                foreach (string[] pair in head.Where(w => w.Contains('=')).Select(w => w.Split('=')))
                {
                    if (pair[0] == "layer")
                        go.layer = int.Parse(pair[1]);
                    else if (pair[0] == "tag")
                        go.tag = pair[1];
                    else if (pair[0] == "active")
                        go.SetActiveSilently(bool.Parse(pair[1]));
                    else if (pair[0] == "position")
                        go.transform.localPosition = (Vector3)FieldValue(typeof(Vector3), pair[1]);
                    else
                        throw new InvalidOperationException("View " + fileName + ": no object setting " + pair[0]);
                }
                if (colon >= 0)
                {
                    foreach (string spec in line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                    {
                        string[] words = spec.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Component component = go.AddComponent(FindComponentType(words[0], fileName));
                        foreach (string setting in words.Skip(1))
                        {
                            string[] pair = setting.Split('=');
                            FieldInfo field = null;
                            for (Type t = component.GetType(); field == null && t != null; t = t.BaseType)
                                field = t.GetField(pair[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            field.SetValue(component, FieldValue(field.FieldType, pair[1]));
                        }
                    }
                }
                if (depth == 0)
                {
                    root = go;
                    stack.Clear();
                }
                else
                {
                    go.transform.SetParent(stack[depth - 1].transform, false);
                }
                if (stack.Count > depth)
                    stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
            }
            return root;
        }

        private static object FieldValue(Type type, string text)
        {
            if (type.IsArray)
            {
                string[] items = text.Split(';');
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(FieldValue(type.GetElementType(), items[i]), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (string item in text.Split(';'))
                    list.Add(FieldValue(type.GetGenericArguments()[0], item));
                return list;
            }
            if (type == typeof(Color))
            {
                float[] c = text.Split(';').Select(n => (float)FieldValue(typeof(float), n)).ToArray();
                return new Color(c[0], c[1], c[2], c[3]);
            }
            if (type == typeof(Vector2))
                return (Vector2)(Vector3)FieldValue(typeof(Vector3), text);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(Vector3))
            {
                string[] n = text.Split(';');
                return new Vector3((float)FieldValue(typeof(float), n[0]), (float)FieldValue(typeof(float), n[1]), n.Length > 2 ? (float)FieldValue(typeof(float), n[2]) : 0f);
            }
            if (typeof(Object).IsAssignableFrom(type))
                return Resources.Load(text, type);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static readonly string[] GameAssemblies = { "Assembly-CSharp", "Assembly-CSharp-firstpass" };

        public static Type FindComponentType(string name, string fileName)
        {
            Type type = GameAssemblies.Select(Assembly.Load).Append(typeof(Component).Assembly)
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t));
            if (type == null)
                throw new InvalidOperationException("View " + fileName + ": no component type " + name);
            return type;
        }
    }

    /// <summary>Instantiate's copy: children, components and their serialized fields, with references inside the copy pointed at the copy.</summary>
    internal static class Cloner
    {
        public static Object Clone(Object original)
        {
            if (original is GameObject go)
                return CloneGameObject(go);
            if (original is Component component)
            {
                var clone = CloneGameObject(component.gameObject);
                int index = component.gameObject.components.IndexOf(component);
                return clone.components[index];
            }
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneGameObject(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(original, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            Activate(clone);
            return clone;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { layer = original.layer, tag = original.tag };
            copy.SetActiveSilently(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component cc = PlayerLoop.Construct(c.GetType(), copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentSilently(copy.transform);
            }
            return copy;
        }

        private static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!c.destroyed)
                    PlayerLoop.ComponentAdded(c);
            }
            foreach (Transform child in go.transform.children.ToList())
                Activate(child.gameObject);
        }

        private static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly)
                return false;
            return engineType || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Component).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (IsSerialized(f, engineType) && (engineType || Copyable(value)))
                        f.SetValue(to, CopyValue(value, map, 0));
                }
            }
            if (from is Behaviour b)
                ((Behaviour)to).SetEnabledSilently(b.enabled);
        }

        /// <summary>What the engine serializes: plain values, objects, arrays, lists and [Serializable] classes.</summary>
        private static bool Copyable(object value)
        {
            if (value == null || value is string || value is Object || value is Array || value.GetType().IsValueType)
                return true;
            Type type = value.GetType();
            return (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) || (type.IsSerializable && !(value is Delegate));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in the copy, but Unity's serializer has no null for a field of a
            // [Serializable] class: the clone Instantiate makes gets a new instance there.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (depth > 8)
                return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            // A class without [Serializable] is passed on as the same object, so an array or list
            // of it in the clone holds the original's items. Unity does not serialize such an
            // array or list, so the clone keeps whatever its own field initializer made.
            if (type.IsValueType || !type.IsSerializable)
                return value;
            object clone = Activator.CreateInstance(type, true);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsNotSerialized)
                    f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
            }
            return clone;
        }
    }
}

// Stand-in for the Unity engine (Object.Instantiate); not Unity's code. It copies a GameObject's
// hierarchy as Unity's serializer would and points references inside it at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Rebuilds a GameObject's whole hierarchy as new objects, then fills each new component's
    /// fields from its source and points references inside the hierarchy at the copies. Only after
    /// all fields are set does it restore active states and run activation.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool setPose = false, Vector3 position = default, Quaternion rotation = default)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<GameObject, GameObject>> pairs = new List<KeyValuePair<GameObject, GameObject>>();
            GameObject root = Copy(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var pair in pairs)
            {
                for (int i = 0; i < pair.Key.components.Count; i++)
                    CopyFields(pair.Key.components[i], pair.Value.components[i], map);
            }
            Transform rootTransform = root.transform;
            if (parent == null)
            {
                rootTransform.localPosition = source.transform.position;
                rootTransform.localRotation = source.transform.rotation;
            }
            else
            {
                rootTransform.parentTransform = parent;
                parent.children.Add(rootTransform);
            }
            if (setPose)
            {
                rootTransform.position = position;
                rootTransform.rotation = rotation;
            }
            foreach (var pair in pairs) pair.Value.SetActiveQuiet(pair.Key.activeSelf);
            if (root.activeInHierarchy) PlayerLoop.HierarchyActivation(root, true);
            return map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<GameObject, GameObject>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActiveQuiet(false);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<GameObject, GameObject>(source, copy));
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                PlayerLoop.Register(made);
                map[c] = made;
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                // Fields of types from this engine assembly or the DragonBones namespace are all
                // copied, including private fields without SerializeField. Unity copies only the
                // fields its serializer keeps.
                bool engineType = t.Assembly == engine || t.Namespace == "DragonBones";
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engineType && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType)))
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(Events.UnityEventBase).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            // Nested lists pass this check. A Dictionary passes through its Serializable flag at
            // the next line, and CopyValue then hands the same dictionary to the copy. Unity
            // serializes neither of these.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || t.Assembly == typeof(object).Assembly && !t.IsArray && !(value is IList)) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (t.IsValueType || (t.Attributes & TypeAttributes.Serializable) == 0) return value;
            object made = Activator.CreateInstance(t, true);
            CopyFields(value, made, map);
            return made;
        }
    }
}

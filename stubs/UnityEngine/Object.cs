// Stands in for Unity's Object: a name, and Instantiate, which deep-copies a GameObject tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate makes an empty shell for every object and component of the tree, then fills
    /// every field, so references into the tree go to the copies. Unlike Unity, which copies only
    /// serialized fields, private and non-serialized fields are copied too, and only arrays,
    /// List&lt;T&gt; and UnityEvent are duplicated; any other referenced collection, a Dictionary
    /// for one, is shared by the original and its copy.
    /// </summary>
    public class Object
    {
        internal string objName;

        // A component's name is its GameObject's name, as in Unity.
        public string name
        {
            get { return this is Component c ? c.gameObject.objName : objName; }
            set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        // Copies the whole tree of the GameObject (or of the component's GameObject) with every
        // component; fields that point inside the tree point into the copy, other references are
        // shared. The copy is a scene root named "X(Clone)"; Awake runs on its active behaviours.
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // Unity can copy any Object, such as a Material; this stub throws for anything
                // else.
                throw new ArgumentException("Instantiate: only a GameObject or a Component can be copied here");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var originals = new List<object>();
            MakeCopies(go, map, originals);
            foreach (object o in originals)
            {
                CopyFields(o, map[o], map);
            }

            var copy = (GameObject)map[go];
            copy.objName = go.objName + "(Clone)";
            copy.asset = false;
            copy.destroyed = false;
            Transform t = copy.transform;
            t.parentT = null;
            t.localPosition = go.transform.position;
            t.localRotation = go.transform.rotation;
            foreach (object o in originals)
            {
                if (map[o] is MonoBehaviour mb)
                {
                    mb.awoken = false;
                    mb.started = false;
                }
            }
            Host.Roots.Add(copy);
            Host.AwakeTree(copy);
            return (Object)map[original];
        }

        static void MakeCopies(GameObject go, Dictionary<object, object> map, List<object> originals)
        {
            map[go] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            originals.Add(go);
            foreach (Component c in go.components)
            {
                map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
                originals.Add(c);
            }
            foreach (Transform child in go.transform.children)
            {
                MakeCopies(child.gameObject, map, originals);
            }
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
            {
                return null;
            }
            if (map.TryGetValue(v, out object mapped))
            {
                return mapped;
            }
            if (v is UnityEvent e)
            {
                return e.Copy();
            }
            if (v is Array a)
            {
                var arr = (Array)a.Clone();
                for (int i = 0; i < arr.Length; i++)
                {
                    arr.SetValue(CopyValue(arr.GetValue(i), map), i);
                }
                return arr;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            return v;
        }
    }
}

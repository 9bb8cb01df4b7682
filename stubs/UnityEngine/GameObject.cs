// Stands in for Unity's GameObject: a named node of the scene with components and a Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;
        internal bool asset;       // a registered prefab: outside the scene
        Transform trans;

        public GameObject(string name)
        {
            objName = name;
            // Every object gets a RectTransform here; Unity's new GameObject gets a plain
            // Transform.
            trans = new RectTransform();
            trans.gameObject = this;
            components.Add(trans);
            Host.Roots.Add(this);
        }

        public Transform transform => trans;

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                {
                    return false;
                }
                Transform p = trans.parentT;
                return p == null ? !asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // No OnEnable or OnDisable is sent on this change, unlike Unity, which calls them when
            // an object's active state in the hierarchy changes.
            ActiveChanged(was);
        }

        // Deactivation stops the coroutines of the tree's behaviours; activation runs their Awake.
        internal void ActiveChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was && !now)
            {
                foreach (MonoBehaviour mb in Host.Behaviours(this, false))
                {
                    Coroutine.StopAll(mb);
                }
            }
            else if (!was && now)
            {
                Host.AwakeTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Host.Building)
            {
                Host.Awake(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }
    }
}

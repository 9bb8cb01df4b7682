// Stands in for the Unity player's frame loop and scene loading, and gives the player program and
// the tests their hands on it: scenes, prefabs, frames, taps, keys and a dump of the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static bool Building;       // a scene builder is running: Awake waits for its end
        internal static int Frame;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static bool stepping;
        static bool loading;
        static string pendingScene;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Resources.Load(path) returns asset; a GameObject leaves the scene for good.
        public static void RegisterPrefab(string path, Object asset)
        {
            Resources.Prefabs[path] = asset;
            if (asset is GameObject go)
            {
                go.asset = true;
                if (go.transform.parentT == null)
                {
                    Roots.Remove(go);
                }
            }
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // One frame: Start (first time) then Update of the active, enabled behaviours in tree
        // order, then coroutines, then a scene load asked for during the frame.
        public static void Step()
        {
            try
            {
                stepping = true;
                try
                {
                    Frame++;
                    // Behaviours run in tree order, roots in creation order; Unity promises no
                    // update order between objects.
                    var list = new List<MonoBehaviour>();
                    foreach (GameObject root in Roots.ToArray())
                    {
                        list.AddRange(Behaviours(root, true));
                    }
                    foreach (MonoBehaviour mb in list)
                    {
                        if (Live(mb) && !mb.started)
                        {
                            mb.started = true;
                            mb.Send("Start");
                        }
                    }
                    foreach (MonoBehaviour mb in list)
                    {
                        if (Live(mb) && mb.started)
                        {
                            mb.Send("Update");
                        }
                    }
                    Coroutine.Tick();
                }
                finally
                {
                    stepping = false;
                }
                if (pendingScene != null)
                {
                    LoadScene(TakePending());
                }
            }
            finally
            {
                Input.ClearFrame();
            }
        }

        // Calls OnApplicationQuit on the active behaviours, as Unity does when the player quits.
        public static void Quit()
        {
            foreach (GameObject root in Roots.ToArray())
            {
                foreach (MonoBehaviour mb in Behaviours(root, true))
                {
                    mb.Send("OnApplicationQuit");
                }
            }
        }

        // The first active GameObject whose path (names from the root joined by '/') is path.
        public static GameObject Find(string path)
        {
            foreach (GameObject root in Roots.ToArray())
            {
                GameObject found = Find(root, root.name, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject Find(GameObject go, string goPath, string path)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (goPath == path)
            {
                return go;
            }
            if (!path.StartsWith(goPath + "/"))
            {
                return null;
            }
            foreach (Transform child in go.transform.children)
            {
                GameObject found = Find(child.gameObject, goPath + "/" + child.gameObject.name, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // As Unity's event system on a tap: the pointer down handlers, then the pointer up handlers,
        // then a Button's onClick; an object with none of these gets a mouse press at its screen
        // point for one Step, which Tap runs.
        public static void Tap(GameObject go)
        {
            // Only the tapped object's own components are asked; Unity's event system passes an
            // event up to the nearest parent that handles it.
            var downs = new List<IPointerDownHandler>();
            var ups = new List<IPointerUpHandler>();
            foreach (Component c in go.components.ToArray())
            {
                if (c is IPointerDownHandler d)
                {
                    downs.Add(d);
                }
                if (c is IPointerUpHandler u)
                {
                    ups.Add(u);
                }
            }
            var data = new PointerEventData();
            downs.ForEach(d => d.OnPointerDown(data));
            ups.ForEach(u => u.OnPointerUp(data));
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.Invoke();
                return;
            }
            if (downs.Count + ups.Count > 0)
            {
                return;
            }
            Camera cam = Camera.main;
            Vector3 pos = go.transform.position;
            Input.mousePosition = cam != null ? cam.WorldToScreenPoint(pos) : pos;
            Input.MouseDown = true;
            Step();
        }

        public static void Key(KeyCode key)
        {
            Input.KeysDown.Add(key);
            Step();
        }

        // One line an object, two spaces of indent a level; an inactive object is "name (off)".
        public static string Dump()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in Roots.ToArray())
            {
                Dump(root, 0, sb);
            }
            return sb.ToString();
        }

        static void Dump(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf)
            {
                sb.Append(" (off)\n");
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is Text text)
                {
                    sb.Append(" text=\"").Append((text.text ?? "").Replace("\r", "").Replace("\n", "\\n")).Append('"');
                }
                else if (c is RawImage raw && raw.texture != null)
                {
                    sb.Append(" texture=").Append(raw.texture.name);
                }
                else if (c is Image image)
                {
                    if (image.sprite != null)
                    {
                        sb.Append(" sprite=").Append(image.sprite.name);
                    }
                    sb.Append(" fill=").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                }
                else if (c is Animator anim && anim.State != null)
                {
                    sb.Append(" anim=").Append(anim.State);
                }
            }
            sb.Append('\n');
            foreach (Transform child in go.transform.children)
            {
                Dump(child.gameObject, depth + 1, sb);
            }
        }

        // Forgets everything, for a test that starts again in the same process.
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToArray())
            {
                Destroy(root);
            }
            Roots.Clear();
            Coroutine.Running.Clear();
            scenes.Clear();
            Resources.Clear();
            Input.ClearFrame();
            Input.mousePosition = Vector3.zero;
            AndroidJavaObject.Made.Clear();
            Camera.Made.Clear();
            pendingScene = null;
            Building = stepping = loading = false;
            Frame = 0;
            Random.InitState(0);
        }

        internal static void LoadScene(string name)
        {
            // Outside a frame, a scene build or a load, the scene is replaced at once; Unity's
            // LoadScene finishes only in the next frame.
            if (stepping || Building || loading)
            {
                pendingScene = name;
                return;
            }
            while (name != null)
            {
                if (!scenes.TryGetValue(name, out Action build))
                {
                    Debug.Log("Scene '" + name + "' couldn't be loaded: it was not registered");
                    return;
                }
                foreach (GameObject root in Roots.ToArray())
                {
                    Destroy(root);
                }
                Roots.Clear();
                loading = true;
                try
                {
                    Building = true;
                    try
                    {
                        build();
                    }
                    finally
                    {
                        Building = false;
                    }
                    foreach (GameObject root in Roots.ToArray())
                    {
                        AwakeTree(root);
                    }
                }
                finally
                {
                    loading = false;
                }
                name = TakePending();
            }
        }

        static string TakePending()
        {
            string name = pendingScene;
            pendingScene = null;
            return name;
        }

        /// <summary>
        /// Objects are only marked destroyed; no OnDestroy is sent, unlike Unity, which calls it on
        /// each behaviour when its scene unloads.
        /// </summary>
        static void Destroy(GameObject go)
        {
            foreach (MonoBehaviour mb in Behaviours(go, false))
            {
                Coroutine.StopAll(mb);
            }
            foreach (GameObject g in Tree(go, false))
            {
                g.destroyed = true;
            }
        }

        // Runs Awake on the behaviours of the tree that are active and not yet awake.
        internal static void AwakeTree(GameObject go)
        {
            if (Building)
            {
                return;
            }
            foreach (MonoBehaviour mb in Behaviours(go, true))
            {
                if (!mb.awoken && mb.gameObject.activeInHierarchy)
                {
                    Awake(mb);
                }
            }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            mb.Send("Awake");
        }

        static bool Live(MonoBehaviour mb) => mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        // The scene's objects depth first, roots in creation order; activeOnly skips inactive trees.
        internal static List<GameObject> Tree(bool activeOnly)
        {
            var list = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray())
            {
                list.AddRange(Tree(root, activeOnly));
            }
            return list;
        }

        static List<GameObject> Tree(GameObject go, bool activeOnly)
        {
            var list = new List<GameObject>();
            Collect(go, activeOnly, list);
            return list;
        }

        static void Collect(GameObject go, bool activeOnly, List<GameObject> list)
        {
            if (activeOnly && !go.activeInHierarchy)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, activeOnly, list);
            }
        }

        internal static List<MonoBehaviour> Behaviours(GameObject go, bool activeOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in Tree(go, activeOnly))
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }
    }
}

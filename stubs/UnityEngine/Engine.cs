// Stand-in for Unity's API (the engine's scene, frame loop and messages): written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> toWake = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();
        static string requestedScene;
        internal static string loadedLevel = "";
        // live: scripts are being run by the engine, so Awake happens at once; otherwise (host code,
        // a scene builder) it waits for the builder's end or the next frame.
        static bool live;

        // ---- messages: the method of that name declared on the most derived class that declares one
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            found = Array.Empty<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var list = new List<MethodInfo>();
                foreach (var m in t.GetMethods(Declared)) if (m.Name == name) list.Add(m);
                if (list.Count > 0) { found = list.ToArray(); break; }
            }
            return methodCache[(type, name)] = found;
        }

        internal static MethodInfo Pick(Type type, string name, object value, bool hasValue, out object[] args)
        {
            MethodInfo none = null, one = null;
            foreach (var m in Methods(type, name))
            {
                var p = m.GetParameters();
                if (p.Length == 0) none ??= m;
                else if (p.Length == 1 && one == null && (hasValue
                    ? (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))
                    : p[0].IsOptional)) one = m;
            }
            var use = hasValue ? one ?? none : none ?? one;
            args = use != null && use == one ? new[] { hasValue ? value : one.GetParameters()[0].DefaultValue } : null;
            return use;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Sends a message; a method returning IEnumerator runs as a coroutine.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            var m = Pick(mb.GetType(), name, value, hasValue, out var args);
            if (m == null) return false;
            if (Invoke(m, mb, args) is IEnumerator e) mb.StartCoroutine(e);
            return true;
        }

        // ---- Awake
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || m.awoken || m.destroyed) return;
            // Outside a frame, Awake is only queued until the scene builder ends or the next
            // frame's WakePending runs; Unity calls Awake at once when an active object gets the
            // script through AddComponent or Instantiate.
            if (!live) { if (!toWake.Contains(m)) toWake.Add(m); return; }
            m.awoken = true;
            Send(m, "Awake", null, false);
        }

        internal static void Activated(GameObject g)
        {
            if (!g.inScene || g.destroyed) return;
            foreach (var c in g.components.ToArray()) Wake(c);
        }

        static void WakePending()
        {
            while (toWake.Count > 0)
            {
                var list = toWake.ToArray();
                toWake.Clear();
                foreach (var m in list)
                    if (!m.destroyed && m.owner.inScene && m.owner.activeSelf && !m.owner.destroyed) Wake(m);
            }
        }

        // ---- the frame
        static bool Runs(MonoBehaviour m) =>
            m.awoken && m.enabled && !m.destroyed && !m.dying && !m.owner.dying && m.owner.activeSelf && m.owner.inScene;

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in objects) if (g.activeSelf) foreach (var c in g.components) if (c is MonoBehaviour m) list.Add(m);
            return list;
        }

        static void Phase(string message)
        {
            // Only each object's own activeSelf is tested, not its parents', whereas Unity sends
            // these messages only to objects active in the hierarchy. An exception thrown by a
            // script ends the whole Frame here, while Unity logs it and calls the other scripts.
            foreach (var m in Behaviours()) if (m.started && Runs(m)) Send(m, message, null, false);
        }

        internal static void Frame()
        {
            bool was = live;
            live = true;
            try
            {
                Time.Advance(EngineHost.Step);
                Input.BeginFrame();
                WakePending();
                foreach (var m in Behaviours())
                    if (!m.started && Runs(m)) { m.started = true; Send(m, "Start", null, false); }
                Phase("Update");
                Coroutines.Run();
                Phase("LateUpdate");
                // Animations are advanced after LateUpdate here; Unity updates them between Update
                // and LateUpdate, so LateUpdate can override what they set.
                foreach (var g in objects.ToArray())
                    if (g.activeSelf && !g.destroyed)
                        foreach (var c in g.components.ToArray())
                            if (c is Animation a && a.enabled && !a.destroyed) a.Advance(Time.deltaTime);
                EngineHost.RaiseLateTick();
                while (toDestroy.Count > 0)
                {
                    var list = toDestroy.ToArray();
                    toDestroy.Clear();
                    foreach (var o in list) DestroyNow(o);
                }
                if (requestedScene != null) LoadScene(requestedScene);
            }
            finally { live = was; Input.EndFrame(); }
        }

        // ---- destruction
        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g) foreach (var x in g.Subtree()) x.dying = true;
            else o.dying = true;
            toDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                var all = g.Subtree();
                // Only OnDestroy is sent here; Unity sends OnDisable to enabled behaviours first.
                foreach (var x in all)
                    foreach (var c in x.components.ToArray())
                        if (c is MonoBehaviour m && m.awoken && !m.destroyed) Send(m, "OnDestroy", null, false);
                g.transform.pt?.children.Remove(g.transform);
                g.transform.pt = null;
                foreach (var x in all)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                    Coroutines.StopObject(x);
                }
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity refuses it and logs an
                // error.
                if (c is Transform) return;
                if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy", null, false);
                c.destroyed = true;
                c.owner.components.Remove(c);
                if (c is MonoBehaviour mb) Coroutines.Stop(mb, null);
            }
            else o.destroyed = true;
        }

        // ---- Instantiate: a deep copy; references inside the copied tree point at the copies
        internal static GameObject Clone(GameObject src, bool intoScene, string suffix)
        {
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, null, map);
            root.name = src.name + suffix;
            if (src.transform.pt is object)
            {
                root.transform.lp = src.transform.position;
                root.transform.lr = src.transform.rotation;
                root.transform.ls = src.transform.lossyScale;
            }
            foreach (var copy in map.Values) if (copy is Component c && !(c is Transform)) Remap(c, map);
            if (intoScene)
            {
                var all = root.Subtree();
                foreach (var g in all) { g.inScene = true; objects.Add(g); }
                foreach (var g in all) if (g.activeSelf) Activated(g);
            }
            return root;
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, false) { layer = s.layer, tag = s.tag, activeSelf = s.activeSelf };
            var t = g.transform;
            map[s] = g;
            map[s.transform] = t;
            t.lp = s.transform.lp; t.lr = s.transform.lr; t.ls = s.transform.ls;
            if (parent is object) { t.pt = parent; parent.children.Add(t); }
            foreach (var c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                var k = (Component)c.Copy();
                k.owner = g;
                k.OnCloned();
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in s.transform.children) CloneTree(child.gameObject, t, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    var v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                    else if (v is IList list && ElementIsObject(f.FieldType))
                    {
                        var copy = list is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType());
                        for (int i = 0; i < list.Count; i++)
                        {
                            var item = list[i] is Object e && map.TryGetValue(e, out var n) ? n : list[i];
                            if (copy is Array) copy[i] = item; else copy.Add(item);
                        }
                        f.SetValue(c, copy);
                    }
                }
        }

        static bool ElementIsObject(Type t)
        {
            var e = t.IsArray ? t.GetElementType()
                : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            return e != null && typeof(Object).IsAssignableFrom(e);
        }

        /// <summary>Takes a GameObject and its children out of the scene: a prefab now.</summary>
        internal static void TakeOut(GameObject g)
        {
            foreach (var x in g.Subtree()) x.inScene = false;
            objects.RemoveAll(x => !x.inScene);
        }

        // ---- scenes
        internal static void Request(string name, AsyncOperation op)
        {
            requestedScene = name;
            if (op != null) loadOps.Add(op);
        }

        static bool Kept(GameObject g)
        {
            for (var t = g.transform; t is object; t = t.pt) if (t.owner.kept) return true;
            return false;
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then the scene's builder runs.</summary>
        internal static void LoadScene(string name)
        {
            requestedScene = null;
            var ops = loadOps.ToArray();
            loadOps.Clear();
            foreach (var g in objects.ToArray())
                if (g.transform.pt is null && !g.destroyed && !Kept(g)) DestroyNow(g);
            loadedLevel = name;
            bool was = live;
            try
            {
                live = false;
                // A name with no builder still empties the scene and becomes loadedLevel; for a
                // scene missing from the build settings, Unity logs an error and loads nothing.
                if (scenes.TryGetValue(name, out var build)) build();
                live = true;
                WakePending();
            }
            finally { live = was; }
            foreach (var op in ops) { op.isDone = true; op.progress = 1; }
            EngineHost.RaiseSceneLoaded(name);
        }

        internal static void Clear()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear();
            toWake.Clear();
            toDestroy.Clear();
            loadOps.Clear();
            scenes.Clear();
            requestedScene = null;
            loadedLevel = "";
            Coroutines.Clear();
        }
    }
}

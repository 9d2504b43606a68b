// Stand-in for Unity's API (GameObject, Unity 3.x style activity): written for this project from its callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a game object's components, its own active flag and its entry in Engine.objects, and
    /// sends activity changes to Engine.Activated or Coroutines.StopObject.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept, activeSelf = true;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        /// <summary>Enters the current scene, active.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool enterScene)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            if (enterScene) { inScene = true; Engine.objects.Add(this); }
        }

        /// <summary>The object's own flag (Unity 3.x: a parent's flag is not inherited).</summary>
        public bool active
        {
            get => activeSelf;
            set
            {
                if (activeSelf == value) return;
                activeSelf = value;
                if (value) Engine.Activated(this); else Coroutines.StopObject(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            var all = Subtree();
            foreach (var g in all)
            {
                if (g.activeSelf == state) continue;
                g.activeSelf = state;
                if (!state) Coroutines.StopObject(g);
            }
            if (state) foreach (var g in all) if (g.activeSelf) Engine.Activated(g);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (inScene && activeSelf && !destroyed) Engine.Wake(c);
            return c;
        }

        /// <summary>The first active object of the scene with that name, else null.</summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Engine.objects) if (g.activeSelf && !g.destroyed && g.name == name) return g;
            return null;
        }

        /// <summary>Calls the method on each component that has it; none is no error.</summary>
        public void SendMessage(string methodName) => Send(methodName, null, false);
        /// <summary>
        /// Skips a method that no component has, whereas Unity's SendMessage logs an error by
        /// default when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);

        internal void Send(string methodName, object value, bool hasValue)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) Engine.Send(m, methodName, value, hasValue);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();

        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject>();
            void Walk(GameObject g) { list.Add(g); foreach (var c in g.transform.children) Walk(c.gameObject); }
            Walk(this);
            return list;
        }
    }
}

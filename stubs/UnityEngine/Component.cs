// Stand-in for Unity's API (Component, Behaviour, MonoBehaviour): written for this project from its callers.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        /// <summary>Its GameObject's flag.</summary>
        public bool active { get => owner.active; set => owner.active = value; }
        public Renderer renderer => owner.renderer;
        public Collider collider => owner.collider;
        public Animation animation => owner.animation;
        public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

        // Called on a copy made by Instantiate, to drop state that must not be shared.
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs at once to the first yield, then each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);

        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            var m = Engine.Pick(GetType(), methodName, value, hasValue, out var args);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return new Coroutine { done = true };
            }
            return Coroutines.Start(this, Engine.Invoke(m, this, args) as IEnumerator, methodName);
        }

        /// <summary>Stops the coroutines this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);
        public void StopAllCoroutines() => Coroutines.Stop(this, null);

        internal override void OnCloned() { awoken = started = false; }
    }
}

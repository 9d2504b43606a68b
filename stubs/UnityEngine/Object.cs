// Stand-in for Unity's API (UnityEngine.Object): written for this project from its callers.
using System;

namespace UnityEngine
{
    public class Object
    {
        // destroyed: gone (reads as null); dying: Destroy was called, it goes at the end of the frame.
        internal bool destroyed, dying;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>The object goes at the end of the frame (a GameObject with its children).</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        /// <summary>A GameObject: a deep copy of its tree in the scene, named name + "(Clone)".</summary>
        public static Object Instantiate(Object original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return Engine.Clone(g, true, "(Clone)");
            var o = original.Copy();
            o.name = original.name + "(Clone)";
            return o;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g is object) g.kept = true;
        }

        internal virtual Object Copy()
        {
            var o = (Object)MemberwiseClone();
            o.destroyed = o.dying = false;
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }
}

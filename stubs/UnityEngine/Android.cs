// Stand-in for Unity's API (AndroidJavaClass/Object): written for this project; calls go to EngineHost.Activity.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly object target;

        internal AndroidJavaObject(object target) { this.target = target; }

        /// <summary>Runs the target's public method of that name with as many arguments.</summary>
        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            var r = Invoke(methodName, args);
            if (r is T t) return t;
            if (r == null) return default;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(r);
            return (T)Convert.ChangeType(r, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        object Invoke(string methodName, object[] args)
        {
            if (target == null) throw new Exception("AndroidJavaObject: no Java object here (not on a device)");
            args ??= Array.Empty<object>();
            foreach (var m in target.GetType().GetMethods())
                if (m.Name == methodName && !m.IsStatic && m.GetParameters().Length == args.Length)
                    return Engine.Invoke(m, target, args);
            throw new Exception("java.lang.NoSuchMethodError: " + methodName);
        }

        /// <summary>
        /// Dispose does nothing here; Unity's releases the JNI reference to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) : base(null) { this.className = className; }

        /// <summary>"currentActivity" is EngineHost.Activity; with none it throws, as off the device.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (EngineHost.Activity == null) throw new Exception("AndroidJavaClass " + className + ": no Android activity (not on a device)");
            // Only currentActivity can be read; Unity's GetStatic reads any static field of the
            // Java class.
            if (fieldName != "currentActivity") throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return (T)(object)new AndroidJavaObject(EngineHost.Activity);
        }
    }
}

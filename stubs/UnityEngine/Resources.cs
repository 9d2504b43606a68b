// Stand-in for Unity's API (Resources): written for this project; assets are what the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, GameObject> pristine = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, null);

        /// <summary>The asset registered under the path, else a blank placeholder: a Material under
        /// "Materials/", an asset of the asked type, else an empty GameObject named after the file.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out var asset) || placeholders.TryGetValue(path, out asset)) return asset;
            string file = path.Substring(path.LastIndexOf('/') + 1);
            if (path.StartsWith("Materials/")) asset = Material.Named(file);
            else if (systemTypeInstance != null && systemTypeInstance != typeof(Object) && systemTypeInstance != typeof(GameObject))
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = file;
            }
            else asset = new GameObject(file, false);
            return placeholders[path] = asset;
        }

        /// <summary>Loaded assets go: the next Load makes placeholders afresh and gives registered
        /// prefabs back whole, as they were registered.</summary>
        public static void UnloadUnusedAssets()
        {
            placeholders.Clear();
            foreach (var p in pristine) registered[p.Key] = Engine.Clone(p.Value, false, "");
        }

        internal static void Register(string path, Object asset)
        {
            if (asset is GameObject g)
            {
                Engine.TakeOut(g);
                pristine[path] = Engine.Clone(g, false, "");
            }
            else pristine.Remove(path);
            registered[path] = asset;
        }

        internal static void Clear()
        {
            registered.Clear();
            pristine.Clear();
            placeholders.Clear();
        }
    }
}

/*
 * Gives get-or-create helpers: a name resolves to a GameObject found by that name or a newly made
 * one, and a GameObject to its component of type T or a newly added one.
 */
using UnityEngine;

namespace jalriNor.Unity.GameObjects
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// The active object of that name, else a new one.
        /// </summary>
        public static GameObject FindOrNew(this string name)
        {
            GameObject gameObject = GameObject.Find(name);
            return gameObject != null ? gameObject : new GameObject(name);
        }

        public static T GetComponentOrNew<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }
    }
}

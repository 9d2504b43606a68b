using UnityEngine;

namespace jalriNor.Unity
{
    /// <summary>
    /// A MonoBehaviour with one instance: the one in the scene, else a new GameObject named after T,
    /// kept across scenes.
    /// </summary>
    public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    GameObject gameObject = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(gameObject);
                    sInstance = gameObject.AddComponent<T>();
                }
                return sInstance;
            }
        }

        protected virtual void Awake()
        {
            if (sInstance == null)
            {
                sInstance = this as T;
            }
        }
    }
}

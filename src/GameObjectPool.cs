using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds an object by name once and keeps it, so that it is still found while it is inactive.
/// </summary>
public class GameObjectPool
{
    private static GameObjectPool sInstance;
    private Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public static GameObjectPool Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObjectPool();
            }
            return sInstance;
        }
    }

    public GameObject Find(string name)
    {
        GameObject gameObject;
        // A kept object of a scene that has gone reads as null, and is found again.
        if (!objects.TryGetValue(name, out gameObject) || gameObject == null)
        {
            gameObject = GameObject.Find(name);
            objects[name] = gameObject;
        }
        return gameObject;
    }
}

// What each scene and prefab of the game holds, built on the stand-ins: the objects the scripts look
// up, with the project's own components and the fields a scene would set in them. Art is blank.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A blank world on that data folder, with the activity stand-in, every scene (the builders
    /// named Scene*) and every prefab (made by the builders named Prefabs*).
    /// </summary>
    public static void Start(string dataPath)
    {
        EngineHost.Clear();
        EngineHost.SetDataPath(dataPath);
        EngineHost.Activity = new AndroidActivity();
        foreach (MethodInfo method in typeof(Scenes).GetMethods(BindingFlags.NonPublic | BindingFlags.Static))
        {
            if (method.Name.StartsWith("Scene"))
            {
                EngineHost.RegisterScene(method.Name.Substring(5), method.CreateDelegate<Action>());
            }
            else if (method.Name.StartsWith("Prefabs"))
            {
                method.Invoke(null, null);
            }
        }
    }

    /// <summary>
    /// The one helper: an object with its components, under a parent, at a local position.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, Vector3 position = default, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = position;
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static GameObject Active(string name)
    {
        GameObject go = EngineHost.SceneObjects().FirstOrDefault(o => o.active && o.name == name);
        if (go == null)
        {
            throw new ArgumentException("no active object named " + name);
        }
        return go;
    }

    /// <summary>
    /// Where an object is on the screen: UI objects through the UI camera, others through the main one.
    /// </summary>
    public static Vector3 ScreenPoint(GameObject go)
    {
        Camera camera = Camera.main;
        if (go.layer == LayerMask.NameToLayer("UI"))
        {
            camera = EngineHost.SceneObjects().Where(o => o.active && o.layer == go.layer)
                .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null) ?? camera;
        }
        return camera.WorldToScreenPoint(go.transform.position);
    }

    static void SceneLoading()
    {
        GameObject loading = Make("Loading");
        UIStretch bar = Make("bar", loading, default, typeof(UIStretch)).GetComponent<UIStretch>();
        loading.AddComponent<Loading>().bar = bar;
        UnityHandler handler = Make("UnityHandler").AddComponent<UnityHandler>();
        handler.IsDontDestroy = true;
        handler.IsDestroyGameObject = true;
        handler.gameObject.AddComponent<DoodleListener>();
    }
}

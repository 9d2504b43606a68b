// What each scene and prefab of the game holds, built on the stand-ins: the objects the scripts look
// up, with the project's own components and the fields a scene would set in them. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using jalriNor.UI;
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
        if (camera == null)
        {
            throw new ArgumentException("no camera shows " + go.name + " in this scene");
        }
        return camera.WorldToScreenPoint(go.transform.position);
    }

    /// <summary>
    /// A UI object (layer UI) at x, y of its parent, with a label where a text is given.
    /// </summary>
    static GameObject Widget(string name, GameObject parent, float x, float y, string text, params Type[] components)
    {
        GameObject go = Make(name, parent, new Vector3(x, y, 0), components);
        go.layer = LayerMask.NameToLayer("UI");
        if (text != null)
        {
            go.AddComponent<UILabel>().text = text;
        }
        return go;
    }

    /// <summary>
    /// A button: a widget with its sprite, its UIEvent and a box to be touched.
    /// </summary>
    static GameObject Button(string name, GameObject parent, float x, float y, string text)
    {
        GameObject go = Widget(name, parent, x, y, text, typeof(UISprite), typeof(UIEvent), typeof(BoxCollider));
        go.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.15f, 0.01f);
        return go;
    }

    /// <summary>
    /// The main camera with CameraManger and its throw and look cameras.
    /// </summary>
    static CameraManger Cameras(Vector3 position)
    {
        GameObject main = Make("Main Camera", null, position, typeof(Camera), typeof(CameraManger));
        main.tag = "MainCamera";
        CameraManger cameras = main.GetComponent<CameraManger>();
        cameras.camThrow = Make("cam_throw", null, new Vector3(0, 0, -2), typeof(Camera)).GetComponent<Camera>();
        cameras.camLook = Make("cam_look", null, new Vector3(0.2f, -0.2f, -1.2f), typeof(Camera)).GetComponent<Camera>();
        cameras.camLook.fieldOfView = 40;
        cameras.showBoardTime = cameras.backTime = 0.5f;
        cameras.stayTime = 1;
        return cameras;
    }

    /// <summary>
    /// What a game scene holds beside its game: the shadows' projectors, the UI root (seen by its
    /// own camera, away from the board) with the TopPanal of achievement bars, and the gestures
    /// with the star and the sight star.
    /// </summary>
    static GesturesManager Gestures(out GameObject ui)
    {
        ShadowManager shadows = Make("Projectors", null, default, typeof(ShadowManager)).GetComponent<ShadowManager>();
        shadows.defaultShadowObject = Make("shadow_rest", shadows.gameObject, new Vector3(0, 0, -20));
        shadows.shadowList = new List<CharacterShadow>();
        for (int i = 0; i < 6; i++)
        {
            shadows.shadowList.Add(Make("shadow_" + i, shadows.gameObject, default, typeof(CharacterShadow)).GetComponent<CharacterShadow>());
        }
        ui = Make("UI Root", null, new Vector3(10, 0, 0));
        Make("TopPanal", ui);
        GesturesManager gestures = Make("GesturesManager", null, default, typeof(GesturesManager)).GetComponent<GesturesManager>();
        gestures.uiCamera = Widget("Camera", ui, 0, 0, null, typeof(Camera)).GetComponent<Camera>();
        gestures.uiCamera.transform.localPosition = new Vector3(0, 0, -2);
        // The sight star pulses between 0.02 and 0.99 of the star's size, the spread of a tap throw.
        gestures.starF = Make("star", null, default, typeof(Renderer));
        gestures.sightStarObject = Make("sight_star", gestures.starF, default, typeof(Renderer), typeof(SightStar));
        gestures.starF.transform.localScale = Vector3.one * 0.08f;
        gestures.starF.SetActiveRecursively(false);
        return gestures;
    }

    /// <summary>
    /// GlobalControl: the game T with its DartsManager (and any other components), wired to the
    /// gestures and their star.
    /// </summary>
    static T Control<T>(GesturesManager gestures, params Type[] others) where T : Game
    {
        GameObject control = Make("GlobalControl", null, default, new[] { typeof(T), typeof(DartsManager) }.Concat(others).ToArray());
        control.GetComponent<DartsManager>().starF = gestures.starF;
        T game = control.GetComponent<T>();
        game.gesturesManager = gestures;
        return game;
    }

    /// <summary>
    /// The object that the app's messages reach, kept across scenes; the first one stays.
    /// </summary>
    static void Handler()
    {
        UnityHandler handler = Make("UnityHandler").AddComponent<UnityHandler>();
        handler.IsDontDestroy = true;
        handler.IsDestroyGameObject = true;
        handler.gameObject.AddComponent<DoodleListener>();
    }

    static void SceneLoading()
    {
        GameObject loading = Make("Loading");
        UIStretch bar = Make("bar", loading, default, typeof(UIStretch)).GetComponent<UIStretch>();
        loading.AddComponent<Loading>().bar = bar;
        // The login streak is counted while Loading is on: an achievement it reaches shows here.
        Make("TopPanal", loading);
        Handler();
    }
}

using System;
using System.IO;
using System.Reflection;
using jalriNor.Cs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for a test: the example's scenes and prefabs on a new data folder, and the
/// scripts' statics as a first start of the game has them.
/// </summary>
public static class World
{
    public static string Start(string dataPath = null)
    {
        dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "darts-tests", Guid.NewGuid().ToString("N"));
        Scenes.Start(dataPath);
        Restart();
        return dataPath;
    }

    /// <summary>
    /// As a new start of the program on the same data folder: the singletons are made again.
    /// </summary>
    public static void Restart()
    {
        Clear(typeof(Singleton<ConfigData>), "sInstance");
        Clear(typeof(Singleton<GameContext>), "sInstance");
        Clear(typeof(AndroidManager), "sAndroidManager");
        Clear(typeof(MainUi), "backBuilder");
        Clear(typeof(QuickGame), "sBuilder");
        Loading.isFirstLoading = true;
        Loading.type = Loading.GOTO_MAIN;
        StageGame.LevelIndex = -1;
        Game.operMode = Game.OperMode.SightStar;
        MainUi.GotServerTime = false;
        MainUi.IsAdShowed = false;
        StageUIManager.GotVideo = false;
        AcvBar.count = 0;
    }

    static void Clear(Type type, string field)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Loads a scene and runs its first frames.
    /// </summary>
    public static void Load(string scene, float seconds = 0.1f)
    {
        EngineHost.LoadScene(scene);
        EngineHost.Run(seconds);
    }

    public static void Input(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line.Split(' '));
        }
    }
}

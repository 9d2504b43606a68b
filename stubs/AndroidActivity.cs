// Stand-in for the app's Android activity (the currentActivity behind AndroidJavaClass): plain, it notes the calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidActivity
{
    public int AndroidVersion = 23;

    static void Note(string name, object arg = null) { Debug.Log("activity: " + name + (arg == null ? "" : " " + arg)); }

    public int getAndroidVersion() { return AndroidVersion; }
    public void rate(string packageName) { Note("rate", packageName); }
    public void moreGames() { Note("moreGames"); }
    public void showFeatureView() { Note("showFeatureView"); }
    public void hideFeatureView() { Note("hideFeatureView"); }
    public void showExitAds() { Note("showExitAds"); }
    public void hideExitAds() { Note("hideExitAds"); }
    public void showAds() { Note("showAds"); }
    public void hideAds() { Note("hideAds"); }
    public bool isFullScreenShowing() { return false; }
    public bool isFullScreenSmallShowing() { return false; }
    // The store answers unpaid: nothing is sent back.
    public void purchase(int id) { Note("purchase", id); }
    // A video ad never plays.
    public void showVideo() { Note("showVideo"); }
    public void getTime() { UnitySendMessage("UnityHandler", "GetServerTime", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()); }
    public void logEvent(string name, string values) { Debug.Log("analytics: " + name + " " + values); }

    // As on the device, a message sent to Unity is queued and handled in the frame loop (here after LateUpdate), not during the call.
    static readonly List<Action> messages = new List<Action>();

    static AndroidActivity()
    {
        EngineHost.LateTick += () => { Action[] now = messages.ToArray(); messages.Clear(); foreach (Action m in now) m(); };
        EngineHost.Cleared += messages.Clear;
    }

    public static void UnitySendMessage(string objectName, string method, string arg)
    {
        messages.Add(() => { GameObject go = GameObject.Find(objectName); if (go != null) go.SendMessage(method, arg); });
    }
}

using System;
using UnityEngine;

/// <summary>
/// The platform's services, each a call on the app's activity as AppHelper makes them; answers come
/// back through UnityHandler.
/// </summary>
public static class DoodlePlatform
{
    public static void ShowFeatureview() { Call("showFeatureView"); }

    public static void HideFeatureview() { Call("hideFeatureView"); }

    public static void Purchase(int id) { Call("purchase", id); }

    public static void ShowExitAds() { Call("showExitAds"); }

    public static void HideExitAds() { Call("hideExitAds"); }

    public static void GetTime() { Call("getTime"); }

    public static bool IsFullScreenShowing() { return Call<bool>("isFullScreenShowing"); }

    public static bool IsFullScreenSmallIsShowing() { return Call<bool>("isFullScreenSmallShowing"); }

    public static void ShowAds() { Call("showAds"); }

    public static void HideAds() { Call("hideAds"); }

    public static void ShowVideo() { Call("showVideo"); }

    internal static void Call(string method, params object[] args)
    {
        Call<object>(method, args);
    }

    /// <summary>
    /// Off the device there is no activity: the call is logged and answers the default.
    /// </summary>
    private static T Call<T>(string method, params object[] args)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (typeof(T) == typeof(object))
            {
                jo.Call(method, args);
                return default(T);
            }
            return jo.Call<T>(method, args);
        }
        catch (Exception e)
        {
            jalriNor.Devs.Logger.E(e);
            return default(T);
        }
    }
}

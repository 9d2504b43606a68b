/*
 * Forwards store actions to the Java side: each call fetches the current Unity activity and
 * invokes a method on it by name, so the activity must define rate(String) and moreGames().
 */
using UnityEngine;


public class AppHelper
{
    public static void Rate(string packageName)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("rate", packageName);
    }

    public static void MoreGames()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("moreGames");
    }
}

/*
 * Reports the device's Android version level through a lazily created singleton. The constructor
 * asks the current Unity activity's Java object for getAndroidVersion once, and every query method
 * only compares that cached int against fixed bounds. Instance builds the object on first access,
 * so the Java call happens then and is not repeated.
 */
using System;
using UnityEngine;

public class AndroidManager
{
    public const bool IS_USE_ANDROID = true;
    private static AndroidManager sAndroidManager;
    /// <summary>
    /// Overwritten in the constructor on both the success and the failure path, so callers never
    /// see this initial 12.
    /// </summary>
    private int androidVersion = 12;

    private AndroidManager()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            androidVersion = jo.Call<int>("getAndroidVersion");
        }
        catch (Exception e)
        {
            jalriNor.Devs.Logger.E(e);
            // If the native query fails, the code falls back to 7, and IsLowEndPhone then returns
            // true.
            androidVersion = 7;
        }
    }

    public static AndroidManager Instance
    {
        get
        {
            if (sAndroidManager == null)
            {
                sAndroidManager = new AndroidManager();
            }
            return sAndroidManager;
        }
    }
    public bool IsHigherThan23()
    {
        return androidVersion > 18;
    }

    /// <summary>
    /// 是否是Android5.0以上的系统
    /// </summary>
    /// <returns></returns>
    public bool IsHigherThan50()
    {
        return androidVersion > 21;
    }

    /// <summary>
    /// 是否是Android3.0系统
    /// </summary>
    /// <returns></returns>
    internal bool Is30()
    {
        // Inclusive on both ends: 11, 12 and 13 give true, while 10 and 14 give false.
        return androidVersion >= 11 && androidVersion <= 13;
    }

    /// <summary>
    /// 是否是低级手机
    /// </summary>
    /// <returns></returns>
    internal bool IsLowEndPhone()
    {
        return androidVersion < 9;
    }
}

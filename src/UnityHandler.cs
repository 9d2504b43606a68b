/*
 * Receives string callbacks and turns them into typed C# events. Handle maps the string to a
 * Message member, PurchaseSuccess and GetServerTime parse numbers, and Claim passes the text on;
 * each raises its event only when it has subscribers. Instance finds or creates a GameObject named
 * after the type and takes its component, while Awake keeps the first instance and removes later
 * duplicates. Clear detaches all subscribers at once.
 */
using System;
using UnityEngine;
using jalriNor.Unity.GameObjects;


public class UnityHandler : MonoBehaviour
{

    public event OnHandle onHandle;
    public event OnPurchaseSuccess onPurchaseSuccess;
    public event OnGetServerTime onGetServerTime;
    public event OnClaim onClaim;

    private static UnityHandler sInstance;

    /// <summary>
    /// Read only in Awake, so changing it afterwards has no effect.
    /// </summary>
    public bool IsDontDestroy = false;
    public bool IsDestroyGameObject = false;

    public static UnityHandler Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject gameObject = typeof(UnityHandler).Name.FindOrNew();
                UnityHandler unityHandler = gameObject.GetComponentOrNew<UnityHandler>();
                sInstance = unityHandler;
                return unityHandler;
            }
            return sInstance;
        }
    }

    public virtual void Awake()
    {
        // The first component to wake, or one already registered through Instance, keeps the slot;
        // any later one is destroyed, either the whole GameObject or just this component,
        // depending on IsDestroyGameObject.
        if (sInstance == null || sInstance == this)
        {
            sInstance = this;
        }
        else
        {
            if (IsDestroyGameObject)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(this);
            }
        }
        if (IsDontDestroy)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    #region 回调方法

    public void Handle(String message)
    {
        if (onHandle != null)
        {
            // GetMessage throws unless the string exactly matches a member name, case included:
            // "onResume" maps, but "OnResume" throws and no event is raised.
            onHandle(GetMessage(message));
        }
    }

    public void PurchaseSuccess(String id)
    {
        if (onPurchaseSuccess != null)
        {
            // int.Parse throws on a non-numeric id, so subscribers are not called for it.
            onPurchaseSuccess(int.Parse(id));
        }
    }

    public void GetServerTime(String time)
    {
        if (onGetServerTime != null)
        {
            onGetServerTime(long.Parse(time));
        }
    }

    public void Claim(string data)
    {
        if (onClaim != null)
        {
            onClaim(data);
        }
    }

    #endregion

    public void Clear()
    {
        // Detaches every subscriber of all four events, including subscribers added by other
        // objects.
        this.onHandle = null;
        this.onPurchaseSuccess = null;
        this.onGetServerTime = null;
        this.onClaim = null;
    }

    #region Message

    public enum Message
    {
        onCreate,
        onStart, onResume, onPause, onStop, onDestroy, onFullScreenClosed,
        VideoFailed, VideoAdReceived, VideoPlayOver,
    }

    public static Message GetMessage(String message)
    {
        return (Message)Enum.Parse(typeof(Message), message);
    }

    public delegate void OnHandle(Message message);


    public delegate void OnPurchaseSuccess(int id);

    public delegate void OnGetServerTime(long time);

    #endregion

    #region At Destroy

    public delegate void OnClaim(string data);

    public void OnDestroy()
    {
    }

    #endregion
}

/*
 * Runs work on one singleton script in three ways: several coroutines chained in sequence, an
 * action after a real-time delay, and an int-keyed table of actions that SendMessage looks up and
 * invokes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Async;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using Object = UnityEngine.Object;

public class Handler : SingletonScript<Handler>
{
    #region 协程支持

    /// <summary>
    ///     开启一个新的协程任务。支持暂停和唤醒
    /// </summary>
    /// <param name="coroutine"></param>
    /// <returns></returns>
    public CoroutineTask StartCoroutineWrapper(IEnumerator coroutine)
    {
        // The task starts itself, since autoStart defaults to true, and CoroutineTask runs it on
        // Handler.Instance.
        return new CoroutineTask(coroutine);
    }


    public void Handle(params IEnumerator[] coroutines)
    {
        StartCoroutine(HandleC(coroutines));
    }


    public IEnumerator HandleC(params IEnumerator[] coroutines)
    {
        // Each coroutine is drained to its end before the next one starts, all inside one Unity
        // coroutine; an empty array finishes at once.
        for (int i = 0; i < coroutines.Length; i++)
        {
            var coroutine = coroutines[i];
            while (coroutine.MoveNext())
            {
                yield return coroutine.Current;
            }
        }
    }

    #endregion

    /// <summary>
    /// 直接操作
    /// </summary>
    /// <param name="action"></param>
    public void Handle(System.Action<Message> action)
    {
        Handle(action, null);
    }

    public void Handle(System.Action<Message> action, Message message)
    {
        // Runs synchronously on the caller, without the exception guard that HandleDelayC adds.
        action(message);
    }

    public void HandleDelay(System.Action<Message> action, float time)
    {
        HandleDelay(action, null, time);
    }

    public void HandleDelay(System.Action<Message> action, Message message, float time)
    {
        StartCoroutine(HandleDelayC(action, message, time));
    }

    IEnumerator HandleDelayC(System.Action<Message> action,Message message, float time)
    {
        // Waits in unscaled real time, so the delay still elapses while Time.timeScale is 0.
        IEnumerator coroutine = new WaitForRealSeconds(time).CoroutineMethod();
        while (coroutine != null && coroutine.MoveNext())
        {
            yield return coroutine.Current;
        }

        if (action != null)
        {
            try
            {
                action(message);
            }
            catch (System.Exception e)
            {
                // Exceptions thrown by the action are logged, and the handler goes on.
                jalriNor.Devs.Logger.E(e);
            }
        }
    }

    #region 支持Handle Message的方式

    /// <summary>
    /// Holds one action per what; AddHandleAction replaces any earlier action stored under the same
    /// key.
    /// </summary>
    private Dictionary<int, System.Action<Message>> actionDict = new Dictionary<int, System.Action<Message>>();

    public class Message
    {
        public int what;
        public System.Object message;

    }

    public void AddHandleAction(int what, System.Action<Message> action)
    {
        actionDict[what] = action;
    }

    public void RemoveHandleAction(int what)
    {
        actionDict.Remove(what);
    }

    public System.Action<Message> GetHandleAction(int what)
    {
        System.Action<Message> action;
        // A missing key leaves action null, which both SendMessage overloads treat as nothing to
        // do.
        actionDict.TryGetValue(what, out action);
        return action;
    }

    public void ClearHandleAction()
    {
        actionDict.Clear();
    }

    public void SendMessage(int what)
    {
        System.Action<Message> action = GetHandleAction(what);
        if (action != null)
        {
            // The action receives null rather than a Message, so a handler shared with
            // SendMessage(Message) must accept null.
            action(null);
        }
    }

    public void SendMessage(Message message)
    {
        System.Action<Message> action = GetHandleAction(message.what);
        if (action != null)
        {
            action(message);
        }
    }

    #endregion
}

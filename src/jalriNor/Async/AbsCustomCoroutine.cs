/*
 * Lets coroutines be paused, resumed and stopped, and lets them yield custom wait objects. An
 * AbsCustomCoroutine supplies an enumerator on demand, as WaitForRealSeconds does for a wait in
 * unscaled time. CoroutineTask wraps a coroutine and starts it on Handler.Instance. Its wrapper
 * skips one frame, then steps the inner coroutine while checking the stopped and paused flags.
 * When it meets a yielded AbsCustomCoroutine, it runs that object's enumerator inline before
 * continuing. When the coroutine ends or is stopped, it clears running and raises onFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace jalriNor.Async
{
#region 动作

public abstract class AbsCustomCoroutine
{
    public abstract IEnumerator CoroutineMethod();
}

#endregion

#region 等待

public class WaitForRealSeconds : AbsCustomCoroutine
{
    float time;

    public WaitForRealSeconds(float time)
    {
        this.time = time;
    }

    public override IEnumerator CoroutineMethod()
    {
        float start = Time.realtimeSinceStartup;
        // For example, a time of 1.5 started at 10.0 yields every frame until realtimeSinceStartup
        // reaches 11.5; a time of 0 or less ends without yielding.
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}

#endregion

#region 协程任务

/**
 * 支持协程的任务，可以暂停和恢复
 */

public class CoroutineTask
{
    IEnumerator coroutine;

    // Has this task started?
    bool running;

    // Has this task be paused?
    bool paused;

    // Has this task been stopped?
    bool stopped;

    /// <summary>
    /// 协程任务
    /// </summary>
    /// <param name="coroutine"></param>
    /// <param name="autoStart"></param>
    public CoroutineTask(IEnumerator coroutine, bool autoStart = true)
    {
        this.coroutine = coroutine;
        // With autoStart false, nothing runs until the caller calls Start.
        if (autoStart)
        {
            Start();
        }
    }

    /// <summary>
    /// 当某个任务结束或被停止的回调
    /// </summary>
    public delegate void OnFinish(bool manual);

    public event OnFinish onFinish;

    #region 状态

    public bool Running
    {
        get { return running; }
    }

    public bool Paused
    {
        get { return paused; }
    }

    #endregion

    #region 暂停与结束

    /**
     * 暂停
     */

    public void Pause()
    {
        paused = true;
    }

    /**
     * 继续
     */

    public void Unpause()
    {
        paused = false;
    }

    /**
     * 开始
     */

    public void Start()
    {
        if (!running)
        {
            running = true;
            stopped = false;
            // running blocks a second start while the wrapper is alive and is cleared only when
            // the wrapper ends, so a Start right after Stop does nothing until then.
            Handler.Instance.StartCoroutine(CoroutineWrapper());
        }
    }

    /**
     * 停止
     */

    public void Stop()
    {
        // The wrapper ends at its next step, clears running and reports manual = true.
        stopped = true;
    }

    #endregion

    /// <summary>
    /// 协程封装
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineWrapper()
    {
        //StartCoroutine在协同程序跑起来后的第一个yield return must之前return null一下，保证线程是完整的
        yield return null;
        IEnumerator wrapper = CoroutineWrapper(coroutine);
        
        // stopped is checked before every step, so a Stop between frames ends the task without
        // advancing the inner coroutine again.
        while (!stopped && wrapper.MoveNext())
        {
            yield return wrapper.Current;
        }
        running = false;

        // Copied to a local before the null check. manual is true when Stop ended the task and
        // false when the coroutine simply ran out.
        OnFinish handler = onFinish;
        if (handler != null)
            handler(stopped);
    }

    /// <summary>
    /// 协程封装
    /// </summary>
    /// <param name="wrapper"></param>
    /// <returns></returns>
    IEnumerator CoroutineWrapper(IEnumerator wrapper)
    {
        if (wrapper != null)
        {
            // While paused, short-circuiting skips MoveNext, so the inner coroutine is not
            // advanced and the loop yields null each frame until Unpause.
            while (paused || wrapper.MoveNext())
            {
                if (paused)
                {
                    yield return null;
                }
                else
                {
                    object current = wrapper.Current;
                    AbsCustomCoroutine absCustomCoroutine = current as AbsCustomCoroutine;
                    if (absCustomCoroutine != null)
                    {
                        // A yielded AbsCustomCoroutine is run through this same wrapper by
                        // recursion, so pausing also suspends a WaitForRealSeconds in progress;
                        // every other value is passed to Unity unchanged.
                        IEnumerator customCoroutine = absCustomCoroutine.CoroutineMethod();
                        IEnumerator customWrapper = CoroutineWrapper(customCoroutine);
                        while (customWrapper.MoveNext())
                        {
                            yield return customWrapper.Current;
                        }
                    }
                    else
                    {
                        yield return current;
                    }
                }
            }
        }
        else
        {
            // A null coroutine still costs one more frame before the task finishes and reports.
            yield return null;
        }
    }
}

#endregion
}

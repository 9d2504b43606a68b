/*
 * Steps SimpleCoroutine routines from one Unity coroutine loop, once a frame. A routine whose
 * current value is a SimpleYieldInstruction waits until IsDone; a yielded SimpleCoroutine takes
 * its parent's list slot until it ends, then the parent resumes. Finished routines are cached and
 * reused by StartSimpleCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SimpleCoroutineDispatcher : MonoBehaviour
{
    private List<SimpleCoroutine> simpleCoroutines = new List<SimpleCoroutine>();
    private Queue<SimpleCoroutine> cache = new Queue<SimpleCoroutine>();

    public bool ignoreTimeScale = true;

    private IEnumerator Start()
    {
        while (true)
        {
            // Backwards, so a routine that ends and leaves the list skips none after it.
            for (int i = simpleCoroutines.Count - 1; i >= 0; i--)
            {
                handleSimpleCoroutine(simpleCoroutines[i]);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Recursion lets one frame run several steps: after a child ends, after a child is yielded, or
    /// after a yield of 0.
    /// </summary>
    private void handleSimpleCoroutine(SimpleCoroutine simpleCoroutine)
    {
        if (simpleCoroutine.Enumerator.Current is SimpleYieldInstruction)
        {
            SimpleYieldInstruction current = simpleCoroutine.Enumerator.Current as SimpleYieldInstruction;
            if (!current.IsDone())
            {
                return;
            }
        }
        if (!simpleCoroutine.Enumerator.MoveNext())
        {
            if (simpleCoroutine.Prev != null)
            {
                // The parent takes the ended child's slot and steps at once, so it resumes in the
                // same frame.
                simpleCoroutines[simpleCoroutines.IndexOf(simpleCoroutine)] = simpleCoroutine.Prev;
                simpleCoroutine = simpleCoroutine.Prev;
                handleSimpleCoroutine(simpleCoroutine);
            }
            else
            {
                simpleCoroutines.Remove(simpleCoroutine);
                cache.Enqueue(simpleCoroutine);
            }
            return;
        }
        if (simpleCoroutine.Enumerator.Current is SimpleCoroutine)
        {
            // A yielded SimpleCoroutine, such as one from StartSimpleCoroutine, is already in the
            // list, so it leaves its own slot and takes the parent's, and then runs only through
            // that slot.
            SimpleCoroutine child = (SimpleCoroutine)simpleCoroutine.Enumerator.Current;
            child.Prev = simpleCoroutine;
            simpleCoroutines.Remove(child);
            simpleCoroutines[simpleCoroutines.IndexOf(simpleCoroutine)] = child;
            handleSimpleCoroutine(child);
            return;
        }
        // Yielding 0 steps the routine again in the same frame; null or any other value waits for
        // the next frame.
        if (simpleCoroutine.Enumerator.Current is int && (int)simpleCoroutine.Enumerator.Current == 0)
        {
            handleSimpleCoroutine(simpleCoroutine);
        }
    }

    private SimpleCoroutine getSimpleCoroutine()
    {
        if (cache.Count > 0)
        {
            return cache.Dequeue();
        }
        return new SimpleCoroutine();
    }

    public SimpleCoroutine StartSimpleCoroutine(IEnumerator routine, bool ignoreTimeScale = true)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        SimpleCoroutine simpleCoroutine = getSimpleCoroutine();
        simpleCoroutine.Enumerator = routine;
        simpleCoroutines.Add(simpleCoroutine);
        return simpleCoroutine;
    }
}

/*
 * Starts a SimpleCoroutine on the caller's GameObject, adding a SimpleCoroutineDispatcher there on
 * first use, so routines on one object share one dispatcher.
 */
using UnityEngine;
using System.Collections;

public static class SimpleCoroutineExtend
{
    public static SimpleCoroutine StartSimpleCoroutine(this MonoBehaviour self, IEnumerator routine, bool ignoreTimeScale = true)
    {
        if (!self.gameObject.GetComponent<SimpleCoroutineDispatcher>())
        {
            self.gameObject.AddComponent<SimpleCoroutineDispatcher>();
        }
        SimpleCoroutineDispatcher component = self.gameObject.GetComponent<SimpleCoroutineDispatcher>();
        return component.StartSimpleCoroutine(routine, ignoreTimeScale);
    }
}

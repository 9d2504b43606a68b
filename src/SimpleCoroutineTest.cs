/*
 * Starts an endless SimpleCoroutine on Start that logs aaa1 and yields null, so each later frame
 * logs aaa2 and then aaa1.
 */
using UnityEngine;
using System.Collections;

public class SimpleCoroutineTest : MonoBehaviour
{
    private void Start()
    {
        this.StartSimpleCoroutine(OnUpdate(), true);
    }

    private IEnumerator SelfCoroutine()
    {
        Debug.Log("1 coroutine begin at frameCount : " + Time.frameCount);
        yield return new SimpleWaitForSeconds(1f);
        Debug.Log("1 coroutine end at frameCount : " + Time.frameCount);
    }

    private IEnumerator OnUpdate()
    {
        while (true)
        {
            Debug.Log("aaa1");
            yield return null;
            Debug.Log("aaa2");
        }
    }
}

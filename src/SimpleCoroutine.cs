/*
 * One running routine plus, in Prev, the routine that yielded it and resumes after it ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class SimpleCoroutine
{
    public SimpleCoroutine Prev { get; set; }
    public IEnumerator Enumerator { get; set; }
}

/*
 * Base wait for the dispatcher; it is done at once, and subclasses override IsDone.
 */
using UnityEngine;

public class SimpleYieldInstruction
{
    public virtual bool IsDone()
    {
        return true;
    }
}

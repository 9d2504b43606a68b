/*
 * Dispatcher wait that is done once waitTime seconds of real time, ignoring time scale, have
 * passed since IsDone was first called.
 */
using UnityEngine;

public class SimpleWaitForSeconds : SimpleYieldInstruction
{
    private float m_waitTime;
    private float m_startTime;

    public SimpleWaitForSeconds(float waitTime)
    {
        m_waitTime = waitTime;
        m_startTime = -1f;
    }

    public override bool IsDone()
    {
        if (m_startTime < 0f)
        {
            m_startTime = Time.realtimeSinceStartup;
        }
        return Time.realtimeSinceStartup - m_startTime >= m_waitTime;
    }
}

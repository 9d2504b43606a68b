using UnityEngine;

/// <summary>
/// Where the AI aims.
/// </summary>
public static class AIThrow
{
    /// <summary>
    /// The hint for x01 with `left` points: the double that finishes, else a treble or single
    /// (from 20 down) that leaves a finishing double, else treble 20.
    /// </summary>
    public static HitPoint Get501AiPoint(int left)
    {
        if (IsFinish(left))
        {
            return new HitPoint(left == 50 ? 25 : left / 2, 2);
        }
        for (int mul = 3; mul > 0; mul -= 2)
        {
            for (int area = 20; area > 0; area--)
            {
                if (IsFinish(left - area * mul))
                {
                    return new HitPoint(area, mul);
                }
            }
        }
        return new HitPoint(20, 3);
    }

    /// <summary>
    /// Whether one double (1 to 20, or the bull) scores exactly these points.
    /// </summary>
    static bool IsFinish(int points)
    {
        return points == 50 || points > 1 && points <= 40 && points % 2 == 0;
    }

    public static Vector3 GetdeviatedPoint(QuickGame game, Vector3 goal)
    {
        return goal;
    }
}

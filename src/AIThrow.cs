using UnityEngine;

/// <summary>
/// Where the AI aims.
/// </summary>
public static class AIThrow
{
    /// <summary>
    /// The hint for x01 with `left` points: the double that finishes, else the throw that leaves
    /// the highest double (a single, else a double, else a treble), else treble 20.
    /// </summary>
    public static HitPoint Get501AiPoint(int left)
    {
        if (left == 50 || left > 1 && left <= 40 && left % 2 == 0)
        {
            return new HitPoint(left == 50 ? 25 : left / 2, 2);
        }
        for (int rest = 40; rest > 1; rest -= 2)
        {
            int score = left - rest;
            for (int mul = 1; mul <= 3; mul++)
            {
                if (score > 0 && score % mul == 0 && score / mul <= 20)
                {
                    return new HitPoint(score / mul, mul);
                }
            }
        }
        return new HitPoint(20, 3);
    }

    public static Vector3 GetdeviatedPoint(QuickGame game, Vector3 goal)
    {
        goal.x += Random.Range(-game.aiSpread, game.aiSpread);
        goal.y += Random.Range(-game.aiSpread, game.aiSpread);
        return goal;
    }
}

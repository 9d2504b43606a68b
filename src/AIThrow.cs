using UnityEngine;

/// <summary>
/// Where the AI aims.
/// </summary>
public static class AIThrow
{
    public static HitPoint Get501AiPoint(int left)
    {
        return new HitPoint(20, 3);
    }

    public static Vector3 GetdeviatedPoint(QuickGame game, Vector3 goal)
    {
        goal.x += Random.Range(-game.aiSpread, game.aiSpread);
        goal.y += Random.Range(-game.aiSpread, game.aiSpread);
        return goal;
    }
}

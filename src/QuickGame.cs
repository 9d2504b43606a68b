using UnityEngine;

/// <summary>
/// A match against the AI, in the scene Play.
/// </summary>
public class QuickGame : Game
{
    // The quick modes, as GameBuilder's playmode.
    public const int MODE_501 = 0;
    public const int MODE_HIGHSCORE = 1;
    public const int MODE_SNOOKER = 2;

    private static GameBuilder sBuilder;

    public static void SetBuilder(GameBuilder builder)
    {
        sBuilder = builder;
    }

    public bool IsSnookerGame()
    {
        return false;
    }

    public override void HitSomething(GameObject thing, GameObject dart) { }

    public override bool AllowNewThrow()
    {
        return false;
    }

    public override void Replay() { }
}

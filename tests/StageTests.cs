/*
 * Plays stages by setting LevelIndex and Loading.type as the stage menu does, then letting Loading
 * run into the Stage scene. Rules are checked through the tips, targets, hit word and result
 * labels. Hit lands a dart directly on a part found by a slash-separated path, with a frame after
 * each one. The slide and balloon tests throw through World.Input gestures instead. Lit tells
 * whether a part's material is the highlight material loaded from Resources.
 */
using jalriNor.Cs;
using UnityEngine;
using Xunit;

public class StageTests
{
    static StageGame Game => GameObject.Find("GlobalControl").GetComponent<StageGame>();
    static string Label(string name) => Scenes.Active(name).GetComponent<UILabel>().text;
    static bool Lit(string part) => Part(part).renderer.material == Resources.Load("Materials/golfHighlight");
    static GameObject Part(string path)
    {
        Transform part = Game.GetTargetObject().transform;
        // Each name in the path is looked up under the part found so far, starting from the target
        // object.
        foreach (string name in path.Split('/'))
        {
            part = part.FindChild(name);
        }
        return part.gameObject;
    }

    /// <summary>
    /// The stage of that index (-1: StageGame's test stage) as the menu starts it, through Loading,
    /// in the player's saved mode (1 click, 0 slide).
    /// </summary>
    static void Stage(int index, int opermode = 1)
    {
        World.Start();
        Singleton<GameContext>.Instance.tutorial_over = true;
        Singleton<GameContext>.Instance.opermode = opermode;
        StageGame.LevelIndex = index;
        Loading.type = Loading.GOTO_Stage;
        World.Load("Loading", 3);
    }

    /// <summary>
    /// A dart at the part, or a miss; then a frame, so that the next dart's tips stand apart.
    /// </summary>
    static void Hit(string part)
    {
        Game.HitSomething(part == null ? null : Part(part), null);
        EngineHost.Frame();
    }

    [Fact]
    public void ASlideThrowInTheSavedModeScoresOnTheTestStageUntilItIsWonAndKeyAGoesOn()
    {
        // Index -1 with opermode 0 runs the test stage in slide mode.
        Stage(-1, 0);
        for (int i = 0; i < 2; i++)
        {
            Vector3 at = Scenes.ScreenPoint(Scenes.Active("Board_50"));
            // A press on the bull's screen point, a drag one pixel off in y, an upward swipe and a
            // release throw a dart into Board_50. Two such throws clear the stage.
            World.Input($"down {at.x:F0} {at.y:F0}", $"drag {at.x:F0} {at.y + 1:F0}", "swipe Up", $"up {at.x:F0} {at.y + 1:F0}", "wait 2");
            Assert.Equal("50", Label("lb_hitword"));
        }
        Assert.Equal("0LEFT,Darts: 4", Label("lb_tips"));
        Assert.Equal("Stage Clear", Label("lb_result"));
        // Key A goes on to the next stage, Level 4, and the result panel is gone.
        World.Input("key A", "wait 1");
        Assert.Equal("Level 4", Label("lb_level"));
        Assert.Null(GameObject.Find("pn_result"));
    }

    [Fact]
    public void X01BustsOnBelowZeroOnOneLeftAndOnANonDoubleOutAndWinsOnADouble()
    {
        Stage(0);
        // The highlight marks the suggested aim: treble 20 at the start, single 1 at 41, and
        // double 20 at 40.
        Assert.True(Lit("Board_20_3"));
        Hit("Board_20_3");
        Assert.Equal("41 LEFT,Darts: 8", Label("lb_tips"));
        Assert.True(Lit("Board_1_1_0"));
        Hit("Board_20_3");
        // A second treble 20 would go below zero, so the score stays at 41 and one dart is still
        // used.
        Assert.Equal("Make your score exactly zero to win the game. 41 LEFT,Darts: 7", Label("lb_tips"));
        Assert.Equal("Burst", Label("lb_hitword"));
        Hit("Board_20_2");
        Assert.StartsWith("You can not leave 1 point", Label("lb_tips"));
        // Double 20 would leave 1 and busts. Single 1 then leaves 40.
        Hit("Board_1_1_0");
        Assert.True(Lit("Board_20_2"));
        Hit("Board_10_1_1");
        Hit("Board_10_3");
        // Single 10 leaves 30, and treble 10 reaches zero off a non-double, so the score stays at
        // 30. Double 15 then wins.
        Assert.Equal("The last dart must be shot in the double zone 30 LEFT,Darts: 3", Label("lb_tips"));
        Hit("Board_15_2");
        Assert.Equal("Stage Clear", Label("lb_result"));
        Assert.False(Game.AllowNewThrow());
    }

    [Fact]
    public void Get501AiPointFinishesElseLeavesTheHighestDoubleElseAimsAtTreble20()
    {
        // 50 finishes on the double bull and 32 on double 16. 41 aims at single 1 and 61 at treble
        // 7, both leaving 40. 101 aims at treble 20.
        Assert.Equal(new HitPoint(25, 2), AIThrow.Get501AiPoint(50));
        Assert.Equal(new HitPoint(16, 2), AIThrow.Get501AiPoint(32));
        Assert.Equal(new HitPoint(1, 1), AIThrow.Get501AiPoint(41));
        Assert.Equal(new HitPoint(7, 3), AIThrow.Get501AiPoint(61));
        Assert.Equal(new HitPoint(20, 3), AIThrow.Get501AiPoint(101));
    }

    [Fact]
    public void TargetsGoInOrderAndASingleTargetTakesAnyMultiplierOfItsArea()
    {
        Stage(1);
        // The bracketed target is the current one and those in parentheses are done. The count is
        // darts left out of the total.
        Assert.Equal("[S20] D20 T20 Darts: 6/6", Label("lb_targets"));
        // A treble in area 20 counts for the S20 target. The same treble then misses D20.
        Hit("Board_20_3_0");
        Assert.Equal("Hit", Label("lb_hitword"));
        Hit("Board_20_3_0");
        Assert.Equal("Miss", Label("lb_hitword"));
        Assert.True(Lit("Board_20_2_0"));
        Hit("Board_20_2_0");
        Hit("Board_20_3_0");
        Assert.Equal("(S20) (D20) (T20) Darts: 2/6", Label("lb_targets"));
        Assert.Equal("Stage Clear", Label("lb_result"));
    }

    [Fact]
    public void ABalloonHitIsHiddenTheDartsLeftAreToldAndTheLastDartEndsIt()
    {
        Stage(5);
        // A dart thrown at it: the burst recycles the dart, its hit effect off.
        GameObject spark = new GameObject("spark");
        DartsManager.Instance.GetNextDart().GetComponent<Dart>().hitParticle = spark;
        // The press starts on the balloon's skin.
        Vector3 at = Scenes.ScreenPoint(Part("balloon_2/skin"));
        World.Input($"down {at.x:F0} {at.y:F0}");
        // The drag runs from the balloon by the same offset that separates it from the star,
        // carrying the slide away from the star.
        Vector3 to = at * 2 - Scenes.ScreenPoint(Scenes.Active("star"));
        World.Input($"drag {to.x:F0} {to.y:F0}", $"up {to.x:F0} {to.y:F0}", "wait 1");
        Assert.False(spark.active);
        Assert.False(Part("balloon_2").active);
        Assert.Equal("Balloons hit: 2", Label("lb_balloon"));
        // One dart thrown leaves four. Three misses bring the count to the singular "1 Dart left",
        // and the last dart ends the stage.
        Assert.Equal("4 Darts left", Label("lb_tips"));
        for (int i = 0; i < 3; i++)
        {
            Hit(null);
        }
        Assert.Equal("1 Dart left", Label("lb_tips"));
        Hit(null);
        Assert.Equal("Stage Clear", Label("lb_result"));
    }

    [Fact]
    public void TheBonusWheelGrantsCoinsAnItemAndCoinsForAnItemOwned()
    {
        Stage(4);
        ConfigData config = Singleton<ConfigData>.Instance;
        // Trimming the prize and gift lists to one entry each makes every spin land on known
        // content.
        config.GetPrizeBoardList().RemoveAll(p => p.Content != "Cash_200");
        config.GetBoardGiftList().RemoveAll(g => g.Content != "Board_04");
        foreach (string prize in new[] { "Cash_200", "prize", "prize" })
        {
            config.GetPrizeBoardList()[0].Content = prize;
            // Replay restarts the wheel for each round. One dart is thrown and twelve seconds pass
            // before the result is read.
            Game.Replay();
            World.Input("wait 1");
            Hit(null);
            World.Input("wait 12");
            Assert.StartsWith("You got ", Label("lb_result"));
        }
        Assert.True(config.HasItem("Board_04"));
        // Cash_200 gives 200, the first prize gives Board_04, and the repeated Board_04 is paid in
        // coins. The total of 500 shows that payment was 300.
        Assert.Equal(500, Singleton<GameContext>.Instance.coins);
    }

    [Fact]
    public void OutOfDartsIsALossAndAWatchedVideoGivesThreeMoreDarts()
    {
        Stage(1);
        // Six misses use up stage 1's six darts and fail it. The video button appears only after
        // the ad is received.
        for (int i = 0; i < 6; i++)
        {
            Hit(null);
        }
        Assert.Equal("Failed", Label("lb_result"));
        Assert.Null(GameObject.Find("stage_video"));
        UnityHandler.Instance.Handle("VideoAdReceived");
        World.Input("click stage_video");
        UnityHandler.Instance.Handle("VideoPlayOver");
        Assert.Null(GameObject.Find("pn_result"));
        Assert.True(Game.AllowNewThrow());
        // The video adds three darts to the total, making 3/9, and S20 is still the current
        // target. A single 20 then moves on to D20.
        Assert.Equal("[S20] D20 T20 Darts: 3/9", Label("lb_targets"));
        Hit("Board_20_1_0_0");
        Assert.Equal("(S20) [D20] T20 Darts: 2/9", Label("lb_targets"));
    }
}

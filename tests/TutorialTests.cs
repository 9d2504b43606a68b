/*
 * Drives the Tutorial scene with scripted input and checks the score label, which panels exist and
 * the saved game context after each throw. Aim presses on a board part and drags so the pointer
 * ends over it. Each fact starts the world and loads the scene before giving input.
 */
using System;
using jalriNor.Cs;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static GameObject Star() => Scenes.Active("star");
    static GameObject Dart() => DartsManager.Instance.GetNextDart();

    /// <summary>
    /// A finger down on the part, then dragged so that the pointer (the sight star, or the dart) is
    /// over it, as a player aims; gives the finger's point.
    /// </summary>
    static string Aim(string part, Func<GameObject> pointer)
    {
        Vector3 at = Scenes.ScreenPoint(Scenes.Active(part));
        World.Input($"down {at.x:F0} {at.y:F0}");
        // Reflecting the pointer through the finger gives a drag offset of at minus the pointer's
        // point, the gap the pointer must cover; a finger at (300,500) with the pointer at
        // (320,560) drags to (280,440).
        Vector3 to = at * 2 - Scenes.ScreenPoint(pointer());
        World.Input($"drag {to.x:F0} {to.y:F0}");
        // Callers put this point after "up", so the finger lifts where the drag ended.
        return $"{to.x:F0} {to.y:F0}";
    }

    static string Score() => TutorailGame.Instance.lbScore.text;

    [Fact]
    public void TapThrowScoresThePartAimedAtAndAMissGoesBack()
    {
        World.Start();
        World.Load("Tutorial", 1);
        World.Input("tap 20 940", "wait 1");
        Assert.Equal("0 point", Score());
        World.Input("wait 3");
        Assert.NotNull(GameObject.Find("step_0"));
        Assert.NotNull(GameObject.Find("pn_retry"));

        // Aiming at Board_20_3 is expected to score 60.
        World.Input("up " + Aim("Board_20_3", Star), "wait 1");
        Assert.Equal("60 points", Score());
        World.Input("wait 3");
        Assert.NotNull(GameObject.Find("pn_slide"));
        Assert.Equal(Game.OperMode.Throw, Game.operMode);
    }

    [Fact]
    public void SlideThrowScoresAndTheEndSavesTheChoice()
    {
        World.Start();
        World.Load("Tutorial", 1);
        World.Input("up " + Aim("Board_20_3", Star), "wait 4");

        // A throw aimed this way with no upward swipe is expected to leave no score panel and keep
        // the slide panel up.
        World.Input("swipe Left", "up " + Aim("Board_1_2", Dart), "wait 1");
        Assert.Null(GameObject.Find("pn_score"));
        Assert.NotNull(GameObject.Find("pn_slide"));

        World.Input("down 600 900", "drag 600 880", "swipe Up", "up 600 880", "wait 4");
        Assert.Equal("0 point", Score());
        Assert.NotNull(GameObject.Find("pn_slide"));

        string at = Aim("Board_1_2", Dart);
        World.Input("swipe Up", "up " + at, "wait 1");
        Assert.Equal("2 points", Score());
        // The flag is checked again after a further three seconds, when it is expected to be set.
        Assert.False(Singleton<GameContext>.Instance.tutorial_over);
        World.Input("wait 3");
        Assert.True(Singleton<GameContext>.Instance.tutorial_over);

        // Clicking btn_slide is expected to store 0 as the mode and go through Loading before UI.
        World.Input("click btn_slide");
        Assert.Equal(0, Singleton<GameContext>.Instance.opermode);
        Assert.Equal("Loading", Application.loadedLevelName);
        World.Input("wait 3");
        Assert.Equal("UI", Application.loadedLevelName);
    }
}

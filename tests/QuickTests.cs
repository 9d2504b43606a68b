/*
 * Plays quick games in the Play scene. Play hands QuickGame a GameBuilder before loading and
 * returns the QuickGame on GlobalControl. Turn lands darts directly on named children of the
 * target through HitSomething and then waits for the turn to pass. Scores, turn text and results
 * are read from UI labels, and statistics such as get_180 or quickplay_win from GameContext. A
 * null argument to Play leaves the builder unset, and the game shown starts at 501 with the AI.
 */
using jalriNor.Cs;
using UnityEngine;
using Xunit;

public class QuickTests
{
    static string Label(string name) => Scenes.Active(name).GetComponent<UILabel>().text;
    static GameContext Context => Singleton<GameContext>.Instance;

    static QuickGame Play(GameBuilder builder)
    {
        World.Start();
        Context.opermode = 1; // click (SightStar), the mode World.Restart sets
        QuickGame.SetBuilder(builder);
        // The Play scene is given two seconds to load before GlobalControl is looked up.
        World.Load("Play", 2);
        return GameObject.Find("GlobalControl").GetComponent<QuickGame>();
    }

    static GameBuilder TwoPlayers(int mode, int extra, int order = 0)
    {
        // Builds a Quick game with no AI for players A and B. An order of 0 lets A throw first and
        // 1 lets B.
        return new GameBuilder(GameBuilder.Quick, 0).PlayMode(mode).ExtraNumber(extra).OrderNumber(order).PlayersName("A", "B");
    }

    /// <summary>
    /// A turn of darts on the parts named ("" a miss), then the camera's look and the turn passed.
    /// </summary>
    static void Turn(QuickGame game, params string[] parts)
    {
        foreach (string part in parts)
        {
            // A part that is not found is passed to HitSomething as null, which counts as a miss.
            Transform hit = game.GetTargetObject().transform.FindChild(part);
            game.HitSomething(hit == null ? null : hit.gameObject, DartsManager.Instance.GetNextDart());
        }
        World.Input("wait 3");
    }

    [Fact]
    public void PlayerTurnThenTheAiDartsLandAndScore()
    {
        // A fixed seed makes the random draws, and so the AI's darts, repeat from run to run.
        Random.seed = 7;
        Play(null);
        Assert.Equal("Player's turn, Darts: 3", Label("lb_turn"));
        for (int i = 0; i < 3; i++)
        {
            // Each tap throws one dart in click mode, and three taps use up the player's turn.
            World.Input("tap 320 480", "wait 1");
        }
        Assert.NotEqual("Player: 501", Label("lb_score1"));
        World.Input("wait 3");
        Assert.Equal("AI's turn, Darts: 3", Label("lb_turn"));
        World.Input("wait 4");
        Assert.Equal("AI's turn, Darts: 0", Label("lb_turn"));
        Assert.NotEqual("AI: 501", Label("lb_score2"));
        World.Input("wait 3");
        Assert.Equal("Player's turn, Darts: 3", Label("lb_turn"));
    }

    [Fact]
    public void X01BustsAndTheDoubleOutDecideTheWinnerAndCount()
    {
        // From 222, A's 180 leaves 42 and counts one 180 and three treble 20 hits. B's identical
        // turn leaves get_180 at 1, so only A's turns are counted.
        QuickGame game = Play(TwoPlayers(QuickGame.MODE_501, 222));
        Turn(game, "Board_20_3", "Board_20_3", "Board_20_3");
        Assert.Equal("A: 42", Label("lb_score1"));
        Assert.Equal(1, Context.get_180);
        Assert.Equal(3, Context.tirple60_hit);
        Turn(game, "Board_20_3", "Board_20_3", "Board_20_3");
        Assert.Equal("B: 42", Label("lb_score2"));
        Assert.Equal(1, Context.get_180);
        // below 0, then 22, then 2
        Turn(game, "Board_20_3", "Board_20_1_0", "Board_20_1_1");
        Assert.Equal("A: 2", Label("lb_score1"));
        // B's empty turn passes play back to A on 2.
        Turn(game, "", "", "");
        // 1 left, then 0 off a single: both bust; then the double
        Turn(game, "Board_1_1_0", "Board_2_1_0");
        Assert.Equal("A: 2", Label("lb_score1"));
        Assert.Null(GameObject.Find("lb_result"));
        // Double 1 takes 2 to zero. The win adds to quickplay_win and allows no further throw.
        Turn(game, "Board_1_2");
        Assert.Equal("A wins", Label("lb_result"));
        Assert.Equal(1, Context.quickplay_win);
        Assert.False(game.AllowNewThrow());

        // Replay resets the score to the starting 222 and clears the result.
        World.Input("click btn_replay");
        Assert.Equal("A: 222", Label("lb_score1"));
        Assert.Null(GameObject.Find("lb_result"));
        World.Input("click btn_menu");
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void A180CountsOnlyWhatTheDartsScored()
    {
        QuickGame game = Play(TwoPlayers(QuickGame.MODE_501, 321));
        Turn(game, "Board_20_3", "Board_20_3", "Board_20_3");
        // The first 180 leaves 141.
        Assert.Equal(1, Context.get_180);
        Turn(game, "", "", "");
        // 81, 21, then a bust: 120 scored, no 180
        Turn(game, "Board_20_3", "Board_20_3", "Board_20_3");
        Assert.Equal("A: 21", Label("lb_score1"));
        // The turn scored 120 before the bust, so get_180 stays at 1 even though three trebles
        // were hit.
        Assert.Equal(1, Context.get_180);
    }

    [Fact]
    public void HighScoreEndsAfterItsRounds()
    {
        // With extra number 1 the game ends after one turn each. A's two 50s count as two bulls in
        // hs_bulls.
        QuickGame game = Play(TwoPlayers(QuickGame.MODE_HIGHSCORE, 1));
        Turn(game, "Board_50", "Board_50", "Board_25");
        Assert.Equal("A: 125", Label("lb_score1"));
        Assert.Equal(2, Context.hs_bulls);
        Assert.Null(GameObject.Find("lb_result"));
        Turn(game, "Board_45", "Board_40", "Board_45");
        // B's 130 beats A's 125. quickplay_win, which rose when A won the 501 game, stays 0.
        Assert.Equal("B: 130", Label("lb_score2"));
        Assert.Equal("B wins", Label("lb_result"));
        Assert.Equal(0, Context.quickplay_win);
    }

    [Fact]
    public void SnookerTakesTheBallsInOrderAndTheFirstToClearWins()
    {
        QuickGame game = Play(TwoPlayers(QuickGame.MODE_SNOOKER, 0, 1));
        Assert.True(game.IsSnookerGame());
        Assert.Equal("B's turn, Darts: 3", Label("lb_turn"));
        // Balls count only in order. B's 2 and 3 come out of turn, so only the 1 counts. A then
        // takes 1, 2 and 3, B goes to 4 and A to 6, and B's 5, 6 and 7 clear the seven first.
        Turn(game, "Board_2_1_0", "Board_1_3", "Board_3_2");
        Assert.Equal("B: 1/7", Label("lb_score2"));
        Turn(game, "Board_1_1_0", "Board_2_1_1", "Board_3_1_0");
        Assert.Equal("A: 3/7", Label("lb_score1"));
        Turn(game, "Board_2_2", "Board_3_3", "Board_4_1_0");
        Turn(game, "Board_4_1_0", "Board_5_1_0", "Board_6_1_0");
        Assert.Null(GameObject.Find("lb_result"));
        Turn(game, "Board_5_1_0", "Board_6_1_0", "Board_7_1_0");
        Assert.Equal("B wins", Label("lb_result"));
        Assert.Equal(0, Context.quickplay_win);
    }

    [Fact]
    public void AiTurnInThrowModeWithoutAHand()
    {
        World.Start();
        Random.seed = 7;
        Context.tutorial_over = true;
        Context.opermode = 0;
        Game.operMode = Game.OperMode.Throw;
        // With one AI and order 1, the AI throws first, so no hand is shown and the player may not
        // throw.
        QuickGame.SetBuilder(new GameBuilder(GameBuilder.Quick, 1).PlayMode(QuickGame.MODE_501).ExtraNumber(301).OrderNumber(1).PlayersName("P", "AI"));
        World.Load("Play", 2);
        Assert.Null(GameObject.Find("hand"));
        Assert.False(GameObject.Find("GlobalControl").GetComponent<QuickGame>().AllowNewThrow());
        World.Input("wait 5");
        Assert.Equal("AI's turn, Darts: 0", Label("lb_turn"));
        Assert.NotEqual("AI: 301", Label("lb_score2"));
    }
}

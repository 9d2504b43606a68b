/*
 * Each engine test starts with World.Start and moves time forward only through EngineHost.Frame
 * and EngineHost.Run, so every assertion reads state between those calls. The board, builder and
 * reflection tests build their objects directly and need no engine. The coroutines log
 * Time.frameCount, so a log's length and values show whether a step ran on a given frame or was
 * held back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using jalriNor.Async;
using jalriNor.Cs;
using jalriNor.Cs.Delegates;
using UnityEngine;
using Xunit;

/// <summary>
/// The framework's jobs that stand on their own: Handler, the simple coroutines, GameBuilder,
/// ClassHelper, DelegateExtensions, X01Board and GamePath.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// Logs the frame number at each of its n steps and yields once per frame, so the log's length
    /// counts the frames the coroutine was stepped in.
    /// </summary>
    static IEnumerator Count(List<int> log, int n)
    {
        for (int i = 0; i < n; i++)
        {
            log.Add(Time.frameCount);
            yield return null;
        }
    }

    [Fact]
    public void CoroutineTaskRunsPausesResumesAndStops()
    {
        World.Start();
        var log = new List<int>();
        var finished = new List<bool>();
        CoroutineTask task = Handler.Instance.StartCoroutineWrapper(Count(log, 1000));
        task.onFinish += finished.Add;
        EngineHost.Run(0.2f);
        // Once running, the task has logged more than two steps within 0.2 seconds.
        Assert.True(task.Running && log.Count > 2);
        task.Pause();
        int n = log.Count;
        EngineHost.Run(0.2f);
        // While the task is paused nothing is logged, so the count taken at the pause is unchanged
        // after another run.
        Assert.Equal(n, log.Count);
        task.Unpause();
        EngineHost.Run(0.2f);
        Assert.True(log.Count > n);
        // A Start while it stops changes nothing; once it has stopped, Start goes on from there.
        task.Stop();
        task.Start();
        n = log.Count;
        EngineHost.Run(0.2f);
        Assert.Equal(n, log.Count);
        // Each finish passes its flag to onFinish through the += handler, so the list records
        // every finish in order. Here it shows one true, from the Stop.
        Assert.Equal(new[] { true }, finished);
        task.Start();
        EngineHost.Run(0.2f);
        Assert.True(log.Count > n);
        // Stopping the restarted task fires onFinish a second time, so one task can report several
        // finishes.
        task.Stop();
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { true, true }, finished);
        // A task that runs to its end reports manual = false.
        task = Handler.Instance.StartCoroutineWrapper(Count(log, 2));
        task.onFinish += finished.Add;
        EngineHost.Run(0.2f);
        // Count with n of 2 ends on its own after two steps, and its false follows the two trues
        // already recorded.
        Assert.Equal(new[] { true, true, false }, finished);
        Assert.False(task.Running);
    }

    [Fact]
    public void HandlerDelaysInRealTimeAndSendsMessagesByWhat()
    {
        World.Start();
        // With timeScale at zero, game time stands still. The delay still fires between 0.9 and
        // 1.1 seconds, so HandleDelay counts unscaled time.
        Time.timeScale = 0;
        bool fired = false;
        Handler.Instance.HandleDelay(m => fired = true, 1f);
        EngineHost.Run(0.9f);
        Assert.False(fired);
        EngineHost.Run(0.2f);
        Assert.True(fired);

        var got = new List<object>();
        // The action is registered for what 1 and records the message's payload, or null when the
        // delivered message is null.
        Handler.Instance.AddHandleAction(1, m => got.Add(m == null ? null : m.message));
        Handler.Instance.SendMessage(2);
        Handler.Instance.SendMessage(new Handler.Message { what = 3, message = "c" });
        Assert.Empty(got);
        Handler.Instance.SendMessage(1);
        Handler.Instance.SendMessage(new Handler.Message { what = 1, message = "a" });
        // Messages with what 2 or 3 reach no action. The bare SendMessage(1) yields null and the
        // full message yields "a". got is read with no frame run in between, so delivery happens
        // within SendMessage.
        Assert.Equal(new object[] { null, "a" }, got);
    }

    /// <summary>
    /// Counts every action it receives and returns true from each one.
    /// </summary>
    public class CountingHandler : UIHandler
    {
        public int actions;

        public override bool OnHandleAction(jalriNor.UI.UIAction uiAction, string actionValue, jalriNor.UI.UIEvent uiEvent)
        {
            actions++;
            return true;
        }
    }

    [Fact]
    public void AUIHandlerTakesActionsUntilItIsDestroyed()
    {
        World.Start();
        GameObject go = Scenes.Make("handler", null, default, typeof(CountingHandler));
        CountingHandler handler = go.GetComponent<CountingHandler>();
        // A frame runs after creation and another after Destroy. Only the Click sent between them
        // is counted, so the destroyed handler no longer receives actions.
        EngineHost.Frame();
        jalriNor.UI.UIActionHandler.Instance.Handle(jalriNor.UI.UIAction.Click, "", null);
        UnityEngine.Object.Destroy(go);
        EngineHost.Frame();
        jalriNor.UI.UIActionHandler.Instance.Handle(jalriNor.UI.UIAction.Click, "", null);
        Assert.Equal(1, handler.actions);
    }

    /// <summary>
    /// Logs the frame at the start, again one frame later, and once more after a one-second
    /// SimpleWaitForSeconds.
    /// </summary>
    static IEnumerator Simple(List<int> log)
    {
        log.Add(Time.frameCount);
        yield return null;
        log.Add(Time.frameCount);
        yield return new SimpleWaitForSeconds(1f);
        log.Add(Time.frameCount);
    }

    [Fact]
    public void SimpleCoroutineStepsOnceAFrameAndWaitsSeconds()
    {
        World.Start();
        var log = new List<int>();
        Handler.Instance.StartSimpleCoroutine(Simple(log));
        // After 0.5 seconds the first two entries are on consecutive frames. A total of 0.9
        // seconds is still short of the one-second wait, and 1.1 seconds passes it.
        EngineHost.Run(0.5f);
        Assert.Equal(2, log.Count);
        Assert.Equal(log[0] + 1, log[1]);
        EngineHost.Run(0.4f);
        Assert.Equal(2, log.Count);
        EngineHost.Run(0.2f);
        Assert.Equal(3, log.Count);
    }

    [Fact]
    public void GameBuilderRoundTripsItsText()
    {
        // Build is private and static, so it is reached through reflection. It turns the
        // comma-separated text that ToString gives back into a builder.
        Func<string, GameBuilder> build = s => (GameBuilder)typeof(GameBuilder)
            .GetMethod("Build", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { s });
        GameBuilder b = new GameBuilder(3, 0).PlayMode(GameBuilder.Quick).ExtraNumber(501).OrderNumber(2)
            .PlayersName("Ann", "Bob").Tournament(true);
        GameBuilder c = build(b.ToString());
        Assert.Equal(b.ToString(), c.ToString());
        // The constructor's 3 and 0 become gametype and aiCount, and PlayMode(GameBuilder.Quick)
        // shows as playmode 1.
        Assert.Equal(new object[] { 1, 501, 2, 3, "Ann", "Bob", 0, true },
            new object[] { c.playmode, c.extraNumber, c.order, c.gametype, c.name1, c.name2, c.aiCount, c.isTournament });
        // A text of seven fields with blank names is refused with an exception.
        Assert.ThrowsAny<Exception>(() => build("1,0,0,3, , ,1"));
    }

    /// <summary>
    /// An event kept in Events under a static key field; RemoveEvent is given that field's name.
    /// </summary>
    public class Pinger : System.ComponentModel.Component
    {
        static readonly object EventPing = new object();

        public event EventHandler Ping
        {
            // Both adding and removing go through Events under the one key, so every handler added
            // to Ping joins a single combined delegate.
            add { Events.AddHandler(EventPing, value); }
            remove { Events.RemoveHandler(EventPing, value); }
        }

        public void Fire()
        {
            // Events gives the combined delegate stored under the key, or null when none is
            // stored, and Fire does nothing in that case.
            var h = (EventHandler)Events[EventPing];
            if (h != null) h(this, EventArgs.Empty);
        }
    }

    [Fact]
    public void ClassHelperReadsAndSetsAndDelegatesAreRemoved()
    {
        // HitPoint takes the area first, so GetValue for "area" gives 20. An unknown member name
        // gives null rather than an exception.
        HitPoint hp = new HitPoint(20, 3);
        Assert.Equal(20, ClassHelper.GetValue(hp, "area"));
        Assert.Null(ClassHelper.GetValue(hp, "nothing"));
        HitPoint copy = ClassHelper.DeepClone(hp);
        // The clone is equal by value but is a separate object.
        Assert.True(copy.Equals(hp) && !ReferenceEquals(copy, hp));

        IEnumerator e = new List<int>().GetEnumerator();
        SimpleCoroutine sc = new SimpleCoroutine { Prev = new SimpleCoroutine() };
        // The type is named by a string and the property by a dotted path, so the setter walks
        // from sc to Prev before it sets Enumerator there.
        ClassHelper.SetProperty("SimpleCoroutine", sc, "Prev.Enumerator", e);
        Assert.Same(e, sc.Prev.Enumerator);
        ClassHelper.SetProperty(sc, "Enumerator", e);
        Assert.Same(e, sc.Enumerator);
        // An unknown property name is passed with no exception expected.
        ClassHelper.SetProperty(sc, "Nothing", e);
        // A project type whose namespace is no assembly's name
        jalriNor.Excel.StageInfo stage = new jalriNor.Excel.StageInfo();
        // DataId set by name is read back through ID.
        ClassHelper.SetProperty("jalriNor.Excel.StageInfo", stage, "DataId", 5);
        Assert.Equal(5, stage.ID);
        // A clone through a base type is of the runtime type; a struct's clone has its fields.
        Assert.True(hp.Equals(ClassHelper.DeepClone<object>(hp)));
        Assert.Equal(new Vector3(1, 2, 3), ClassHelper.DeepClone(new Vector3(1, 2, 3)));

        Pinger p = new Pinger();
        int pings = 0;
        p.Ping += (s, a) => pings++;
        p.Ping += (s, a) => pings++;
        p.Fire();
        // Removing by the key field's name drops both handlers at once, so the second Fire adds
        // nothing and the count stays at two from the first Fire.
        DelegateExtensions.RemoveEvent(p, "EventPing");
        p.Fire();
        Assert.Equal(2, pings);
    }

    [Fact]
    public void X01BoardReadsConfigPointsAndHighlights()
    {
        X01Board board = new X01Board();
        // The config text is a multiplier letter followed by the area: D gives 2, T gives 3, S
        // gives 1, and B stands for area 25.
        Assert.Equal(new HitPoint(16, 2), board.GetConfigPoint("D16"));
        Assert.Equal(new HitPoint(20, 3), board.GetConfigPoint("T20"));
        Assert.Equal(new HitPoint(5, 1), board.GetConfigPoint("S5"));
        Assert.Equal(new HitPoint(25, 2), board.GetConfigPoint("DB"));
        Assert.Equal(new HitPoint(25, 1), board.GetConfigPoint("SB"));
        // Each highlight is a Vector4 taken from the hit's area and multiplier. Both bull rings
        // give 0 and 360 as their last two parts.
        Assert.Equal(new Vector4(0.312f, 0.03f, 81, 18), board.GetHighLight(new HitPoint(20, 1)));
        Assert.Equal(new Vector4(0.195f, 0.18f, 63, 18), board.GetHighLight(new HitPoint(5, 3)));
        Assert.Equal(new Vector4(0.012f, 0.03f, 0, 360), board.GetHighLight(new HitPoint(25, 1)));
        Assert.Equal(new Vector4(0, 0.012f, 0, 360), board.GetHighLight(new HitPoint(25, 2)));
    }

    [Fact]
    public void GamePathMovesTheBoardAndResetPutsItBack()
    {
        World.Start();
        Vector3 start = new Vector3(0, 0, 1);
        GameObject go = Scenes.Make("board", null, start, typeof(GamePath));
        GamePath path = go.GetComponent<GamePath>();
        EngineHost.Frame();
        // InitShow returns false for a path name it does not know and true for one it starts.
        Assert.False(path.InitShow("abc", 1));
        Assert.True(path.InitShow("Boardpath_01", 1));
        EngineHost.Run(1);
        // After one second on Boardpath_01 the board has moved right by 0.04 to 0.05 from x = 0.
        Assert.InRange(go.transform.position.x, 0.04f, 0.05f);
        // Reset returns the board to its start at once, with no frame run in between.
        path.Reset();
        Assert.True(start == go.transform.position);
        path.InitShow("Boardpath_03", 1);
        EngineHost.Run(1);
        Assert.InRange(go.transform.position.x, -0.0928f, -0.01f);
        Assert.InRange(go.transform.position.y, -0.081f, -0.079f);
        path.Reset();
        EngineHost.Run(1);
        // After a Reset and then a second of running, the board is still at its start, so the path
        // does not carry on after Reset.
        Assert.True(start == go.transform.position);
    }
}

/*
 * Drives the game through World and EngineHost: each test loads a scene and feeds taps, clicks,
 * keys and waits as input strings. It then runs frames and reads back labels, shaders, layers, the
 * camera pose and achievement state. Tap turns an active object's screen point into a tap command.
 * The last test buys darts until an achievement completes, and checks that its bar appears, goes
 * away and frees AcvBar.count, even when the scene is left while the bar still shows.
 */
using System.Linq;
using jalriNor.Excel;
using UnityEngine;
using Xunit;

/// <summary>
/// The achievement room (AchvCamera) through the example's scene, and an achievement got by play.
/// </summary>
public class AchievementTests
{
    static string Text(string label)
    {
        return Scenes.Active(label).GetComponent<UILabel>().text;
    }

    static void Tap(string name)
    {
        // Scenes.Active must find the object in the loaded scene, because the tap is sent as
        // screen coordinates joined into the command string.
        Vector3 p = Scenes.ScreenPoint(Scenes.Active(name));
        World.Input("tap " + p.x + " " + p.y);
    }

    [Fact]
    public void TapOnAMedalShowsItsNameAndProgress()
    {
        World.Start();
        // A stage_pass of 5 and a completed entry 1 set up one got medal and one locked medal
        // before the scene loads. The asserts expect medal_002 to be got, with Diffuse on layer 9
        // (Board in LayerMask's table), and medal_001 to be locked, with Custom/Gray on layer 10
        // (Obstacle).
        GameContext.Instance.stage_pass = 5;
        ConfigData.Instance.GetAcvList()[1].complete = true;
        World.Load("Fuck");
        GameObject got = Scenes.Active("medal_002"), locked = Scenes.Active("medal_001");
        Assert.Equal(("Diffuse", 9), (got.renderer.material.shader.name, got.layer));
        Assert.Equal(("Custom/Gray", 10), (locked.renderer.material.shader.name, locked.layer));
        Tap("medal_001");
        // Runs six frames so the camera ends within 2.1 units of the tapped medal before the panel
        // is read.
        EngineHost.Run(6);
        Assert.Equal("Stage Runner", Text("lb_title"));
        // The progress 5/20 follows from the stage_pass of 5 set above.
        Assert.EndsWith("5/20", Text("lb_detail"));
        Assert.True(Vector3.Distance(Camera.main.transform.position, locked.transform.position) < 2.1f);
        Assert.True(Scenes.Active("pn_title").GetComponent<UIAnchor>().relativeOffset.x >= 0);
        Assert.True(Scenes.Active("im_link").GetComponent<UISprite>().enabled);
        World.Input("click acv_close");
        // Closing sets the title anchor's offset to exactly -1; while a medal is shown it was 0 or
        // more.
        Assert.Equal(-1, Scenes.Active("pn_title").GetComponent<UIAnchor>().relativeOffset.x);
        Tap("medal_002");
        EngineHost.Run(6);
        Assert.EndsWith("GOT", Text("lb_detail"));
        World.Input("click exit");
        // Leaving the medal view leaves the main camera with no parent.
        Assert.Null(Camera.main.transform.parent);
    }

    [Fact]
    public void EscapeFliesBackThenLeavesThroughLoading()
    {
        World.Start();
        World.Load("Fuck");
        // Records the overview pose so the test can check that the first Escape returns to it.
        Vector3 overview = Camera.main.transform.position;
        Tap("trophy_005");
        EngineHost.Run(6);
        World.Input("key Escape");
        EngineHost.Run(6);
        Assert.True(Vector3.Distance(Camera.main.transform.position, overview) < 0.1f);
        Assert.Equal("Fuck", Application.loadedLevelName);
        // The second Escape leaves the room through the Loading scene with type GOTO_MAIN.
        World.Input("key Escape");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(Loading.GOTO_MAIN, Loading.type);
    }

    [Fact]
    public void TheFourthDartOwnedGetsItsMedalOnceWithABarAndTheRoomShowsItGot()
    {
        World.Start();
        GameContext.Instance.tutorial_over = true;
        World.Load("UI");
        // Gives enough coins that no purchase can fail.
        GameContext.Instance.coins = 100000;
        AchievementInfo medal = ConfigData.Instance.GetAcvList().Single(a => a.id == "medal_005");
        World.Input("click main_shop");
        foreach (string dart in new[] { "Dart_02", "Dart_03" })
        {
            World.Input("click shop_item_" + dart, "click detail_buy", "click detail_close");
        }
        // 3 of 4 darts: nothing yet
        Assert.False(medal.complete);
        Assert.DoesNotContain(EngineHost.SceneObjects(), o => o.name.StartsWith("acv_bar_bg"));
        // Buying the fourth dart and waiting one second completes medal_005 and shows exactly one
        // bar, placed under TopPanal.
        World.Input("click shop_item_Dart_04", "click detail_buy", "wait 1");
        Assert.True(medal.complete);
        GameObject bar = EngineHost.SceneObjects().Single(o => o.name.StartsWith("acv_bar_bg"));
        Assert.Equal("TopPanal", bar.transform.parent.name);
        Assert.Equal("Collector", bar.transform.FindChild("ac_bar_text").GetComponent<UILabel>().text);
        Assert.True(bar.GetComponent<UIAnchor>().relativeOffset.x > 0);
        // After three more seconds the bar is gone and AcvBar.count is back to 0.
        World.Input("wait 3");
        GameContext.Instance.coins = 5;
        Assert.DoesNotContain(EngineHost.SceneObjects(), o => o.name.StartsWith("acv_bar_bg"));
        Assert.Equal(0, AcvBar.count);

        World.Restart();
        // A bar still showing when its scene goes frees its slot too.
        World.Load("UI");
        // With board_number at 2, one second in the UI scene raises AcvBar.count to 1.
        GameContext.Instance.board_number = 2;
        World.Input("wait 1");
        Assert.Equal(1, AcvBar.count);
        // Loading the medal room while that bar shows drops the count to 0, and medal_005,
        // completed before the restart, still reads GOT.
        World.Load("Fuck");
        Assert.Equal(0, AcvBar.count);
        Tap("medal_005");
        EngineHost.Run(6);
        Assert.EndsWith("GOT", Text("lb_detail"));
    }
}

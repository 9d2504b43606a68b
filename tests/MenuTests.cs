/*
 * Drives the UI scene through World.Input commands such as click, key and wait, then checks which
 * named objects are active. Menu sets tutorial_over on a new world before UI loads. The
 * daily-reward test instead reaches UI by letting Loading run for three seconds. Purchases are
 * completed by calling UnityHandler.PurchaseSuccess directly, because a store request alone grants
 * nothing.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu (scene UI): its states, its panels and the ways into the games.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Looks only at active objects, so a panel that exists but is hidden counts as not shown.
    /// </summary>
    static bool Shown(string name)
    {
        return EngineHost.SceneObjects().Any(o => o.active && o.name == name);
    }

    static void Menu()
    {
        World.Start();
        GameContext.Instance.tutorial_over = true;
        World.Load("UI");
    }

    [Fact]
    public void StateButtonsChangeThePanelAndEscapeGoesBackThenAsksToQuit()
    {
        Menu();
        // Two clicks go from main to quick play and then to the 501 start panel, which replaces
        // both earlier panels.
        World.Input("click main_quick", "click quickplay_501");
        Assert.True(Shown("fivezeroone_startpanel"));
        Assert.False(Shown("quickplaypanel") || Shown("mainpanel"));
        World.Input("key Escape");
        Assert.True(Shown("quickplaypanel"));
        Assert.False(Shown("fivezeroone_startpanel"));
        // The main state entered a second time (its Reset hides the daily panel, now inactive).
        World.Input("click quickplay_back");
        Assert.True(Shown("mainpanel") && !Shown("quickplaypanel"));
        // The half-second wait lets the exit panel's layout reach its end before the offsets are
        // read. Main stays active underneath it.
        World.Input("key Escape", "wait 0.5");
        ExitUIManager exit = MainUi.Instance.exitUI;
        Assert.True(Shown("exitpanel") && Shown("mainpanel"));
        // No ad shows in the exit panel: its layout moves all the way to the no-ad offsets.
        Assert.Equal(exit.titleNoAd, exit.title.relativeOffset.y, 4);
        Assert.Equal(exit.buttonsNoAd, exit.buttons.relativeOffset.y, 4);
        World.Input("click exit_no");
        Assert.False(Shown("exitpanel"));
    }

    [Fact]
    public void ShopBuysWithCoinsOpensTheCoinShopWhenTooFewAndEquipsOwnedDarts()
    {
        Menu();
        GameContext context = GameContext.Instance;
        // Coins are set to ten more than the price, so the purchase leaves exactly 10.
        int price = ConfigData.Instance.GetDartShopMap()["Dart_10"].priceC;
        context.coins = price + 10;
        World.Input("click main_shop", "click shop_item_Dart_10", "click detail_buy");
        Assert.Equal(10, context.coins);
        // The preview is a copy without its Dart; the prefab that the games load keeps its own.
        Assert.NotNull(((GameObject)Resources.Load("Prefabs/Dart_10")).GetComponent<Dart>());
        Assert.True(ConfigData.Instance.HasItem("Dart_10"));
        // detail_ok on an owned dart equips it and closes the detail panel.
        World.Input("click detail_ok");
        Assert.Equal("Dart_10", context.currentdart);
        Assert.False(Shown("detailpanel"));

        // With 10 coins, Dart_11 cannot be paid for. The buy opens the coin panel and changes
        // neither coins nor ownership.
        World.Input("click shop_item_Dart_11", "click detail_buy");
        Assert.True(Shown("coinpanel"));
        Assert.Equal(10, context.coins);
        Assert.False(ConfigData.Instance.HasItem("Dart_11"));
        // A dart not owned is not equipped.
        World.Input("click detail_ok");
        Assert.Equal("Dart_10", context.currentdart);
        // The store answers unpaid: a coin pack asked for adds nothing.
        World.Input("click shop_shopbuycash_buy_5", "wait 0.5");
        Assert.Equal(10, context.coins);
    }

    [Fact]
    public void DailyRewardIsOfferedAfterLoadingAndClaimedOnceADay()
    {
        World.Start();
        GameContext.Instance.tutorial_over = true;
        World.Load("Loading", 3);
        Assert.Equal("UI", Application.loadedLevelName);
        Assert.True(Shown("main_daily"));
        // daily_day_0 is clicked twice, but coins equal one reward_num, so the second click grants
        // nothing.
        World.Input("click daily_day_0", "click daily_day_0");
        int reward = ConfigData.Instance.GetDailyList()[0].reward_num;
        Assert.Equal(reward, GameContext.Instance.coins);

        // A return to main later in the same session offers no daily panel, and the coins stay as
        // they were.
        Loading.Load(Loading.GOTO_MAIN, null);
        EngineHost.Run(3);
        Assert.Equal("UI", Application.loadedLevelName);
        Assert.False(Shown("main_daily"));
        Assert.Equal(reward, GameContext.Instance.coins);
    }

    [Fact]
    public void LockedStageShowsTheDialogAndAnOpenedOneStartsThroughLoading()
    {
        Menu();
        // Only index 2 is opened, so stage_3 stays locked, opens the stage dialog and leaves
        // LevelIndex at -1. stage_2 sets index 2, and its level label later reads Level 3.
        ConfigData.Instance.GetStageList()[2].Opened = true;
        World.Input("click main_stage", "click stage_3");
        Assert.True(Shown("dialog_stage") && !Shown("dialog_quick"));
        Assert.Equal(-1, StageGame.LevelIndex);
        World.Input("click dialog_close", "click stage_2", "click stagestart_play");
        Assert.Equal(2, StageGame.LevelIndex);
        // stagestart_play goes through Loading with the stage type set, and after three seconds
        // the Stage scene is up.
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(Loading.GOTO_Stage, Loading.type);
        EngineHost.Run(3);
        Assert.Equal("Stage", Application.loadedLevelName);
        Assert.Equal("Level 3", Scenes.Active("lb_level").GetComponent<UILabel>().text);
    }

    [Fact]
    public void QuickModeGoesToLoadingWithItsBuilderOnceBoughtAndComesBackToQuickPlay()
    {
        Menu();
        World.Input("click main_quick", "click quick_snooker");
        Assert.True(Shown("dialog_quick"));
        // mode_snooker is still false after the buy request. Only the direct PurchaseSuccess with
        // the snooker index unlocks it and closes the dialog.
        World.Input("click dialog_buy", "wait 0.5");
        Assert.False(GameContext.Instance.mode_snooker);
        UnityHandler.Instance.PurchaseSuccess("" + DoodleListener.SNOONKER_INDEX);
        Assert.False(Shown("dialogpanel"));
        World.Input("click quick_snooker");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(Loading.GOTO_QUICK, Loading.type);
        // QuickGame keeps its builder in a non-public static field, taken here as the first field
        // of type GameBuilder.
        GameBuilder builder = (GameBuilder)typeof(QuickGame).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
            .First(f => f.FieldType == typeof(GameBuilder)).GetValue(null);
        Assert.Equal(QuickGame.MODE_SNOOKER, builder.playmode);
        Assert.Equal(GameBuilder.Quick, builder.gametype);
        EngineHost.Run(3);
        Assert.Equal("Play", Application.loadedLevelName);
        // The snooker score label starts at 0 of 7 for the AI.
        Assert.Equal("AI: 0/7", Scenes.Active("lb_score2").GetComponent<UILabel>().text);

        // Returning to main with the builder passed lands on the quick play panel instead of the
        // main panel.
        Loading.Load(Loading.GOTO_MAIN, builder);
        EngineHost.Run(3);
        Assert.Equal("UI", Application.loadedLevelName);
        Assert.True(Shown("quickplaypanel") && !Shown("mainpanel"));
    }
}

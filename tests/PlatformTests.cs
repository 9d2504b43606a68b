/*
 * Checks what the UnityHandler callbacks do to GameContext and ConfigData: purchases by product
 * index, server times driving the login streak, and video rewards. It also checks the version
 * AndroidManager falls back to. The callbacks are called directly with string arguments, so the
 * only effects are those made by the handlers themselves.
 */
using System;
using jalriNor.Excel;
using UnityEngine;
using Xunit;

public class PlatformTests
{
    /// <summary>
    /// Seconds in one day, used to build server times relative to the first login.
    /// </summary>
    const long DAY = 86400;

    static void StartAtLoading()
    {
        World.Start();
        World.Load("Loading");
    }

    [Fact]
    public void EachPurchaseSuccessGivesWhatItBought()
    {
        StartAtLoading();
        GameContext context = GameContext.Instance;
        // Coins add up step by step. Index 0 gives 1000. Index 2 adds 7000 and ad_free. Index 9
        // adds 8000 with Dart_10 and Dart_11, making three darts with Dart_01. Index 8 adds 5000
        // and moves the special offer index from 0 to 2.
        UnityHandler.Instance.PurchaseSuccess("0");
        Assert.Equal(1000, context.coins);
        Assert.False(context.ad_free);
        UnityHandler.Instance.PurchaseSuccess("2");
        Assert.Equal(8000, context.coins);
        Assert.True(context.ad_free);
        UnityHandler.Instance.PurchaseSuccess("6");
        Assert.True(context.mode_snooker);
        Assert.False(context.mode_golf);
        UnityHandler.Instance.PurchaseSuccess("7");
        Assert.True(context.mode_golf);
        UnityHandler.Instance.PurchaseSuccess("9");
        Assert.Equal(16000, context.coins);
        Assert.True(ConfigData.Instance.HasItem("Dart_10") && ConfigData.Instance.HasItem("Dart_11"));
        Assert.Equal(3, context.darts_number);
        Assert.Equal(0, ConfigData.Instance.GetSpecialOfferIndex());
        UnityHandler.Instance.PurchaseSuccess("8");
        Assert.Equal(21000, context.coins);
        Assert.Equal(2, ConfigData.Instance.GetSpecialOfferIndex());
    }

    [Fact]
    public void APurchaseAskedOfTheStoreAddsNothing()
    {
        StartAtLoading();
        // Purchase only asks the store, and after a second nothing has been granted.
        DoodlePlatform.Purchase(1);
        EngineHost.Run(1);
        Assert.Equal(0, GameContext.Instance.coins);
        Assert.False(GameContext.Instance.ad_free);
    }

    [Fact]
    public void TheLoginStreakFollowsTheServerTime()
    {
        World.Start();
        GameContext context = GameContext.Instance;
        context.tutorial_over = true;
        StageInfo stage = ConfigData.Instance.GetStageList()[0];
        // TodayPlayed is saved as true before Loading, so the first login of the day can be seen
        // clearing it.
        stage.TodayPlayed = true;
        ConfigData.Instance.GetDataModel().Update(stage);
        World.Load("Loading", 3);
        Assert.Equal("UI", Application.loadedLevelName);
        Assert.Equal(1, context.continuous_log);
        Assert.False(stage.TodayPlayed);
        Assert.True(MainUi.GotServerTime);
        long first = long.Parse(context.last_log_time);
        Assert.True(Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - first) < 60);
        // Relative to the first login, one day and 10 s raises the streak to 2. A later time on
        // that same day keeps 2. Two days and 20 s gives 3. A jump to five days starts it over at
        // 1.
        long[] times = { first + DAY + 10, first + DAY + 100, first + 2 * DAY + 20, first + 5 * DAY };
        int[] logs = { 2, 2, 3, 1 };
        for (int i = 0; i < times.Length; i++)
        {
            UnityHandler.Instance.GetServerTime(times[i].ToString());
            Assert.Equal(logs[i], context.continuous_log);
        }
        // One day after the last login, a streak of 7 becomes 1 rather than 8.
        context.continuous_log = 7;
        UnityHandler.Instance.GetServerTime((first + 6 * DAY).ToString());
        Assert.Equal(1, context.continuous_log);
    }

    [Fact]
    public void AVideoWatchedInTheMenuAddsCoinsOnce()
    {
        StartAtLoading();
        World.Load("UI");
        // Each VideoPlayOver in the menu adds 200, so reloading through Loading and UI lets a
        // second one bring the total to 400.
        UnityHandler.Instance.Handle("VideoPlayOver");
        Assert.Equal(200, GameContext.Instance.coins);
        World.Load("Loading");
        World.Load("UI");
        UnityHandler.Instance.Handle("VideoPlayOver");
        Assert.Equal(400, GameContext.Instance.coins);
        // A message name that Handle does not know throws ArgumentException.
        Assert.Throws<ArgumentException>(() => UnityHandler.Instance.Handle("VideoDone"));
    }

    [Fact]
    public void AndroidManagerWithoutAnActivityTakesVersion7()
    {
        World.Start();
        // With the default activity the check is true. After Activity is set to null and the world
        // restarts, the private androidVersion field holds 7.
        Assert.True(AndroidManager.Instance.IsHigherThan23());
        EngineHost.Activity = null;
        World.Restart();
        Assert.Equal(7, typeof(AndroidManager).GetField("androidVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AndroidManager.Instance));
    }
}

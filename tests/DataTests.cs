/*
 * Checks that game data built from the generator's rows persists across sessions, along with item
 * ownership, stage flags and GameContext values. Each test begins with World.Start, which returns
 * the folder holding the database files. Values are then read back after a World.Restart, after a
 * second load, or after a World.Start on the same path.
 */
using System.Collections;
using System.IO;
using System.Linq;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Excel;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// For each type DartsGenerator reports, compares the number of generated rows with the number
    /// the data model holds. Query is generic, so it is reached through reflection with
    /// MakeGenericMethod over the runtime type, and its result is read as a non-generic IList.
    /// </summary>
    static void AssertRowsAsGenerated()
    {
        DartsGenerator generator = new DartsGenerator();
        foreach (System.Type type in generator.GetTypes())
        {
            IList rows = (IList)typeof(SqliteOrmModel).GetMethod("Query").MakeGenericMethod(type).Invoke(ConfigData.Instance.GetDataModel(), null);
            Assert.Equal(generator.GetRows(type).Count, rows.Count);
        }
    }

    [Fact]
    public void LoadingMakesTheDatabaseOnceWithTheGeneratorsRows()
    {
        string path = World.Start();
        World.Load("Loading");
        Assert.True(File.Exists(Path.Combine(path, "darts.db")));
        // The check runs again after a restart and a second load, so rows inserted a second time
        // would show up as unequal counts.
        AssertRowsAsGenerated();
        World.Restart();
        World.Load("Loading");
        AssertRowsAsGenerated();
    }

    [Fact]
    public void AnItemGotIsOwnedAndCountedAfterARestart()
    {
        World.Start();
        World.Load("Loading");
        // Dart_10 is got twice, Board_04 once, and Nothing_01 is neither kind. After the restart
        // the dart count is two, Dart_01 plus Dart_10, so the repeated Dart_10 is not counted
        // again.
        Assert.False(ConfigData.Instance.HasItem("Dart_10"));
        ConfigData.Instance.GotDartOrBoard("Dart_10");
        ConfigData.Instance.GotDartOrBoard("Dart_10");
        ConfigData.Instance.GotDartOrBoard("Board_04");
        ConfigData.Instance.GotDartOrBoard("Nothing_01");
        World.Restart();
        Assert.True(ConfigData.Instance.HasItem("Dart_10"));
        Assert.True(ConfigData.Instance.HasItem("Board_04"));
        Assert.True(ConfigData.Instance.HasItem("Dart_01"));
        Assert.False(ConfigData.Instance.HasItem("Dart_11"));
        Assert.False(ConfigData.Instance.HasItem("Nothing_01"));
        Assert.Equal(2, GameContext.Instance.darts_number);
        Assert.Equal(2, GameContext.Instance.board_number);
        // The map's keys are compared as a sequence with the generator's DartsShop ids, so both
        // the ids and their order must match.
        Assert.Equal(new DartsGenerator().GetRows(typeof(DartsShop)).Cast<DartsShop>().Select(d => d.id), ConfigData.Instance.GetDartShopMap().Keys);
    }

    [Fact]
    public void AStageUpdatedKeepsTodayPlayedAndOpened()
    {
        World.Start();
        // Index 3 starts neither opened nor played today. Index 4 is checked at the end to show
        // that updating one row leaves its neighbour unchanged.
        StageInfo stage = ConfigData.Instance.GetStageList()[3];
        Assert.False(stage.Opened || stage.TodayPlayed);
        stage.Opened = true;
        stage.TodayPlayed = true;
        ConfigData.Instance.GetDataModel().Update(stage);
        World.Restart();
        stage = ConfigData.Instance.GetStageList()[3];
        Assert.True(stage.Opened && stage.TodayPlayed);
        Assert.Equal("snooker", stage.GameType);
        Assert.False(ConfigData.Instance.GetStageList()[4].Opened);
    }

    [Fact]
    public void GameContextStartsAtItsDefaultsAndKeepsWhatIsSet()
    {
        string path = World.Start();
        GameContext context = GameContext.Instance;
        Assert.Equal(0, context.coins);
        Assert.Equal("0", context.last_log_time);
        Assert.Equal("Dart_01", context.currentdart);
        Assert.True(context.musicon && context.soundon);
        Assert.False(context.tutorial_over || context.ad_free);
        context.coins = 250;
        context.tutorial_over = true;
        context.musicon = false;
        context.currentdart = "Dart_10";
        context.last_log_time = "1700000000";
        // Starting again on the saved path reopens the same folder, and no save call is made in
        // between, so the values set above must already be stored.
        World.Start(path);
        context = GameContext.Instance;
        Assert.Equal(250, context.coins);
        Assert.True(context.tutorial_over);
        Assert.False(context.musicon);
        Assert.Equal("Dart_10", context.currentdart);
        Assert.Equal("1700000000", context.last_log_time);
    }

    [Fact]
    public void ModelTestMakesTestDb()
    {
        string path = World.Start();
        // The component is given one frame before test.db is looked for.
        new GameObject("ModelTest").AddComponent<ModelTest>();
        EngineHost.Frame();
        Assert.True(File.Exists(Path.Combine(path, "test.db")));
    }
}

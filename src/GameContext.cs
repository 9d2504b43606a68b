/*
 * Keeps the saved state in PlayerPrefs: every getter reads its key again, with a default when the
 * key is missing, so nothing is cached. Every int and bool setter goes through Set, which writes
 * the value, saves PlayerPrefs to disk at once and then runs AchvCamera.CheckAchv, so any counter
 * change is checked for achievements straight away. The two string properties write PlayerPrefs
 * directly, so they are neither saved at once nor checked. Bools are stored as 1 or 0; music and
 * sound default to on, and everything else defaults to off or zero. "coins += 10" reads once and
 * calls Set once.
 */
using UnityEngine;
using jalriNor.Cs;

/// <summary>
/// The player's saved state: each value is kept in PlayerPrefs as it is set, and an achievement
/// whose counter reaches its goal is got then.
/// </summary>
public class GameContext : Singleton<GameContext>
{
    public int coins { get { return Get("coins", 0); } set { Set("coins", value); } }
    public int continuous_log { get { return Get("continuous_log", 0); } set { Set("continuous_log", value); } }
    public int lastgotday { get { return Get("lastgotday", 0); } set { Set("lastgotday", value); } }
    public int lastgotyear { get { return Get("lastgotyear", 0); } set { Set("lastgotyear", value); } }
    public int got_free_dart_day { get { return Get("got_free_dart_day", 0); } set { Set("got_free_dart_day", value); } }
    public int got_free_board_day { get { return Get("got_free_board_day", 0); } set { Set("got_free_board_day", value); } }
    public string last_log_time { get { return PlayerPrefs.GetString("last_log_time", "0"); } set { PlayerPrefs.SetString("last_log_time", value); } }
    public int hs_bulls { get { return Get("hs_bulls", 0); } set { Set("hs_bulls", value); } }
    public int quickplay_win { get { return Get("quickplay_win", 0); } set { Set("quickplay_win", value); } }
    public int stage_pass { get { return Get("stage_pass", 0); } set { Set("stage_pass", value); } }
    public int tirple60_hit { get { return Get("tirple60_hit", 0); } set { Set("tirple60_hit", value); } }
    // the darts and boards owned, the starting Dart_01 and Board_01 included
    public int darts_number { get { return Get("darts_number", 1); } set { Set("darts_number", value); } }
    public int board_number { get { return Get("board_number", 1); } set { Set("board_number", value); } }
    public int get_180 { get { return Get("get_180", 0); } set { Set("get_180", value); } }
    /// <summary>
    /// With nothing stored, the current dart is the starting Dart_01.
    /// </summary>
    public string currentdart { get { return PlayerPrefs.GetString("currentdart", "Dart_01"); } set { PlayerPrefs.SetString("currentdart", value); } }
    public bool tutorial_over { get { return Get("tutorial_over", 0) == 1; } set { Set("tutorial_over", value ? 1 : 0); } }
    public int opermode { get { return Get("opermode", 0); } set { Set("opermode", value); } }
    public bool musicon { get { return Get("musicon", 1) == 1; } set { Set("musicon", value ? 1 : 0); } }
    public bool soundon { get { return Get("soundon", 1) == 1; } set { Set("soundon", value ? 1 : 0); } }
    public bool ad_free { get { return Get("ad_free", 0) == 1; } set { Set("ad_free", value ? 1 : 0); } }
    public bool mode_golf { get { return Get("mode_golf", 0) == 1; } set { Set("mode_golf", value ? 1 : 0); } }
    public bool mode_snooker { get { return Get("mode_snooker", 0) == 1; } set { Set("mode_snooker", value ? 1 : 0); } }
    public int special_sum { get { return Get("special_sum", 0); } set { Set("special_sum", value); } }

    private static int Get(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    /// <summary>
    /// The value is written and saved before CheckAchv runs, so any read through GameContext during
    /// that check already sees the new value.
    /// </summary>
    private static void Set(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        AchvCamera.CheckAchv();
    }
}

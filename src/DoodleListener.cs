/*
 * A Unity component that turns callbacks from UnityHandler into game state. Purchase ids 0 to 5
 * add coins from the cash-shop config. Ids 6 and 7 unlock the snooker and golf modes, and ids 8 to
 * 12 go through LtoBuy. Server time drives a daily login streak and clears each stage's
 * daily-played flag. Video-ad messages update the ad buttons or grant a reward, depending on the
 * loaded scene. Every path writes to the shared GameContext singleton, logs through FlurryLogger,
 * and refreshes MainUi or StageUIManager only when an instance exists.
 */
using UnityEngine;
using System.Collections.Generic;
using jalriNor.Cs;
using jalriNor;
using jalriNor.Excel;
public class DoodleListener : MonoBehaviour {
    /// <summary>
    /// Purchase ids that OnPurchaseSuccess maps to a mode unlock (6, 7) and to the first offer of
    /// LtoBuy (8, where offer index is id minus 8).
    /// </summary>
    public const int SNOONKER_INDEX = 6;
    public const int GOLF_INDEX = 7;
    public const int LTO_INDEX = 8;
    private const long DAY_SECOND = 86400;
    /// <summary>
    /// Filled in Start and read by list position, so purchase id 0 to 5 must match row order in the
    /// cash-shop config.
    /// </summary>
    private List<CashShop> cashPriceList;
    /// <summary>
    /// Indexed by purchase id and used only to label the Cash_Purchased log in OnPurchaseSuccess.
    /// </summary>
    private string[] products = new string[] { "Coin1.99", "Coin4.99", "Coin9.99", "Coin19.99", "Coin49.99", "Coin99.99", "SNOOKER", "GOLF", "LTO1", "LTO2", "LTO3", "LTO4", "LTO5" };
    private string[] prices = new string[] { "1.99", "4.99", "9.99", "19.99", "49.99", "99.99", "1.99", "1.99", "1.99", "2.99", "2.99", "2.99", "2.99", "2.99" };
	/// <summary>
	/// Subscribes the three handlers and loads cashPriceList. A purchase callback arriving before
	/// Start would index a null list.
	/// </summary>
	void Start () {
        UnityHandler.Instance.onPurchaseSuccess += OnPurchaseSuccess;
        UnityHandler.Instance.onGetServerTime += OnGetServerTime;
        UnityHandler.Instance.onHandle += OnHandle;
        cashPriceList = Singleton<ConfigData>.Instance.GetCashShopList();
    }
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Applies one successful purchase, then always logs it and refreshes the buy UI. A coin id
    /// adds cashPriceList[id].num coins; for example, id 2 adds row 2's num.
    /// </summary>
    private void OnPurchaseSuccess(int id) {
        switch (id) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                Singleton<GameContext>.Instance.coins += cashPriceList[id].num;
                Singleton<FlurryLogger>.Instance.Cash_Out("BuyCash",cashPriceList[id].num);
                break;
            case GOLF_INDEX:
                Singleton<GameContext>.Instance.mode_golf = true;
                Singleton<FlurryLogger>.Instance.Golf_Purchased(1);
                break;
            case SNOONKER_INDEX:
                Singleton<GameContext>.Instance.mode_snooker = true;
                Singleton<FlurryLogger>.Instance.Snooker_Purchased(1);
                break;
            case LTO_INDEX:
            case 9:
            case 10:
            case 11:
            case 12:
                // Shifts the id to an offer index: id 10 gives LtoBuy(2).
                LtoBuy(id - LTO_INDEX);
                break;

        }
        Singleton<FlurryLogger>.Instance.Cash_Purchased(prices[id], products[id]);
        if (MainUi.Instance != null) {
            MainUi.Instance.RefreshBuy();
        }
        if (id > 0 && id < 6) {
            Singleton<GameContext>.Instance.ad_free = true;
        }
    }
    /// <summary>
    /// Grants one limited-time offer by index 0 to 4. Each offer unlocks its own items, and all
    /// offers add coins from coinarray. For example, index 2 grants Board_05 and Board_04, adds
    /// 8000 coins, logs "LTO3", sets special_sum to 2 and calls SpecialBuyed(2). It is public
    /// static, so callers outside a purchase callback can apply an offer too.
    /// </summary>
    public static void LtoBuy(int index) {
        int[] coinarray = new int[] { 5000,8000,8000,13000,13000,13000};
        switch (index) {
            case 0:
                Singleton<GameContext>.Instance.mode_snooker = true;
                Singleton<GameContext>.Instance.mode_golf = true;
                Singleton<FlurryLogger>.Instance.First_LTO(1);
                break;
            case 1:
                Singleton<ConfigData>.Instance.GotDartOrBoard("Dart_10");
                Singleton<ConfigData>.Instance.GotDartOrBoard("Dart_11");
                Singleton<FlurryLogger>.Instance.Second_LTO(1);
                break;
            case 2:
                Singleton<ConfigData>.Instance.GotDartOrBoard("Board_05");
                Singleton<ConfigData>.Instance.GotDartOrBoard("Board_04");
                Singleton<FlurryLogger>.Instance.Third_LTO(1);
                break;
            case 3:
                Singleton<ConfigData>.Instance.GotDartOrBoard("Dart_12");
                Singleton<FlurryLogger>.Instance.Fourth_LTO(1);
                break;
            case 4:
                Singleton<ConfigData>.Instance.GotDartOrBoard("Board_06");
                Singleton<FlurryLogger>.Instance.Fifth_LTO(1);
                break;
        }
        Singleton<GameContext>.Instance.coins += coinarray[index];
        Singleton<FlurryLogger>.Instance.Cash_Out("LTO"+(index+1), coinarray[index]);
        Singleton<GameContext>.Instance.special_sum = index;
        Singleton<ConfigData>.Instance.SpecialBuyed(index);
        if (MainUi.Instance != null) {
            MainUi.Instance.RefreshSpecial();
        }
    }
    /// <summary>
    /// Handles the server time, counted in seconds since DAY_SECOND is 86400. The UI is notified on
    /// every call. The streak and daily flags change only when at least a day has passed since
    /// last_log_time.
    /// </summary>
    public void OnGetServerTime(long time) {
        // A stored value shorter than five characters is treated as no previous login. Resetting
        // it to "0" also keeps the long.Parse below from reading an empty string.
        if (Singleton<GameContext>.Instance.last_log_time.Length < 5) {
            Singleton<GameContext>.Instance.last_log_time = "0";
        }
        if (MainUi.Instance != null) {
            MainUi.Instance.GotServerTime_();
        }
        // Static flag, so the result is recorded even when no MainUi instance is loaded yet.
        MainUi.GotServerTime = true;
        long last = long.Parse(Singleton<GameContext>.Instance.last_log_time);
        long delta = time - last;
        // Under one day since the last recorded login leaves the streak and last_log_time
        // unchanged.
        if (last != 0 && delta < DAY_SECOND) {
            return;
        }
        // A first login, or a gap over 172800 seconds, restarts the streak at 1. A gap from one to
        // two days, both ends included, continues it: 1 through 7, then back to 1.
        if (last == 0 || delta > 2 * DAY_SECOND) {
            Singleton<GameContext>.Instance.continuous_log = 1;
        } else {
            if (Singleton<GameContext>.Instance.continuous_log < 7) {
                Singleton<GameContext>.Instance.continuous_log = Singleton<GameContext>.Instance.continuous_log + 1;
            } else {
                Singleton<GameContext>.Instance.continuous_log = 1;
            }
        }
        Singleton<GameContext>.Instance.last_log_time = time + string.Empty;
        List<StageInfo> stage_list = Singleton<ConfigData>.Instance.GetStageList();
        ConfigData.Model model = Singleton<ConfigData>.Instance.GetDataModel();
        // Clears every stage's TodayPlayed and writes each row back through the data model, so the
        // reset is stored and not only held in memory.
        for (int i = 0; i < stage_list.Count; i++) {
            stage_list[i].TodayPlayed = false;
            model.Update(stage_list[i]);
        }
    }
    /// <summary>
    /// Reacts to video-ad events from UnityHandler.
    /// </summary>
    public void OnHandle(UnityHandler.Message message) {
        switch (message) {
            case UnityHandler.Message.VideoAdReceived:
                if (VideoAdManager.Instance != null) {
                    VideoAdManager.Instance.UpdateStatus(true);
                }
                // Static flag set before the instance check, so the availability is known to a
                // StageUIManager created later.
                StageUIManager.GotVideo= true;
                if (StageUIManager.Instance != null) {
                    StageUIManager.Instance.UpdateVideoBtn(true);
                }
                break;
            case UnityHandler.Message.VideoFailed:
                StageUIManager.GotVideo = false;
                if (VideoAdManager.Instance != null) {
                    VideoAdManager.Instance.UpdateStatus(false);
                }
                if (StageUIManager.Instance != null) {
                    StageUIManager.Instance.UpdateVideoBtn(false);
                }
                break;
            case UnityHandler.Message.VideoPlayOver:
                // The reward depends on the loaded scene. In "UI" it adds 200 coins. In "Stage" it
                // hands off to StageUIManager.VideoAdPlayOver. Any other scene gets neither.
                if (Application.loadedLevelName.Equals("UI")) {
                    if (MainUi.Instance != null) {
                        MainUi.Instance.GotVideoAd();
                    }
                    Singleton<GameContext>.Instance.coins += 200;
                    Singleton<FlurryLogger>.Instance.Cash_Out("VideoAd",200);
                    Singleton<FlurryLogger>.Instance.Ad_Over("free_coin");
                } else if (Application.loadedLevelName.Equals("Stage")){
                    if (StageUIManager.Instance != null) {
                        StageUIManager.Instance.VideoAdPlayOver();
                    }
                    Singleton<FlurryLogger>.Instance.Ad_Over("stage_relive");
                }
                break;
        }
    }
   
}

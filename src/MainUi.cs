using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.UI;

/// <summary>
/// The main menu scene: the coins, the shop's items, the panels over the states (coin shop, daily
/// reward, item detail, dialog, exit) and the buttons that start each game.
/// </summary>
public class MainUi : MonoBehaviour
{
    public static MainUi Instance;
    public static bool GotServerTime;
    public static bool IsAdShowed;
    private static GameBuilder backBuilder;

    public DoodleGameUIManager uiManager;
    public CoinUIManger coinUI;
    public DailyUIManager dailyUI;
    public DetailUIManager detailUI;
    public DialogUIManager dialogUI;
    public ExitUIManager exitUI;
    public UILabel lbCoins;
    public GameObject dartList, boardList;
    public GameObject special;
    public UILabel lbSpecial;
    public string packageName = "com.darts";
    private Dictionary<string, UILabel> items = new Dictionary<string, UILabel>();
    private int buyIndex;

    /// <summary>
    /// One button for each dart and board of the shop, named "shop_item_" + its id.
    /// </summary>
    void Awake()
    {
        Instance = this;
        foreach (DartsShop config in Singleton<ConfigData>.Instance.GetDartShopMap().Values)
        {
            GameObject list = config.id.StartsWith("Board") ? boardList : dartList;
            GameObject item = new GameObject("shop_item_" + config.id);
            item.transform.parent = list.transform;
            item.transform.localPosition = new Vector3(list.transform.childCount * 120, 0, 0);
            item.AddComponent<UIEvent>();
            items[config.id] = item.AddComponent<UILabel>();
        }
        RefreshAllItem(true, true);
    }

    /// <summary>
    /// Runs after DoodleGameUIManager's Start (on the same object, added before), so the states exist.
    /// </summary>
    void Start()
    {
        UIActionHandler.Instance.onHandleAction += OnHandleAction;
        if (backBuilder != null)
        {
            backBuilder = null;
            uiManager.ChangeState(DoodleGameUIManager.STATE_QUICKPLAY);
        }
        if (!IsAdShowed)
        {
            DoodlePlatform.ShowAds();
            IsAdShowed = true;
        }
        RefreshSpecial();
        if (GotServerTime)
        {
            GotServerTime_();
        }
    }

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= OnHandleAction;
    }

    void Update()
    {
        lbCoins.text = string.Empty + Singleton<GameContext>.Instance.coins;
        // Escape closes the panel on top, else goes back a state, else asks whether to quit.
        if (Input.GetKeyUp(KeyCode.Escape) && !HideUI(exitUI) && !HideUI(dialogUI) && !HideUI(coinUI)
            && !HideUI(detailUI) && !HideUI(dailyUI) && !uiManager.Back())
        {
            ShowUI(exitUI);
            if (!Singleton<GameContext>.Instance.ad_free && !DoodlePlatform.IsFullScreenSmallIsShowing())
            {
                exitUI.HideAd();
            }
        }
    }

    /// <summary>
    /// A match of the quick play sends its builder back: the menu opens at the quick play panel.
    /// </summary>
    public static void BackFromGame(GameBuilder builder)
    {
        backBuilder = builder;
    }

    public void GotServerTime_()
    {
        StartCoroutine(OfferDaily());
    }

    /// <summary>
    /// The listener counts the day's login just after it tells of the time, so the offer waits a
    /// frame; the day is the one DailyItem claims on, and a claimed day is not offered again.
    /// </summary>
    IEnumerator OfferDaily()
    {
        yield return null;
        GameContext context = Singleton<GameContext>.Instance;
        DateTime today = DateTime.Parse("1970-1-1").AddSeconds(long.Parse(context.last_log_time));
        if (context.lastgotday != today.DayOfYear || context.lastgotyear != today.Year)
        {
            ShowUI(dailyUI);
        }
    }

    public void GotVideoAd()
    {
        VideoAdManager.Instance.UpdateStatus(false);
    }

    /// <summary>
    /// Each item's label: its name, and the dart in use, owned, or its price.
    /// </summary>
    public void RefreshAllItem(bool isDart, bool isBoard)
    {
        ConfigData config = Singleton<ConfigData>.Instance;
        foreach (KeyValuePair<string, UILabel> item in items)
        {
            if (item.Key.StartsWith("Board") ? isBoard : isDart)
            {
                DartsShop shop = config.GetDartShopMap()[item.Key];
                item.Value.text = shop.name + (item.Key == Singleton<GameContext>.Instance.currentdart ? " (in use)"
                    : config.HasItem(item.Key) ? " (owned)" : " x" + shop.priceC);
            }
        }
    }

    /// <summary>
    /// Too few coins for the item: the coin shop opens.
    /// </summary>
    public void ShowShop(string id)
    {
        ShowUI(coinUI);
    }

    public void RefreshBuy()
    {
        RefreshAllItem(true, true);
        HideUI(dialogUI);
    }

    /// <summary>
    /// The special offer on show, until all are bought.
    /// </summary>
    public void RefreshSpecial()
    {
        int index = Singleton<ConfigData>.Instance.GetSpecialOfferIndex();
        special.SetActiveRecursively(index >= 0);
        lbSpecial.text = "Special offer " + (index + 1);
    }

    bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        string name = uiEvent.name;
        GameContext context = Singleton<GameContext>.Instance;
        if (name.StartsWith("shop_item_"))
        {
            DetailUIManager.ItemId = name.Substring(10);
            ShowUI(detailUI);
            return true;
        }
        if (name.StartsWith("daily_day_"))
        {
            dailyUI.ClickDay(int.Parse(name.Substring(10)));
            // Days 2 and 7 may give a dart or a board: the shop shows it owned at once.
            RefreshAllItem(true, true);
            return true;
        }
        switch (name)
        {
            case "detail_ok":
                // OK equips an owned dart; boards have nothing to equip.
                if (DetailUIManager.ItemId.StartsWith("Dart") && Singleton<ConfigData>.Instance.HasItem(DetailUIManager.ItemId))
                {
                    context.currentdart = DetailUIManager.ItemId;
                    RefreshAllItem(true, false);
                }
                HideUI(detailUI);
                break;
            case "detail_close": HideUI(detailUI); break;
            case "main_addcoins": ShowShop(null); break;
            case "coin_close": HideUI(coinUI); break;
            case "daily_close": HideUI(dailyUI); break;
            case "dialog_close": HideUI(dialogUI); break;
            case "dialog_buy": DoodlePlatform.Purchase(buyIndex); break;
            case "main_special": DoodlePlatform.Purchase(DoodleListener.LTO_INDEX + Singleton<ConfigData>.Instance.GetSpecialOfferIndex()); break;
            case "main_rate": AppHelper.Rate(packageName); break;
            case "main_more": AppHelper.MoreGames(); break;
            case "main_achv": Loading.Load(Loading.GOTO_ACHV, null); break;
            case "exit_yes": Application.Quit(); break;
            case "exit_no": HideUI(exitUI); break;
            case "quick_501": StartQuick(QuickGame.MODE_501, 1); break;
            case "quick_501_2p": StartQuick(QuickGame.MODE_501, 0); break;
            case "quick_highscore": StartQuick(QuickGame.MODE_HIGHSCORE, 1); break;
            case "quick_highscore_2p": StartQuick(QuickGame.MODE_HIGHSCORE, 0); break;
            case "quick_snooker":
                if (context.mode_snooker)
                {
                    StartQuick(QuickGame.MODE_SNOOKER, 1);
                }
                else
                {
                    AskBuy("Snooker", DoodleListener.SNOONKER_INDEX);
                }
                break;
            case "quick_golf":
                // Golf has no game: once bought there is nothing to start.
                if (!context.mode_golf)
                {
                    AskBuy("Golf", DoodleListener.GOLF_INDEX);
                }
                break;
            default:
                return false;
        }
        return true;
    }

    private void StartQuick(int mode, int aiCount)
    {
        // 501 starts at 501 points; high score plays 7 rounds.
        Loading.Load(Loading.GOTO_QUICK, new GameBuilder(GameBuilder.Quick, aiCount).PlayMode(mode)
            .ExtraNumber(mode == QuickGame.MODE_501 ? 501 : 7).PlayersName("Player", aiCount > 0 ? "AI" : "Player 2"));
    }

    /// <summary>
    /// A quick mode not bought yet: the dialog's buy button asks the store for it.
    /// </summary>
    private void AskBuy(string mode, int index)
    {
        buyIndex = index;
        DialogUIManager.isQuick = true;
        DialogUIManager.text = "Buy " + mode + " to play it";
        ShowUI(dialogUI);
    }

    private void ShowUI(AbsUI ui)
    {
        ui.Show();
        if (ui.isShowFeatureView)
        {
            DoodlePlatform.ShowFeatureview();
        }
    }

    private bool HideUI(AbsUI ui)
    {
        if (!ui.IsShowing())
        {
            return false;
        }
        ui.Hide();
        if (ui.isShowFeatureView)
        {
            DoodlePlatform.HideFeatureview();
        }
        return true;
    }
}

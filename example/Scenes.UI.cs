// The scene UI: the main menu's states and panels, with the names and fields the menu's scripts look up.
using System;
using System.Collections.Generic;
using jalriNor.UI;
using UnityEngine;

public static partial class Scenes
{
    static void SceneUI()
    {
        // Handler is called before any UIEvent in this scene is made.
        Handler();

        GameObject root = Make("UIRoot");
        // A button: UIEvent on it; a state button carries its state's key.
        Func<string, GameObject, string, GameObject> button = (name, parent, state) =>
        {
            UIEvent e = Make(name, parent, default, typeof(UIEvent)).GetComponent<UIEvent>();
            // A null state gives a plain Click button; otherwise the button changes state, with
            // the state's key in value, as main_stage does with STATE_STAGECHOOSE.
            e.action = state == null ? UIAction.Click : UIAction.ChangeState;
            e.value = state;
            return e.gameObject;
        };
        // Labels made with empty text are the ones handed to a script's field below, for example
        // main_coins becomes ui.lbCoins.
        Func<string, GameObject, string, UILabel> label = (name, parent, text) =>
        {
            UILabel l = Make(name, parent, default, typeof(UILabel)).GetComponent<UILabel>();
            l.text = text;
            return l;
        };

        // Over every state (TopPanal, where an achievement got shows its bar): the coins, the coin
        // shop, the special offer, the free-coins video.
        GameObject top = Make("TopPanal", root);
        UILabel coins = label("main_coins", top, "");
        button("main_addcoins", top, null);
        GameObject special = button("main_special", top, null);
        // The special-offer button gets BtnBreath, and its own label main_special_lb is given to
        // MainUi as lbSpecial.
        special.AddComponent<BtnBreath>();
        UILabel lbSpecial = label("main_special_lb", special, "");
        // VideoAdManager sits on the top panel itself, and its btn field is the main_video button.
        top.AddComponent<VideoAdManager>().btn = button("main_video", top, null);

        // The nine state panels.
        GameObject main = Make("mainpanel", root);
        Make("main_dart", main, default, typeof(MainUIDartRotate));
        button("main_stage", main, DoodleGameUIManager.STATE_STAGECHOOSE);
        button("main_quick", main, DoodleGameUIManager.STATE_QUICKPLAY);
        button("main_shop", main, DoodleGameUIManager.STATE_SHOP);
        button("main_achv", main, null);
        button("main_rate", main, null);
        button("main_more", main, null);
        GameObject shop = Make("shoppanel", root);
        GameObject darts = Make("shop_darts", shop);
        // The dart list sits at the shop's origin and the board list 150 units below it; they
        // become MainUi's dartList and boardList.
        GameObject boards = Make("shop_boards", shop, new Vector3(0, -150, 0));
        button("shop_back", shop, DoodleGameUIManager.STATE_MAIN);
        // StageChooseUIManager is added to this panel further down, and it fills the panel with
        // the stage_ buttons.
        GameObject stages = Make("stagechoosepanel", root);
        button("stagechoose_back", stages, DoodleGameUIManager.STATE_MAIN);
        GameObject stageStart = Make("stagestartpanel", root);
        // StageChooseUIManager writes the chosen stage's number and game type into this label.
        UILabel lbStage = label("stagestart_stage", stageStart, "");
        // This button carries no state; StageChooseUIManager picks it out by its name.
        button("stagestart_play", stageStart, null);
        button("stagestart_back", stageStart, DoodleGameUIManager.STATE_STAGECHOOSE);
        GameObject quick = Make("quickplaypanel", root);
        button("quickplay_501", quick, DoodleGameUIManager.STATE_FIVEZEROONE_START);
        button("quickplay_highscore", quick, DoodleGameUIManager.STATE_HIGHSCOREREADY);
        // Snooker and golf carry no state, so they are plain Click buttons, unlike the 501,
        // high-score and photo-darts buttons next to them.
        button("quick_snooker", quick, null);
        button("quick_golf", quick, null);
        button("quickplay_photodarts", quick, DoodleGameUIManager.STATE_PHOTODARTS);
        button("quickplay_back", quick, DoodleGameUIManager.STATE_MAIN);
        GameObject five = Make("fivezeroone_startpanel", root);
        button("quick_501", five, null);
        button("quick_501_2p", five, null);
        button("fivezeroone_back", five, DoodleGameUIManager.STATE_QUICKPLAY);
        GameObject hsReady = Make("highscorereadypanel", root);
        label("highscoreready_rule", hsReady, "Score as many points as you can");
        button("highscoreready_next", hsReady, DoodleGameUIManager.STATE_HIGHSCORESTART);
        button("highscoreready_back", hsReady, DoodleGameUIManager.STATE_QUICKPLAY);
        GameObject hsStart = Make("highscorestartpanel", root);
        button("quick_highscore", hsStart, null);
        button("quick_highscore_2p", hsStart, null);
        button("highscorestart_back", hsStart, DoodleGameUIManager.STATE_HIGHSCOREREADY);
        GameObject photo = Make("photodartspanel", root);
        label("photodarts_title", photo, "Photo Darts");
        button("photodarts_back", photo, DoodleGameUIManager.STATE_QUICKPLAY);

        // The panels over the states.
        DailyUIManager daily = Make("main_daily", root).AddComponent<DailyUIManager>();
        // Seven daily items, day buttons i = 0 to 6, each 80 units to the right of the previous
        // one: item 6 sits at x 480.
        daily.itemList = new List<DailyItem>();
        for (int i = 0; i < 7; i++)
        {
            DailyItem item = Make("daily_item_" + i, daily.gameObject, new Vector3(i * 80, 0, 0), typeof(DailyItem)).GetComponent<DailyItem>();
            // The day button gets a UISprite, and that sprite, not the button object, becomes
            // item.btn.
            item.btn = button("daily_day_" + i, item.gameObject, null).AddComponent<UISprite>();
            item.icon = Make("daily_icon_" + i, item.gameObject, default, typeof(UISprite)).GetComponent<UISprite>();
            item.gotTag = Make("daily_got_" + i, item.gameObject, default, typeof(UISprite)).GetComponent<UISprite>();
            item.otherCoin = Make("daily_coin_" + i, item.gameObject, default, typeof(UISprite)).GetComponent<UISprite>();
            item.lb = label("daily_lb_" + i, item.gameObject, "");
            daily.itemList.Add(item);
        }
        button("daily_close", daily.gameObject, null);

        CoinUIManger coin = Make("coinpanel", root).AddComponent<CoinUIManger>();
        coin.coinList = new List<UILabel>();
        coin.priceList = new List<UILabel>();
        // Six buy buttons, each with a count label and a price label; both lists are filled in the
        // same loop, so coinList[i] and priceList[i] belong to the same button.
        for (int i = 0; i < 6; i++)
        {
            GameObject buy = button("shop_shopbuycash_buy_" + i, coin.gameObject, null);
            coin.coinList.Add(label("coin_num_" + i, buy, ""));
            coin.priceList.Add(label("coin_price_" + i, buy, ""));
        }
        button("coin_close", coin.gameObject, null);

        DetailUIManager detail = Make("detailpanel", root).AddComponent<DetailUIManager>();
        // The detail camera has no parent, so it is not under UIRoot; the board and the darts are
        // its children, the board 10 units in front of it and the darts 5.
        detail.camera = Make("detail_camera", null, new Vector3(0, 0, -10), typeof(Camera)).GetComponent<Camera>();
        detail.board = Make("detail_board", detail.camera.gameObject, new Vector3(0, 0, 10));
        detail.dart = Make("detail_dart", detail.camera.gameObject, new Vector3(0, 0, 5));
        // Dart_11 and Dart_12 are named like the shop ids of those darts.
        detail.dart11 = Make("Dart_11", detail.camera.gameObject, new Vector3(0, 0, 5));
        detail.dart12 = Make("Dart_12", detail.camera.gameObject, new Vector3(0, 0, 5));
        detail.lbName = label("detail_name", detail.gameObject, "");
        detail.lbPrice = label("detail_price", detail.gameObject, "");
        detail.btBuy = button("detail_buy", detail.gameObject, null);
        detail.btOk = button("detail_ok", detail.gameObject, null).AddComponent<UIAnchor>();
        button("detail_close", detail.gameObject, null);

        DialogUIManager dialog = Make("dialogpanel", root).AddComponent<DialogUIManager>();
        dialog.pnQuick = Make("dialog_quick", dialog.gameObject);
        dialog.lbQuick = label("dialog_quick_text", dialog.pnQuick, "");
        dialog.lbCoin = label("dialog_coin", dialog.pnQuick, "");
        button("dialog_buy", dialog.pnQuick, null);
        dialog.pnStage = Make("dialog_stage", dialog.gameObject);
        dialog.lbStage = label("dialog_stage_text", dialog.pnStage, "");
        button("dialog_close", dialog.gameObject, null);

        ExitUIManager exit = Make("exitpanel", root).AddComponent<ExitUIManager>();
        // The title label gets a UIAnchor added, and that anchor becomes exit.title.
        exit.title = label("exit_title", exit.gameObject, "Quit the game?").gameObject.AddComponent<UIAnchor>();
        exit.buttons = Make("exit_buttons", exit.gameObject, default, typeof(UIAnchor)).GetComponent<UIAnchor>();
        button("exit_yes", exit.buttons.gameObject, null);
        button("exit_no", exit.buttons.gameObject, null);
        exit.titleWithAd = 0.8f;
        exit.buttonsWithAd = 0.3f;
        exit.titleNoAd = 0.6f;
        exit.buttonsNoAd = 0.1f;

        // The scripts that drive them: MainUi after DoodleGameUIManager on one object, so its Start comes second.
        DoodleGameUIManager manager = root.AddComponent<DoodleGameUIManager>();
        MainUi ui = root.AddComponent<MainUi>();
        // Each overlay manager and the top panel's labels are handed to MainUi here, before any
        // frame runs.
        ui.uiManager = manager;
        ui.coinUI = coin;
        ui.dailyUI = daily;
        ui.detailUI = detail;
        ui.dialogUI = dialog;
        ui.exitUI = exit;
        ui.lbCoins = coins;
        ui.dartList = darts;
        ui.boardList = boards;
        ui.special = special;
        ui.lbSpecial = lbSpecial;
        // The stage list's script gets the state manager, the dialog and the stage-start label, so
        // one stage button can change state or show the dialog.
        StageChooseUIManager stageChoose = stages.AddComponent<StageChooseUIManager>();
        stageChoose.uiManager = manager;
        stageChoose.dialog = dialog;
        stageChoose.lbStage = lbStage;
        // The four overlay panels start hidden; the detail camera is listed on its own because it
        // is not under any of them.
        foreach (GameObject go in new[] { coin.gameObject, detail.gameObject, dialog.gameObject, exit.gameObject, detail.camera.gameObject })
        {
            go.SetActiveRecursively(false);
        }
    }
}

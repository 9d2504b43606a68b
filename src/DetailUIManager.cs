/*
 * Preview panel for one dart or board, chosen by the static ItemId, which must be set before Show.
 * Show looks up the item's shop entry, builds a preview object once per ItemId and caches it in
 * map, places it at the board or dart template, and fills the name, price and buy button. The buy
 * action spends coins or opens the shop, and Hide turns the camera and preview off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.UI;

public class DetailUIManager : AbsUI
{
    public Camera camera;
    public GameObject board, dart, dart11, dart12;
    public GameObject btBuy;
    public UIAnchor btOk;
    public UILabel lbName;
    public UILabel lbPrice;
    bool isSmall;
    public static string ItemId;
    Dictionary<string, GameObject> map = new Dictionary<string, GameObject>();
    GameObject obj;
    DartsShop config;


    void Awake()
    {
        // Only width counts: width 600 gives 360000 and is small, while 640 gives 409600 and is
        // not.
        isSmall = Screen.width * Screen.width <= 640 * 600;
    }
    void Start()
    {
        // The templates stay hidden; only their parent and local transform are copied onto
        // previews.
        board.SetActiveRecursively(false);
        dart.SetActiveRecursively(false);
        SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
    }

    public void OnDestroy()
    {
        SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
    }

    bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        if (uiEvent.name.Equals("detail_buy"))
        {
            // config is null when ItemId has no shop entry. The event is then left unhandled.
            if (config == null)
            {
                return false;
            }
            // With enough coins it pays priceC, unlocks the item, refreshes the buttons and both
            // MainUi item lists for that kind; otherwise the shop opens for this item.
            if (config.priceC <= Singleton<GameContext>.Instance.coins)
            {
                Singleton<GameContext>.Instance.coins -= config.priceC;
                Singleton<FlurryLogger>.Instance.Cash_Consume(ItemId, config.priceC);
                Singleton<ConfigData>.Instance.GotDartOrBoard(ItemId);
                RefreshBtn();
                MainUi.Instance.RefreshAllItem(true, config.id.StartsWith("Board_"));
                MainUi.Instance.RefreshAllItem(false, config.id.StartsWith("Board_"));
            }
            else
            {
                MainUi.Instance.ShowShop(config.id);
            }
            return true;
        }
        return false;
    }

    public void RefreshBtn()
    {
        // A free or owned item shows no buy button and OK centres at 0.5; otherwise the buy button
        // shows and OK moves to 0.33.
        if (config.priceC == 0 || Singleton<ConfigData>.Instance.HasItem(ItemId))
        {
            btBuy.SetActiveRecursively(false);
            btOk.relativeOffset.x = 0.5f;
        }
        else
        {
            btBuy.SetActiveRecursively(true);
            btOk.relativeOffset.x = 0.33f;
        }
    }

    void Update()
    {
    }

    public override void Show()
    {
        base.Show();
        camera.active = true;
        // For an ItemId ending _11 or _12 no copy is made, and darts use dart11 or dart12 keeping
        // their own transform.
        bool isSmartBoard = ItemId.EndsWith("_11") || ItemId.EndsWith("_12");           
        Singleton<ConfigData>.Instance.GetDartShopMap().TryGetValue(ItemId, out config);
        // A cached preview is only switched back on; it keeps its place and ShowRotate.
        if (map.ContainsKey(ItemId))
        {
            map.TryGetValue(ItemId, out obj);
            obj.SetActiveRecursively(true);
        }
        else
        {
          
            if (ItemId.StartsWith("Dart"))
            {
                if (ItemId.EndsWith("_11"))
                {
                    obj = dart11;
                }
                else if (ItemId.EndsWith("_12"))
                {
                    obj = dart12;
                }
                else
                {                   
                    obj = Resources.Load("Prefabs/" + ItemId) as GameObject;
                    // The prefab is off while it is copied below, so the copy wakes only once its
                    // Dart is removed, and the prefab keeps its own.
                    obj.active = false;
                }
            }
            else
            {
                // Board prefabs are found by the shop entry's icon, darts by ItemId.
                obj = Resources.Load("Prefabs/" + config.icon) as GameObject;
                obj.active = false;
            }
            if (!isSmartBoard)
            {
                // The copy loses its Dart or GamePath component, and the prefab is switched back
                // on after copying.
                GameObject prefab = obj;
                obj = GameObject.Instantiate(obj) as GameObject;
                prefab.active = true;
                if (ItemId.StartsWith("Dart"))
                    GameObject.DestroyImmediate(obj.GetComponent<Dart>());
                else
                    GameObject.DestroyImmediate(obj.GetComponent<GamePath>());
                obj.active = true;
            }
            else
            {
                obj.SetActiveRecursively(true);
            }
            // BoardSell_03 on a small screen gets the Mobile/Diffuse shader on the scene objects
            // dalong01 and dalong02.
            if (ItemId.Equals("BoardSell_03"))
            {         
                if (isSmall)
                {
                    Shader diffuse = Shader.Find("Mobile/Diffuse");
                    GameObject.Find("dalong01").renderer.material.shader = diffuse;
                    GameObject.Find("dalong02").renderer.material.shader = diffuse;
                }
            }
            if (ItemId.StartsWith("Board"))
            {
                obj.transform.parent = board.transform.parent;
                obj.transform.localEulerAngles = board.transform.localEulerAngles;
                obj.transform.localScale = board.transform.localScale;
                obj.transform.localPosition = board.transform.localPosition;
            }
            else
            {
                obj.transform.parent = dart.transform.parent;
                if (!isSmartBoard)
                {
                    obj.transform.localEulerAngles = dart.transform.localEulerAngles;
                    obj.transform.localScale = dart.transform.localScale;
                    obj.transform.localPosition = dart.transform.localPosition;
                }
            }
            // ShowRotate is added once, when the preview is built.
            obj.AddComponent<ShowRotate>();
            map.Add(ItemId, obj);
        }
        // Button, price and name are refreshed on every Show, for cached previews too.
        RefreshBtn();
        lbPrice.text = "x" + config.priceC;
        lbName.text = config.name;
    }

    public override bool Hide()
    {
        // Turns off the preview camera and the last shown preview before hiding the panel.
        camera.active = false;
        if (obj != null)
        {
            obj.SetActiveRecursively(false);
        }
        return base.Hide();
    }
}

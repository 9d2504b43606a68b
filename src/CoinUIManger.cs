/*
 * Shows the coin packs for sale and starts a purchase when one is bought. Start fills one coin
 * label and one "$" price label per cash-shop entry and subscribes OnHandleAction to
 * UIActionHandler, which OnDestroy undoes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.UI;

public class CoinUIManger : AbsUI
{
    public List<UILabel> coinList;
    public List<UILabel> priceList;
    List<CashShop> cashPriceList;

    void Start()
    {
        cashPriceList = Singleton<ConfigData>.Instance.GetCashShopList();
        // coinList and priceList must each hold at least as many labels as there are cash-shop
        // entries.
        for (int i = 0; i < cashPriceList.Count; ++i)
        {
            this.coinList[i].GetComponent<UILabel>().text = string.Empty + cashPriceList[i].num;
            this.priceList[i].GetComponent<UILabel>().text = "$" + cashPriceList[i].price;
        }
        SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
    }


    public void OnDestroy()
    {
        SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
    }

    public virtual bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        if (uiEvent.name.StartsWith("shop_shopbuycash_buy_"))
        {
            string[] names = uiEvent.name.Split('_');
            // The text after the last underscore is the pack index, e.g. shop_shopbuycash_buy_2
            // buys pack 2.
            int index = int.Parse(names[names.Length - 1]);
            DoodlePlatform.Purchase(index);
            return true;
        }
        return false;
    }
    void Update()
    {
    }
}

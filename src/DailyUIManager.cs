/*
 * Daily-reward panel that loads the reward list in Awake, re-initialises every DailyItem with its
 * entry and slot index on each Show before activating, and passes ClickDay on to the indexed item.
 */
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

public class DailyUIManager : AbsUI
{
    public List<DailyItem> itemList;
    private int todayIndex;
    private bool toadyGot;
 	private  List<DaliyReward> configList;
	
    void Awake()
    {
        configList = Singleton<ConfigData>.Instance.GetDailyList();
        isShowFeatureView = true;
    }

    public override void Show()
    {
        Refresh();
        base.Show();
    }

    public void Refresh()
    {
        // configList needs an entry for every slot; null slots are skipped.
        for (int i = 0; i < itemList.Count; ++i)
        {
            if (itemList[i] != null)
            {
                itemList[i].initShow(configList[i], i);
            }
        }
    }

    void Update()
    {
    }

    internal void ClickDay(int index)
    {
        itemList[index].Clicked();
    }
}

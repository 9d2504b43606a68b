/*
 * One slot of the daily-reward streak. initShow stores the slot's reward and index, works out
 * today's day of year and year from the last login time, and sets the slot's look as got, today's
 * or coming. Clicked then grants the reward only for today's slot and once per day, using the day
 * values initShow stored, so initShow must run first.
 */
using System;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

public class DailyItem : MonoBehaviour
{
    public UISprite btn;
    public UISprite icon;
    public UISprite gotTag;
    public UILabel lb;
    private DaliyReward config;
    public UISprite otherCoin;

    private int nowD;
    private int nowY;
    private int index;	
	
	
    void Start()
    {
      
    }

    public void Clicked()
    {
        // Slot index is 0-based and continuous_log counts streak days from 1, so with
        // continuous_log 3 only slot 2 reacts.
        if (index == Singleton<GameContext>.Instance.continuous_log - 1)
        {
            // A claim needs a stored claim day or year that differs from today's, so a second
            // click on the same day does nothing.
            if (Singleton<GameContext>.Instance.lastgotday != nowD || Singleton<GameContext>.Instance.lastgotyear != nowY)
            {
                // Slots 1 and 6 give a dart or board; an item already owned is paid out as
                // reward_num coins instead.
                if (index == 1||index==6)
                {
                    if(Singleton<ConfigData>.Instance.HasItem(config.reward_id))
                    {
                        Singleton<GameContext>.Instance.coins += config.reward_num;
                        Singleton<FlurryLogger>.Instance.Cash_Out("DailyReward", config.reward_num);
                        
                    }
                    else
                    {
                        Singleton<ConfigData>.Instance.GotDartOrBoard(config.reward_id);
                        // The unlock day goes to the dart or board field by the reward_id prefix,
                        // and initShow reads it to choose the icon.
                        if (config.reward_id.StartsWith("Dart"))
                        {
                            Singleton<GameContext>.Instance.got_free_dart_day = nowD;
                        }
                        else
                        {
                            Singleton<GameContext>.Instance.got_free_board_day = nowD;
                        }
                    }
                }
                else
                {
                    Singleton<GameContext>.Instance.coins += config.reward_num;
                    Singleton<FlurryLogger>.Instance.Cash_Out("DailyReward", config.reward_num);
                }
                // Storing today's day and year blocks a repeat claim, both here and when initShow
                // runs again.
                Singleton<GameContext>.Instance.lastgotday = nowD;
                Singleton<GameContext>.Instance.lastgotyear = nowY;
                SetGot();
                Singleton<FlurryLogger>.Instance.DailyBonus_Open(index + 1);
            }
        }
    }

    public void initShow(DaliyReward config, int index)
    {
        int continuous_log = Singleton<GameContext>.Instance.continuous_log;
        this.config = config;
        this.index = index;
        // last_log_time holds seconds since 1970-1-1, e.g. 86400 gives 1970-01-02, so nowD 2 and
        // nowY 1970.
        long time = long.Parse(Singleton<GameContext>.Instance.last_log_time);
        DateTime date = DateTime.Parse("1970-1-1");
        DateTime dToday = date.AddSeconds(time);
        nowD = dToday.DayOfYear;
        nowY = dToday.Year;
        switch (index)
        {
            case 1:
                // The item icon shows if the free dart was never unlocked and is not owned, or if
                // nowD equals the unlock day plus continuous_log minus 2, e.g. unlock day 100 with
                // continuous_log 4 needs nowD 102; otherwise the coin icon and reward_num show.
                if(Singleton<GameContext>.Instance.got_free_dart_day == 0 && !Singleton<ConfigData>.Instance.HasItem(config.reward_id) || Singleton<GameContext>.Instance.got_free_dart_day != 0 && nowD == Singleton<GameContext>.Instance.got_free_dart_day + continuous_log - 2)
                {
                    icon.enabled = true;
                    otherCoin.enabled = false;
                    lb.text = string.Empty;
                }
                else
                {
                    icon.enabled = false;
                    otherCoin.enabled = true;
                    lb.text = "x" + config.reward_num;
                }
                break;
            case 6:
                // Same choice for the board, but once unlocked the item icon shows only when nowD
                // equals the unlock day itself.
                if (Singleton<GameContext>.Instance.got_free_board_day == 0 && !Singleton<ConfigData>.Instance.HasItem(config.reward_id) || Singleton<GameContext>.Instance.got_free_board_day != 0 && nowD == Singleton<GameContext>.Instance.got_free_board_day)
                {
                    icon.enabled = true;
                    otherCoin.enabled = false;
                    lb.text = string.Empty;
                }
                else
                {
                    icon.enabled = false;
                    otherCoin.enabled = true;
                    lb.text = "x" + config.reward_num;
                }
                break;
            default:
                icon.spriteName = config.icon;
                lb.text = "x" + config.reward_num;
                break;
        }
        // Today's slot looks got if claimed today and white with no tag if not; earlier slots
        // always look got, later ones grey.
        if (index == Singleton<GameContext>.Instance.continuous_log - 1)
        {
            if (Singleton<GameContext>.Instance.lastgotday == nowD && Singleton<GameContext>.Instance.lastgotyear == nowY)
            {
                SetGot();
            }
            else
            {
                btn.color = icon.color = Color.white;
                if (otherCoin != null)
                {
                    otherCoin.color = Color.white;
                }
                gotTag.enabled = false;
            }
        }
        else if (index < Singleton<GameContext>.Instance.continuous_log - 1)
        {
            SetGot();
        }
        else
        {
            SetComing();
        }
    }

    private void SetComing()
    {
        gotTag.enabled = false;
        btn.color = icon.color = Color.grey;
        if (otherCoin != null)
        {
            otherCoin.color = Color.grey;
        }
    }

    private void SetGot()
    {
        gotTag.enabled = true;
        btn.color = icon.color = Color.white;
        if (otherCoin != null)
        {
            otherCoin.color = Color.white;
        }
    }

    void Update()
    {
     
    }
}

using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Excel;

/// <summary>
/// The game's config tables, read once from the model; what the player owns is saved back to it.
/// </summary>
public class ConfigData : Singleton<ConfigData>
{
    public const int SPECIAL_COUNT = 5;

    public class Model : SqliteOrmModel
    {
        protected override string GetDbName()
        {
            return "darts.db";
        }

        protected override Generator NewGenerator()
        {
            return new DartsGenerator();
        }
    }

    private Model model = new Model();
    private List<AchievementInfo> acvList;
    private List<CashShop> cashShopList;
    private List<DaliyReward> dailyList;
    private List<StageInfo> stageList;
    private List<PrizeBoardInfo> prizeBoardList;
    private List<BoardGiftInfo> boardGiftList;
    private Dictionary<string, DartsShop> dartShopMap;

    /// <summary>
    /// Only makes the instance, and so the database.
    /// </summary>
    public void DoNothing()
    {
    }

    /// <summary>
    /// The special offer on show: the first one not bought yet, or -1 once all are.
    /// </summary>
    public int GetSpecialOfferIndex()
    {
        for (int i = 0; i < SPECIAL_COUNT; i++)
        {
            if (PlayerPrefs.GetInt("special_" + i, 0) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    public void SpecialBuyed(int index)
    {
        PlayerPrefs.SetInt("special_" + index, 1);
        PlayerPrefs.Save();
    }

    public List<AchievementInfo> GetAcvList()
    {
        return acvList ?? (acvList = model.Query<AchievementInfo>());
    }

    public List<CashShop> GetCashShopList()
    {
        return cashShopList ?? (cashShopList = model.Query<CashShop>());
    }

    public List<DaliyReward> GetDailyList()
    {
        return dailyList ?? (dailyList = model.Query<DaliyReward>());
    }

    public List<StageInfo> GetStageList()
    {
        return stageList ?? (stageList = model.Query<StageInfo>());
    }

    public List<PrizeBoardInfo> GetPrizeBoardList()
    {
        return prizeBoardList ?? (prizeBoardList = model.Query<PrizeBoardInfo>());
    }

    public List<BoardGiftInfo> GetBoardGiftList()
    {
        return boardGiftList ?? (boardGiftList = model.Query<BoardGiftInfo>());
    }

    /// <summary>
    /// The darts and boards of the shop, by id.
    /// </summary>
    public Dictionary<string, DartsShop> GetDartShopMap()
    {
        if (dartShopMap == null)
        {
            dartShopMap = new Dictionary<string, DartsShop>();
            foreach (DartsShop item in model.Query<DartsShop>())
            {
                dartShopMap[item.id] = item;
            }
        }
        return dartShopMap;
    }

    public bool HasItem(string id)
    {
        DartsShop item;
        return GetDartShopMap().TryGetValue(id, out item) && item.Got;
    }

    /// <summary>
    /// The player owns the dart or board from now on; a new one counts in darts_number or
    /// board_number.
    /// </summary>
    public void GotDartOrBoard(string id)
    {
        DartsShop item;
        if (!GetDartShopMap().TryGetValue(id, out item) || item.Got)
        {
            return;
        }
        item.Got = true;
        model.Update(item);
        if (id.StartsWith("Dart"))
        {
            Singleton<GameContext>.Instance.darts_number++;
        }
        else
        {
            Singleton<GameContext>.Instance.board_number++;
        }
    }

    public Model GetDataModel()
    {
        return model;
    }
}

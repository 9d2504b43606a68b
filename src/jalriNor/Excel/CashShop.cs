/*
 * A cash-shop row stored through the SQLite ORM. DoodleListener reads num as the coins granted for
 * purchase ids 0 to 5.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{
    [Serializable]
    public class CashShop : IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string id;
        [Column(Upgrade = true)]
        public string icon;
        [Column(Upgrade = true)]
        public string introduction;
        /// <summary>
        /// Coin amount added to GameContext.coins when this row's pack is bought. The row is picked
        /// by list position, not by id.
        /// </summary>
        [Column(Upgrade = true)]
        public int num;
        [Column(Upgrade = true)]
        public float price;

        /// <summary>
        /// Equality by id only. The cast throws for a non-CashShop argument.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.id.Equals(((CashShop)obj).id);
        }

        [Column(Ignore = true)]
        public virtual string DataId { get { return id; } set { id = value; } }
    }

}

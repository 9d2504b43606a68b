/*
 * A daily-reward row keyed by id. It stores a reward_id, icon, reward_num and an integer
 * last_got_day, all mapped through the SQLite ORM.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
    [Serializable]
    public class DaliyReward : IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string id;
        [Column(Upgrade = true)]
        public string reward_id;
        [Column(Upgrade = true)]
        public string icon;
        [Column(Upgrade = true)]
        public int reward_num;
        [Column(Upgrade = true)]
        public int last_got_day;

        /// <summary>
        /// Equality by id only. A null or non-DaliyReward argument throws.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.id.Equals(((DaliyReward)obj).id);
        }

        /// <summary>
        /// Key accessor for IDataItem, kept out of the column mapping.
        /// </summary>
        [Column(Ignore = true)]
        public virtual string DataId { get { return id; } set { id = value; } }
    }

}

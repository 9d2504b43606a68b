/*
 * One achievement row stored through the SQLite ORM, keyed by id. The other columns carry Upgrade
 * = true, and complete holds whether the achievement is done.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{
    [Serializable]
    public class AchievementInfo : IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string id;
        [Column(Upgrade = true)]
        public string group_id;
        [Column(Upgrade = true)]
        public string name;
        [Column(Upgrade = true)]
        public string description;
        [Column(Upgrade = true)]
        public string pricemodel;
        [Column(Upgrade = true)]
        public string condition;
        [Column(Upgrade = true)]
        public bool complete;

        /// <summary>
        /// Compares ids only. The cast throws when obj is another type, and a null obj throws on
        /// reading id.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.id.Equals(((AchievementInfo)obj).id);
        }

        /// <summary>
        /// Exposes id as the IDataItem key; Ignore keeps it from being mapped as a second column.
        /// </summary>
        [Column(Ignore = true)]
        public virtual string DataId { get { return id; } set { id = value; } }
    }

}

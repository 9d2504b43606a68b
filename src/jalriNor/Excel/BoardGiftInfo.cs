/*
 * A board-gift row with an integer primary key ID, a Content value and its float Probability,
 * stored through the SQLite ORM.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{
    [Serializable]
    public class BoardGiftInfo : IDataItem<int>
    {
        [Column(IsPrimaryKey = true)]
        public int ID;
        [Column(Upgrade = true)]
        public string Content;
        [Column(Upgrade = true)]
        public float Probability;

        /// <summary>
        /// Equality by ID alone. The cast throws if obj is not a BoardGiftInfo.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.ID.Equals(((BoardGiftInfo)obj).ID);
        }

        [Column(Ignore = true)]
        public virtual int DataId { get { return ID; } set { ID = value; } }
    }

}

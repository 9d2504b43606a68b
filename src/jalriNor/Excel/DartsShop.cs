/*
 * A dart shop row stored through the SQLite ORM and keyed by id. It holds a coin price priceC,
 * float handling values such as stable, accracy, flyDuration and peekPercent, and integer rotation
 * and shake values. Got is a stored boolean column; every field except DataId carries Upgrade =
 * true.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{
    [Serializable]
    public class DartsShop : IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string id;
        [Column(Upgrade = true)]
        public string icon;
        [Column(Upgrade = true)]
        public string Ability;
        [Column(Upgrade = true)]
        public string name;
        [Column(Upgrade = true)]
        public int priceC;
        [Column(Upgrade = true)]
        public float stable;
        [Column(Upgrade = true)]
        public float accracy;
        [Column(Upgrade = true)]
        public string tuowei;
        [Column(Upgrade = true)]
        public string baoza;
        [Column(Upgrade = true)]
        public float flyDuration;
        [Column(Upgrade = true)]
        public float peekPercent;

        /// <summary>
        /// OverHead, totalRotation and shakeStrenth are stored like the other columns and keep
        /// their own names in the schema.
        /// </summary>
        [Column(Upgrade = true)]
        public float OverHead;
        [Column(Upgrade = true)]
        public int totalRotation;
        [Column(Upgrade = true)]
        public int shakeStrenth;
        [Column(Upgrade = true)]
        public bool Got;
        /// <summary>
        /// Two rows are equal when their ids match. Other fields are ignored, and the cast throws
        /// for a non-DartsShop argument.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.id.Equals(((DartsShop)obj).id);
        }

        /// <summary>
        /// Maps the IDataItem key onto id without adding a column.
        /// </summary>
        [Column(Ignore = true)]
        public virtual string DataId { get { return id; } set { id = value; } }
    }

}

/*
 * Holds one stage row for an ORM table keyed by ID. Board and obstacle settings with their speeds,
 * a game type, a target area and a dart count are columns flagged Upgrade, while Opened and
 * TodayPlayed are plain columns without that flag. DataId reads and writes ID for IDataItem<int>,
 * and two stages are equal when their IDs match.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
namespace jalriNor.Excel
{
    [Serializable]
    public class StageInfo : IDataItem<int>
    {
        [Column(IsPrimaryKey = true)]
        public int ID;
        [Column(Upgrade = true)]
        public string BoardType;
        [Column(Upgrade = true)]
        public string BoardPath;
        [Column(Upgrade = true)]
        public float BoardSpeed;
        [Column(Upgrade = true)]
        public string ObstacleType;
        [Column(Upgrade = true)]
        public string ObstaclePath;
        [Column(Upgrade = true)]
        public float ObstacleSpeed;
        [Column(Upgrade = true)]
        public string GameType;
        [Column(Upgrade = true)]
        public string TargetArea;
        [Column(Upgrade = true)]
        public int DartNumber;
        [Column]
        public bool Opened;
        [Column]
        public bool TodayPlayed;

        public override bool Equals(object obj)
        {
            return this.ID.Equals(((StageInfo)obj).ID);
        }

        [Column(Ignore = true)]
        public virtual int DataId { get { return ID; } set { ID = value; } }
    }

}

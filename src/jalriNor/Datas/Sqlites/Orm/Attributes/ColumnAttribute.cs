using System;

namespace jalriNor.Datas.Sqlites.Orm.Attributes
{
    /// <summary>
    /// Marks a field as a column of its class's table; Ignore leaves a member out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool Upgrade { get; set; }
        public bool Ignore { get; set; }
    }
}

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// A row of a config table, known by its key.
    /// </summary>
    public interface IDataItem<T>
    {
        T DataId { get; set; }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// The config rows a model starts from, by class; a generated subclass adds them in Generate.
    /// </summary>
    public abstract class Generator
    {
        private readonly Dictionary<Type, IList> rows = new Dictionary<Type, IList>();

        protected Generator()
        {
            Generate();
        }

        protected abstract void Generate();

        protected void Add<T>(params T[] items)
        {
            rows[typeof(T)] = new List<T>(items);
        }

        public IEnumerable<Type> GetTypes()
        {
            return rows.Keys;
        }

        public IList GetRows(Type type)
        {
            return rows[type];
        }
    }
}

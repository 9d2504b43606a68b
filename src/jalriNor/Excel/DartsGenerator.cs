/*
 * Declares a partial subclass of Generator.
 */
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel {
    public partial class DartsGenerator : Generator {
        /// <summary>
        /// Does no setup beyond the implicit parameterless Generator constructor call.
        /// </summary>
        public DartsGenerator() { }
    }
}

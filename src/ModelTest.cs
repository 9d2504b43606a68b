/*
 * Creates a test SqliteOrmModel on Start whose database is test.db and whose generator is one
 * DartsGenerator, made on first request and shared through a static field.
 */
using jalriNor.Datas.Sqlites.Orm;
using UnityEngine;
using jalriNor.Excel;

public class ModelTest:MonoBehaviour
{
    private static Generator sGenerator;

    private void Start()
    {

       Model model = new Model();

    }

    public class Model : SqliteOrmModel
    {

        protected override string GetDbName()
        {
            return "test.db";
        }

        protected override Generator NewGenerator()
        {
            if (sGenerator == null)
            {
                sGenerator = new DartsGenerator();
            }
            return sGenerator;
        }
    }


}

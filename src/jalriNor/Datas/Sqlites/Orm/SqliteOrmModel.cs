/*
 * Maps classes onto one SQLite file: every public instance field marked [Column] and not Ignore'd
 * becomes a column named after the field, in a table named after the class. The constructor
 * creates the tables and seeds the generator's rows in one transaction. After that, Update saves
 * one row and Query reads a whole table. Each call opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// A SQLite file in the persistent data folder with a table for each class of its generator, a
    /// column for each [Column] field; the generator's rows are inserted where they are missing.
    /// </summary>
    public abstract class SqliteOrmModel
    {
        private readonly string connectionString;

        protected abstract string GetDbName();

        protected abstract Generator NewGenerator();

        protected SqliteOrmModel()
        {
            // GetDbName and NewGenerator are called here, inside the base constructor, so they run
            // before the derived class's constructor body.
            connectionString = new SqliteConnectionStringBuilder
            {
                DataSource = Path.Combine(Application.persistentDataPath, GetDbName())
            }.ToString();
            Generator generator = NewGenerator();
            using (SqliteConnection connection = Open())
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                foreach (Type type in generator.GetTypes())
                {
                    // Columns are used in the same order for creating, inserting and reading, and
                    // every type maps to TEXT, REAL or INTEGER, with int and bool going to
                    // INTEGER.
                    FieldInfo[] columns = Columns(type);
                    string defs = string.Join(", ", columns.Select(f =>
                        f.Name + " " + SqlType(f.FieldType) + (IsKey(f) ? " PRIMARY KEY" : "")));
                    // An existing table is left as it is, so a field added to the class later gets
                    // no column here.
                    Execute(connection, "CREATE TABLE IF NOT EXISTS " + type.Name + " (" + defs + ")", null, null);
                    foreach (object row in generator.GetRows(type))
                    {
                        // A row whose key already exists is skipped, so a saved change such as Got
                        // set true by Update survives the next construction.
                        Execute(connection, "INSERT OR IGNORE INTO " + type.Name, columns, row);
                    }
                }
                // Nothing is committed until every table and row is done; if an exception leaves
                // first, the transaction is disposed without a commit.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Saves a row, by its key; the row keeps its place in the order of Query.
        /// </summary>
        public void Update(object item)
        {
            FieldInfo[] columns = Columns(item.GetType());
            using (SqliteConnection connection = Open())
            {
                // The row is inserted, or on a conflict every column is set from the new values;
                // the existing row is updated in place and keeps its rowid.
                Execute(connection, "INSERT INTO " + item.GetType().Name, columns, item,
                    " ON CONFLICT DO UPDATE SET " + string.Join(", ", columns.Select(f => f.Name + " = excluded." + f.Name)));
            }
        }

        /// <summary>
        /// Every row of T's table, in the order they were inserted.
        /// </summary>
        public List<T> Query<T>() where T : new()
        {
            List<T> list = new List<T>();
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM " + typeof(T).Name + " ORDER BY rowid";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T item = new T();
                        foreach (FieldInfo field in Columns(typeof(T)))
                        {
                            object value = reader[field.Name];
                            // Convert.ChangeType turns the stored long or double into the field's
                            // type, for example 1 into true for a bool or a double into a float; a
                            // database NULL is set as null.
                            field.SetValue(item, value is DBNull ? null : Convert.ChangeType(value, field.FieldType));
                        }
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// With columns null the SQL runs as given; otherwise it gets "(a, b) VALUES ($a, $b)" plus
        /// tail, and each field's value is bound, with null bound as DBNull.
        /// </summary>
        private static void Execute(SqliteConnection connection, string sql, FieldInfo[] columns, object row, string tail = "")
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                if (columns != null)
                {
                    sql += " (" + string.Join(", ", columns.Select(f => f.Name)) + ") VALUES ("
                        + string.Join(", ", columns.Select(f => "$" + f.Name)) + ")" + tail;
                    foreach (FieldInfo field in columns)
                    {
                        command.Parameters.AddWithValue("$" + field.Name, field.GetValue(row) ?? DBNull.Value);
                    }
                }
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static FieldInfo[] Columns(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f =>
            {
                ColumnAttribute column = ClassHelper.GetAttribute<ColumnAttribute>(f);
                return column != null && !column.Ignore;
            }).ToArray();
        }

        private static bool IsKey(FieldInfo field)
        {
            // It is only called on fields from Columns, so the attribute is always there.
            return ClassHelper.GetAttribute<ColumnAttribute>(field).IsPrimaryKey;
        }

        private static string SqlType(Type type)
        {
            if (type == typeof(string))
            {
                return "TEXT";
            }
            return type == typeof(float) || type == typeof(double) ? "REAL" : "INTEGER";
        }
    }
}

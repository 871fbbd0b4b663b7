/*
 * Turns entity objects into SQL by reflection. The table is the type name without a trailing "BE",
 * the columns are the readable and writable properties, and the key is the property named Id in
 * any letter case. Add, Update and Delete bind each value as a named parameter through the one
 * OracleDataAccess of the instance. Query and QueryAll put the caller's columns and where text
 * into a select, and Load fills new objects from the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Websharp.Data;

namespace Checkup.DAL
{
    /// <summary>
    /// IDBHelper over the project's database connection (OracleDataAccess). A new row whose Id is 0
    /// takes its Id from the sequence seq_&lt;table&gt;.
    /// </summary>
    public class OracleDBHelper : IDBHelper
    {
        private readonly OracleDataAccess oda = new OracleDataAccess();

        /// <summary>
        /// Only a trailing "BE" is cut, e.g. Kh_clientBE gives Kh_client while a type named Dept
        /// stays Dept.
        /// </summary>
        private static string Table<T>()
        {
            string name = typeof(T).Name;
            return name.EndsWith("BE") ? name.Substring(0, name.Length - 2) : name;
        }

        private static PropertyInfo[] Columns<T>()
        {
            return typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite).ToArray();
        }

        /// <summary>
        /// First throws InvalidOperationException when no such property exists, so entities passed
        /// to Add, Update or Delete need one.
        /// </summary>
        private static PropertyInfo Key<T>()
        {
            return Columns<T>().First(p => p.Name.Equals("Id", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The DbType follows the property type with Nullable unwrapped: int, decimal and DateTime
        /// map to their own types, and anything else, long and bool included, is bound as String;
        /// null goes as DBNull.
        /// </summary>
        private static void Bind(QueryParameterCollection parms, PropertyInfo p, object item)
        {
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            DbType type = t == typeof(int) ? DbType.Int32 : t == typeof(decimal) ? DbType.Decimal : t == typeof(DateTime) ? DbType.DateTime : DbType.String;
            parms.Add(p.Name, p.GetValue(item, null) ?? DBNull.Value, type);
        }

        public int Add<T>(T item) where T : new()
        {
            PropertyInfo key = Key<T>();
            // Convert.ToInt64 lets the zero test serve int, long or decimal keys; a null key also
            // converts to 0 and so gets a new id.
            if (Convert.ToInt64(key.GetValue(item, null)) == 0)
            {
                // The sequence value is converted to the key's type and written into item itself,
                // so the caller can read the new id from the object after Add.
                key.SetValue(item, Convert.ChangeType(oda.ExecuteScalar("select seq_" + Table<T>() + ".nextval from dual"), key.PropertyType), null);
            }
            var parms = new QueryParameterCollection();
            PropertyInfo[] cols = Columns<T>();
            foreach (PropertyInfo p in cols) Bind(parms, p, item);
            string sql = "insert into " + Table<T>() + " (" + string.Join(", ", cols.Select(p => p.Name)) + ") values (" + string.Join(", ", cols.Select(p => ":" + p.Name)) + ")";
            return oda.ExecuteNonQuery(CommandType.Text, sql, parms);
        }

        public int AddList<T>(List<T> list) where T : new()
        {
            // An empty list inserts nothing and returns 0.
            return list.Sum(item => Add(item));
        }

        public int Update<T>(T item) where T : new()
        {
            PropertyInfo key = Key<T>();
            var parms = new QueryParameterCollection();
            PropertyInfo[] cols = Columns<T>().Where(p => p != key).ToArray();
            foreach (PropertyInfo p in cols) Bind(parms, p, item);
            // The key is bound after the set values, so the parameters follow the order of their
            // placeholders in the statement.
            Bind(parms, key, item);
            string sql = "update " + Table<T>() + " set " + string.Join(", ", cols.Select(p => p.Name + " = :" + p.Name)) + " where " + key.Name + " = :" + key.Name;
            return oda.ExecuteNonQuery(CommandType.Text, sql, parms);
        }

        public int Delete<T>(T item) where T : new()
        {
            PropertyInfo key = Key<T>();
            var parms = new QueryParameterCollection();
            Bind(parms, key, item);
            return oda.ExecuteNonQuery(CommandType.Text, "delete from " + Table<T>() + " where " + key.Name + " = :" + key.Name, parms);
        }

        public T Query<T>(string columns, string where) where T : new()
        {
            // Empty columns selects *. Only the first loaded row is returned, or default(T), which
            // is null for classes, when none match.
            return Load<T>(Query("select " + (string.IsNullOrEmpty(columns) ? "*" : columns) + " from " + Table<T>() + Where(where))).FirstOrDefault();
        }

        public List<T> QueryAll<T>(string where) where T : new()
        {
            return Load<T>(Query("select * from " + Table<T>() + Where(where)));
        }

        private static string Where(string where)
        {
            return string.IsNullOrEmpty(where) ? "" : " where " + where;
        }

        private static List<T> Load<T>(DataTable table) where T : new()
        {
            var list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (PropertyInfo p in Columns<T>())
                {
                    // Columns absent from the result and DB nulls are skipped, so those properties
                    // keep what new T() gave them; with a narrow column list in Query only the
                    // listed properties are filled.
                    if (!table.Columns.Contains(p.Name) || row[p.Name] == DBNull.Value) continue;
                    Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    p.SetValue(item, Convert.ChangeType(row[p.Name], t), null);
                }
                list.Add(item);
            }
            return list;
        }

        public DataTable Query(string sql)
        {
            return oda.ExecuteDataset(CommandType.Text, sql).Tables[0];
        }

        public int ExecuteNonQuery(string sql)
        {
            return oda.ExecuteNonQuery(CommandType.Text, sql);
        }
    }
}

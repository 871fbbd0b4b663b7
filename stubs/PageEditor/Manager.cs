// Stand-in for the page editor (the questionnaire page module, which cannot be had here): the
// members CheckUpBF calls. Elements of a page are rows of q_element; the answers given on a
// registration's pages are rows of q_value.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Websharp.Data;

namespace PageEditor
{
    public class Manager
    {
        private readonly OracleDataAccess oda = new OracleDataAccess();

        /// <summary>The answers stored for a page item (its key) on a registration, in order.</summary>
        public List<string> GetDescValue(int regid, string key)
        {
            var parms = new QueryParameterCollection();
            parms.Add("reg_id", regid, DbType.Int32);
            parms.Add("item_key", key, DbType.String);
            var list = new List<string>();
            foreach (DataRow row in oda.ExecuteDataset(CommandType.Text, "select value from q_value where reg_id = :reg_id and item_key = :item_key order by place", parms).Tables[0].Rows)
            {
                list.Add(row[0].ToString());
            }
            return list;
        }

        public T GetModel<T>(string where) where T : new()
        {
            List<T> list = GetList<T>(where);
            return list.Count > 0 ? list[0] : default(T);
        }

        public List<T> GetList<T>(string where) where T : new()
        {
            var list = new List<T>();
            DataTable table = oda.ExecuteDataset("select * from q_" + typeof(T).Name + " where " + where).Tables[0];
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (PropertyInfo p in typeof(T).GetProperties())
                {
                    if (table.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value) p.SetValue(item, Convert.ChangeType(row[p.Name], p.PropertyType), null);
                }
                list.Add(item);
            }
            return list;
        }
    }
}

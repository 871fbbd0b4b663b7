using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace CommonAccess
{
    /// <summary>
    /// Conversions between objects and JSON text, handing on to Newtonsoft.Json.
    /// </summary>
    public class JsonDataConvert
    {
        public string ClassToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public object JsonToClass(string json, System.Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }

        /// <summary>
        /// A table with a column for each public property of T and a row for each item.
        /// </summary>
        /// <param name="isStoreDB">when true, dates before 1753-01-01 (older than a database date holds) are left empty</param>
        public DataTable ListToTable<T>(List<T> list, bool isStoreDB)
        {
            var props = typeof(T).GetProperties();
            var table = new DataTable(typeof(T).Name);
            foreach (var p in props)
                table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (T item in list)
            {
                DataRow row = table.NewRow();
                foreach (var p in props)
                {
                    object value = p.GetValue(item, null);
                    if (value == null || (isStoreDB && value is DateTime && (DateTime)value < new DateTime(1753, 1, 1))) continue;
                    row[p.Name] = value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}

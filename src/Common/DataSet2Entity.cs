using System;
using System.Data;
using System.Reflection;

namespace Common
{
    public static class DataSet2Entity
    {
        /// <summary>
        /// Builds an entity from a row: each column fills the property of the same name (case
        /// ignored), converted to the property's type; nulls leave the default.
        /// </summary>
        public static T ConvertToEntity<T>(DataTable table, DataRow row) where T : new()
        {
            T entity = new T();
            foreach (DataColumn col in table.Columns)
            {
                PropertyInfo p = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p == null || !p.CanWrite || row[col] == DBNull.Value) continue;
                p.SetValue(entity, Convert.ChangeType(row[col], p.PropertyType), null);
            }
            return entity;
        }
    }
}

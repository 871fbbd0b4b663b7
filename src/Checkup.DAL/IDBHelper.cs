/*
 * Declares add, update, delete and query by entity type, plus raw SQL query and execute. T needs a
 * parameterless constructor so that read rows can become new objects.
 */
using System.Collections.Generic;
using System.Data;

namespace Checkup.DAL
{
    /// <summary>
    /// 实体与表之间的增删改查：实体XxxBE对应表Xxx，属性对应同名列，名为Id的属性为主键
    /// </summary>
    public interface IDBHelper
    {
        int Add<T>(T item) where T : new();
        int AddList<T>(List<T> list) where T : new();
        int Update<T>(T item) where T : new();
        int Delete<T>(T item) where T : new();
        T Query<T>(string columns, string where) where T : new();
        List<T> QueryAll<T>(string where) where T : new();
        DataTable Query(string sql);
        int ExecuteNonQuery(string sql);
    }
}

/*
 * Runs SQL text on an OracleDataAccess connection and reduces the first result table to a
 * DataTable, string, int or double, and also filters, counts and de-duplicates rows of DataTables
 * already in memory. Read helpers hand the command straight to ExecuteDataset, while execSql opens
 * the connection, runs a non-query and closes it again. The scalar helpers read only row 0, column
 * 0 and signal "no row" with a sentinel: "" for strings, -1 for ints and -1.0 for doubles, so
 * callers cannot tell those values apart from real data. The in-memory helpers take a
 * DataTable.Select filter expression as the condition argument.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;
using Common;

namespace CheckUpBF
{
    public class QueryBF
    {
        private OracleDataAccess oda;
        public QueryBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Only Tables[0] is returned, so a command that yields more than one result set loses the
        /// rest.
        /// </summary>
        public DataTable GetTable(string sql)
        {
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        public DataTable GetTable(string sql, QueryParameterCollection parms)
        {
            DataSet ds = new DataSet();
            // An empty collection sends the command without parameters, which behaves the same as
            // the one-argument overload.
            if (parms.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parms);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            return ds.Tables[0];
        }
        public string GetScalar(string sql, QueryParameterCollection parms)
        {
            DataTable dt = GetTable(sql, parms);
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
        public string GetScalar(string sql)
        {
            string str = "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                str = ds.Tables[0].Rows[0][0].ToString();
            }
            return str;
        }
        /// <summary>
        /// The cell is turned into text before conversion, so a DBNull cell becomes "", which
        /// Convert.ToInt32 rejects with a FormatException, and decimal text such as "2.5" is
        /// rejected as well.
        /// </summary>
        public int GetInt(string sql)
        {
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
            }
            else
                return -1;
        }
        public int GetInt(string sql,QueryParameterCollection parms)
        {
            DataSet ds = new DataSet();
            if (parms.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parms);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
            }
            else
                return -1;
        }
        public double GetDouble(string sql)
        {
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToDouble(ds.Tables[0].Rows[0][0]);
            }
            else
                return -1.0;
        }
        /// <summary>
        /// Differs from GetDouble only for a null cell: its text is "", so 0 comes back instead of
        /// a conversion. For example, a SUM over no matching rows gives one NULL row and yields 0,
        /// while a query that returns no rows still yields -1.0.
        /// </summary>
        public double GetDouble2(string sql)
        {
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0][0].ToString() == "")
                {
                    return 0;
                }
                return Convert.ToDouble(ds.Tables[0].Rows[0][0]);
            }
            else
                return -1.0;
        }
        public string GetSysDateShortString()
        {
            // Eight digits with no separators; GetServerDateShortString returns the same date with
            // dashes.
            return GetScalar("select to_char(sysdate ,'yyyymmdd') from dual");
        }
        public string GetServerDateShortString()
        {
            return GetScalar("select to_char(sysdate ,'yyyy-mm-dd') from dual");
        }
        public string GetSysDateLongString()
        {
            // sysdate arrives as a DateTime and is turned into text with ToString, so the format
            // follows the client culture rather than an Oracle format mask.
            return GetScalar("select sysdate  from dual");
        }
        public int GetRegIDByBarcode(string barcode)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            // A null barcode is bound as DBNull, and "barcode = NULL" matches no row, so GetInt
            // then returns -1.
            parms.Add("barcode", (object)barcode ?? DBNull.Value, DbType.String);
            return GetInt("select reg_id from tj_regist where barcode = :barcode", parms);
        }
        public DataTable GetCondisonTable(DataTable table, string condition)
        {
            DataTable temp = new DataTable();
            // Clone copies only the schema; ImportRow then copies each selected row with its
            // values and row state, so later edits to the result do not touch the source table.
            temp = table.Clone();
            DataRow[] rows = table.Select(condition);
            for (int i = 0; i < rows.Length; i++)
            {
                temp.ImportRow((DataRow)rows[i]);
            }
            return temp;
        }
        public int GetConditionInt(DataTable table, string filed, string condition)
        {
            DataRow[] rows = table.Select(condition);
            if (rows.Length != 0)
            {
                // Only the first matching row is read; with several matches, which row comes first
                // follows DataTable.Select ordering.
                return Convert.ToInt32(rows[0][filed]);
            }
            else
            {
                return -1;
            }
        }
        public int execSql(string sql)
        {
            // Each call opens and closes the connection itself, so separate execSql calls do not
            // share a transaction.
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            return result;
        }
        public int execSql(string sql, QueryParameterCollection parms)
        {
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.Text, sql, parms);
            oda.Close();
            return result;
        }
        public string GetConditionScalar(DataTable table, string filed, string condition)
        {
            DataRow[] rows = table.Select(condition);
            if (rows.Length != 0)
            {
                return rows[0][filed].ToString();
            }
            else
            {
                return "";
            }
        }
        public int getCountDistinct(DataTable table, string field)
        {
            // DefaultView is used, so any RowFilter already set on the table's default view
            // narrows what gets counted here.
            DataView view = table.DefaultView;
            // ToTable with true keeps one row per distinct value of field; for values A, A, B the
            // count is 2.
            DataTable newTable = view.ToTable(true, new string[] { field });
            return newTable.Rows.Count;
        }

        /// <summary>
        /// 计算符合某个条件的记录条数
        /// </summary>
        /// <param name="table">记录集</param>
        /// <param name="condition">查找条件</param>
        /// <returns>返回int</returns>
        public int GetCondisonCount(DataTable table, string condition)
        {
            DataTable temp = new DataTable();
            temp = table.Clone();
            DataRow[] rows = table.Select(condition);
            for (int i = 0; i < rows.Length; i++)
            {
                temp.ImportRow((DataRow)rows[i]);
            }

            // The copy into temp exists only to be counted, so the result equals rows.Length, the
            // number of rows that match the condition.
            return temp.Rows.Count;
        }
        /// <summary>
        /// 计算符合条件的不同记录个数
        /// </summary>
        /// <param name="table"></param>
        /// <param name="condition"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public int getConditionCountDistinct(DataTable table, string condition, string field)
        {
            DataTable temp = new DataTable();
            temp = table.Clone();
            DataRow[] rows = table.Select(condition);
            for (int i = 0; i < rows.Length; i++)
            {
                temp.ImportRow((DataRow)rows[i]);
            }
            DataView view = temp.DefaultView;
            DataTable newTable = view.ToTable(true, new string[] { field });
            return newTable.Rows.Count;
        }
        /// <summary>
        /// 计算符合条件的不同记录个数
        /// </summary>
        /// <param name="table"></param>
        /// <param name="condition"></param>
        /// <param name="field"></param>
        /// <param name="field2"></param>
        /// <returns></returns>
        public int getConditionCountDistinct(DataTable table, string condition, string field,string field2)
        {
            DataTable temp = new DataTable();
            temp = table.Clone();
            DataRow[] rows = table.Select(condition);
            for (int i = 0; i < rows.Length; i++)
            {
                temp.ImportRow((DataRow)rows[i]);
            }
            DataView view = temp.DefaultView;
            DataTable newTable = view.ToTable(true, new string[] { field, field2 });
            return newTable.Rows.Count;
        }
        /// <summary>
        /// 计算不同字段的记录个数
        /// </summary>
        /// <param name="table"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public int getConditionCountDistinct(DataTable table, string field)
        {
            DataView view = table.DefaultView;
            DataTable newTable = view.ToTable(true, new string[] { field });
            return newTable.Rows.Count;
        }
        /// <summary>
        /// 返回不同字段值的表
        /// </summary>
        /// <param name="table"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public DataTable getConditionDistinctTable(DataTable table, string field)
        {
            DataView view = table.DefaultView;
            DataTable newTable = view.ToTable(true, new string[] { field });
            return newTable;
        }
    }
}

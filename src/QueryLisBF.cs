/*
 * Runs text SQL against the LIS database. The constructor reads the LIS connection string through
 * a default OracleDataAccess and builds a second accessor on it. GetTable returns the first table
 * of the query's result.
 */
using System.Data;

namespace CheckUpBF
{
    class QueryLisBF
    {
        private Websharp.Data.OracleDataAccess oda;
        private Websharp.Data.OracleDataAccess odaLis;
        private string conString;
        public QueryLisBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            conString = oda.GetconnectStringLis();
            odaLis = new Websharp.Data.OracleDataAccess(conString);
        }
        /// <summary>
        /// 返回查询Lis数据库的表。
        /// </summary>
        /// <param name="sql">查询Sql语句</param>
        /// <returns></returns>
        public DataTable GetTable(string sql)
        {
            DataSet ds = new DataSet();
            ds = odaLis.ExecuteDataset(CommandType.Text, sql);
            // The statement must return a result set, because only its first table is returned.
            return ds.Tables[0];
        }
    }
}

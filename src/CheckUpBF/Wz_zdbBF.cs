/*
 * Reads the wz_zdb entries of one category, ordered by place. The join keeps only those whose
 * wz_zdflb row has the given sjbh. Both values go in as bind parameters rather than as text in the
 * SQL.
 */
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 字典表(wz_zdb)的字典项
    /// </summary>
    public class Wz_zdbBF
    {
        private OracleDataAccess oda = new OracleDataAccess();

        /// <summary>
        /// 取某一字典分类(属于上级编号sjbh的分类)下的字典项
        /// </summary>
        public DataTable GetDateByWZ_ZDFLB_ID(int wz_zdflb_id, int sjbh)
        {
            string sql = "select z.wz_zdb_id, z.wz_zdflb_id, z.name, z.bs, z.memo, z.place from wz_zdb z join wz_zdflb f on f.wz_zdflb_id = z.wz_zdflb_id"
                       + " where z.wz_zdflb_id = :wz_zdflb_id and f.sjbh = :sjbh order by z.place";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("wz_zdflb_id", wz_zdflb_id, DbType.Int32);
            // sjbh is bound as its decimal text rather than as a number, e.g. 5 is sent as "5".
            parms.Add("sjbh", sjbh.ToString(), DbType.String);
            return oda.ExecuteDataset(CommandType.Text, sql, parms).Tables[0];
        }
    }
}

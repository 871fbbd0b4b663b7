/*
 * Maintains g_xmdyhc rows, keyed by G_XMDYHC_ID and looked up by xmbh and wpbh. Writes go through
 * stored procedures whose output parameter p_flag is "0" on success. Any other flag is passed to
 * c_error_get_string_and_ins_log together with the worker id, and the text it returns lands in the
 * caller's ref errString. A failed write therefore throws nothing, and callers must inspect
 * errString. Reads build SQL text on the shared OracleDataAccess and return the first table of the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Websharp.Data;
using System.Data.OleDb;
using log4net;
namespace CheckUpBF
{
    public class G_xmdyhcBF
    {
        private OracleDataAccess oda;

        public G_xmdyhcBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 新建一个记录，在bean中封装各值
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(CheckUpBE.G_xmdyhcBE bean, ref string errString, int workID)
        {
            // strResult starts as "0" and seeds p_flag, and after the call it holds the flag the
            // procedure wrote. Insert sends neither G_XMDYHC_ID nor place, while UpDate sends
            // both.
            string strResult = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_sygzlx", bean.Sygzlx, DbType.Int32);
            qpc.Add("p_xmbh", bean.Xmbh, DbType.Int32);
            qpc.Add("p_syjl", bean.Syjl, DbType.Double);
            qpc.Add("p_jldw", bean.Jldw, DbType.Int32);
            qpc.Add("p_ksl", bean.Ksl, DbType.Int32);
            qpc.Add("p_bz", bean.Bz, DbType.String);
            qpc.Add("p_create_id", bean.Create_id, DbType.Int32);
            qpc.Add("p_create_time", bean.Create_time, DbType.DateTime);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpc.Add("p_is_default_show", bean.Is_default_show, DbType.Int32);
            qpc.Add("p_ycwpbh", bean.Ycwpbh, DbType.String);
            qpc.Add("p_ycsyjl", bean.Ycsyjl, DbType.Double);
            qpc.Add("p_ycjldw", bean.Ycjldw, DbType.Int32);
            qpc.Add("p_wpbh", bean.Wpbh, DbType.String);
            qpc.Add("p_rc", bean.RC, DbType.Int32);
            qpc.Add("p_flag", strResult, DbType.String);
            // A string output parameter needs a direction and a size before execution so the
            // returned text has room, here up to 100 characters.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_g_xmdyhc", qpc);
            strResult = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (strResult != "0")//判断oracle是否返回错误，strResult若不等于“0”，则含有错误信息。记录到错误日志
            {
                // On the error path the flag text becomes p_error_code. The caller's errString is
                // passed in as the starting value of the p_error_String output, which has room for
                // 300 characters.
                QueryParameterCollection qpcError = new QueryParameterCollection();
                qpcError.Add("p_error_code", strResult, DbType.String);
                qpcError.Add("p_error_String", errString, DbType.String);
                qpcError.Add("p_worker_id", workID, DbType.Int32);
                qpcError["p_error_String"].Direction = ParameterDirection.Output;
                qpcError["p_error_String"].Size = 300;
                oda.Open();
                int returnResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcError);
                oda.Close();
                // errString is assigned only on this path, so after a successful write it still
                // holds whatever the caller passed in.
                errString = qpcError["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 更新序号相符的那条记录，在bean中封装各值
        /// </summary>
        /// <param name="bean"></param>
        public void UpDate(CheckUpBE.G_xmdyhcBE bean, ref string errString, int workID)
        {
            // Follows the same pattern as Insert. Here p_g_xmdyhc_id picks the row, modify id and
            // time take the place of create id and time, and p_place is also sent.
            string strResult = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_g_xmdyhc_id", bean.G_xmdyhc_id, DbType.Int32);
            qpc.Add("p_sygzlx", bean.Sygzlx, DbType.Int32);
            qpc.Add("p_xmbh", bean.Xmbh, DbType.Int32);
            qpc.Add("p_syjl", bean.Syjl, DbType.Double);
            qpc.Add("p_jldw", bean.Jldw, DbType.Int32);
            qpc.Add("p_ksl", bean.Ksl, DbType.Int32);
            qpc.Add("p_bz", bean.Bz, DbType.String);
            qpc.Add("p_modify_id", bean.Modify_id, DbType.Int32);
            qpc.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            qpc.Add("p_place", bean.Place, DbType.Int32);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpc.Add("p_is_default_show", bean.Is_default_show, DbType.Int32);
            qpc.Add("p_ycwpbh", bean.Ycwpbh, DbType.String);
            qpc.Add("p_ycsyjl", bean.Ycsyjl, DbType.Double);
            qpc.Add("p_ycjldw", bean.Ycjldw, DbType.Int32);
            qpc.Add("p_wpbh", bean.Wpbh, DbType.String);
            qpc.Add("p_rc", bean.RC, DbType.Int32);
            qpc.Add("p_flag", strResult, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_g_xmdyhc", qpc);
            strResult = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (strResult != "0")//判断oracle是否返回错误，strResult若不等于“0”，则含有错误信息。记录到错误日志
            {
                QueryParameterCollection qpcError = new QueryParameterCollection();
                qpcError.Add("p_error_code", strResult, DbType.String);
                qpcError.Add("p_error_String", errString, DbType.String);
                qpcError.Add("p_worker_id", workID, DbType.Int32);
                qpcError["p_error_String"].Direction = ParameterDirection.Output;
                qpcError["p_error_String"].Size = 300;
                oda.Open();
                int returnResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcError);
                oda.Close();
                errString = qpcError["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 删除指定的 G_xmdyhc
        /// </summary>
        public void Delete(CheckUpBE.G_xmdyhcBE bean, ref string errString, int workID)
        {
            // Only bean.G_xmdyhc_id is read, and every other field of the bean is ignored.
            string strResult = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_g_xmdyhc_id", bean.G_xmdyhc_id, DbType.Int32);
            qpc.Add("p_flag", strResult, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_g_xmdyhc", qpc);
            strResult = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (strResult != "0")//说明没有把相应的数据删掉
            {
                // Error handling is the same as in Insert and UpDate.
                QueryParameterCollection qpcError = new QueryParameterCollection();
                qpcError.Add("p_error_code", strResult, DbType.String);
                qpcError.Add("p_error_String", errString, DbType.String);
                qpcError.Add("p_worker_id", workID, DbType.Int32);
                qpcError["p_error_String"].Direction = ParameterDirection.Output;
                qpcError["p_error_String"].Size = 300;
                oda.Open();
                int returnResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcError);
                oda.Close();
                errString = qpcError["p_error_String"].Value.ToString();
            }
        }
        public DataTable GetAll()
        {
            // Returns every row with no filter and no ORDER BY, so row order is whatever the
            // database returns.
            string strSql = "select  G_XMDYHC_ID , SYGZLX , XMBH , SYJL , JLDW , KSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , YCWPBH , YCSYJL , YCJLDW , WPBH , RC from g_xmdyhc";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }


        /// <summary>
        /// 按序号获取g_xmdyhc表
        /// </summary>
        /// <param name="g_xmdyhc_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int g_xmdyhc_id)
        {
            // SYGZLX comes back twice: the raw id renamed sygzlxid, and the bs text of the
            // matching wz_zdb row under the name sygzlx. Callers reading "sygzlx" here therefore
            // get text, while GetAll and GetDataByXMBHAndWPBH give the id. If no wz_zdb row
            // matches, the subquery yields null.
            string strSql = "select  G_XMDYHC_ID , SYGZLX as sygzlxid, (select bs from wz_zdb where wz_zdb_id=a.sygzlx) as sygzlx , XMBH , SYJL , JLDW , KSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , YCWPBH , YCSYJL , YCJLDW , WPBH , RC from g_xmdyhc a where G_XMDYHC_ID = " + g_xmdyhc_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }
        /// <summary>
        /// 按项目编号获取g_xmdyhc表
        /// </summary>
        /// <param name="xmbh"></param>
        /// <returns></returns>
        public DataTable GetDateByXMBH(int xmbh)
        {
            // Returns the same columns as GetDateByID, filtered on xmbh instead of the row id.
            string strSql = "select  G_XMDYHC_ID , SYGZLX as sygzlxid, (select bs from wz_zdb where wz_zdb_id=a.sygzlx) as sygzlx , XMBH , SYJL , JLDW , KSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , YCWPBH , YCSYJL , YCJLDW , WPBH , RC from g_xmdyhc a where xmbh = " + xmbh;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        public DataTable GetDateByXMBHAndWPBHAndYQ(int xmbh, string wpbh,string yq)
        {
            // Starts from the xmbh filter and appends optional filters. Each empty argument skips
            // its filter, so GetDateByXMBHAndWPBHAndYQ(5, "", "") returns all rows for xmbh 5. yq
            // is the SYYQ of the g_wp row with the same wpbh.
            string strSql = "select  G_XMDYHC_ID , SYGZLX as sygzlxid, (select bs from wz_zdb where wz_zdb_id=a.sygzlx) as sygzlx , XMBH , SYJL , JLDW , KSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , YCWPBH , YCSYJL , YCJLDW , WPBH,(select SYYQ from g_wp where g_wp.wpbh=a.wpbh) as yq, RC from g_xmdyhc a where xmbh = " + xmbh;
            if (wpbh != "")
            {
                // The list is rebuilt by ToInList, so "'A1', 'B2'" yields " and wpbh in
                // ('A1','B2')". A malformed list throws ArgumentException before any SQL runs.
                strSql = strSql + " and wpbh in (" + ToInList(wpbh, "wpbh") + ")";
            }

            if (yq != "")
            {
                strSql = strSql + " and yq in (" + ToInList(yq, "yq") + ")";
            }
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        /// <summary>
        /// 将逗号分隔的值列表（字符串用单引号括起，或数字）整理为IN子句中的字面量列表
        /// </summary>
        private static string ToInList(string list, string paramName)
        {
            // Walks the text once, reading each element as either a single-quoted string or a
            // number, and collects SQL literals. Trace for "'a''b', 12": the quoted element yields
            // 'a''b', the comma is consumed, whitespace is skipped, 12 parses, and the result is
            // "'a''b',12".
            List<string> items = new List<string>();
            int i = 0;
            int len = list.Length;
            while (i < len)
            {
                while (i < len && char.IsWhiteSpace(list[i])) i++;
                // Inside a quoted element a doubled quote stands for one quote and a lone quote
                // closes the element. Reaching the end of the text before a closing quote throws.
                if (i < len && list[i] == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= len) throw new ArgumentException("列表格式不正确", paramName);
                        if (list[i] == '\'')
                        {
                            if (i + 1 < len && list[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(list[i]);
                        i++;
                    }
                    // The unescaped text is escaped again by doubling quotes, so the literal
                    // always comes out properly quoted whatever it contains.
                    items.Add("'" + sb.ToString().Replace("'", "''") + "'");
                    while (i < len && char.IsWhiteSpace(list[i])) i++;
                }
                else
                {
                    // An unquoted element runs up to the next comma and is trimmed. It must parse
                    // as a decimal under invariant culture with NumberStyles.Float, or the method
                    // throws. The trimmed text, not the parsed number, is emitted, so "1e3" stays
                    // "1e3".
                    int comma = list.IndexOf(',', i);
                    if (comma < 0) comma = len;
                    string token = list.Substring(i, comma - i).Trim();
                    decimal number;
                    if (!decimal.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        throw new ArgumentException("列表格式不正确", paramName);
                    items.Add(token);
                    i = comma;
                }
                // After each element only a comma or the end of the text may follow, so "'a'b"
                // throws here. "1," returns "1" because the loop ends right after the comma. "1, "
                // and ",2" throw, because the empty element that follows fails the number parse.
                if (i < len)
                {
                    if (list[i] != ',') throw new ArgumentException("列表格式不正确", paramName);
                    i++;
                }
            }
            // Literals are joined with "," and no spaces. An empty input never enters the loop and
            // returns "", while whitespace-only input throws.
            return string.Join(",", items.ToArray());
        }
        /// <summary>
        /// 通过项目编号和物品编号获取g_xmdyhc表
        /// </summary>
        /// <param name="xmbh"></param>
        /// <param name="wpbh"></param>
        /// <returns></returns>
        public DataTable GetDataByXMBHAndWPBH(int xmbh, string wpbh)
        {
            // Both conditions must match. A null wpbh is sent as '' and any single quote in it is
            // doubled.
            string strSql = "select G_XMDYHC_ID , SYGZLX , XMBH , SYJL , JLDW , KSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , YCWPBH , YCSYJL , YCJLDW , WPBH , RC from g_xmdyhc where xmbh="+xmbh+" and wpbh='"+(wpbh ?? "").Replace("'", "''")+"'";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }
        /// <summary>
        /// 按物品编号获取g_xmdyhc表
        /// </summary>
        /// <param name="wpbh"></param>
        /// <returns></returns>
        public DataTable GetDateByWPBH(string wpbh)
        {
            // Uses the same quote doubling and null handling as GetDataByXMBHAndWPBH, and like
            // GetDateByID it returns sygzlx as the wz_zdb bs text.
            string strSql = "select  G_XMDYHC_ID , SYGZLX as sygzlxid, (select bs from wz_zdb where wz_zdb_id=a.sygzlx) as sygzlx , XMBH , SYJL , JLDW , KSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , YCWPBH , YCSYJL , YCJLDW , WPBH , RC from g_xmdyhc a where wpbh = '" + (wpbh ?? "").Replace("'", "''")+"'";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }
    }
}

/*
 * Calls the ins_tc_com_out stored procedure to record a count of entries for a combination ID
 * string, and lists the com_id column of tc_com_out through QueryBF. The procedure reports its
 * outcome in the output parameter p_flag, and the caller gets that flag back directly.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tc_com_outBF
    {
        private OracleDataAccess oda = null;
        private QueryBF query;

        public Tc_com_outBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
        }
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="comIdString">组合ID串</param>
        /// <param name="comNum">数量</param>
        /// <param name="workID">操作人</param>
        public string ins_tc_com_out(string comIdString, int comNum, int workID)
        {
            // Seeded with "0" and overwritten through the output parameter. The value is read
            // after ExecuteNonQuery and before Close.
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_com_id_string", comIdString, DbType.String);
            _params.Add("p_create_by", workID, DbType.Int32);
            _params.Add("p_count", comNum, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_com_out", _params);
            _flag = _params["p_flag"].Value.ToString();
            oda.Close();

            // Unlike the sibling classes, a flag other than "0" is returned as the raw code, with
            // no ErrorBF lookup. Success comes back as an empty string.
            if (_flag != "0")
            {
                return _flag;
            }
            else
                return "";
        }
        //获取全部数据
        public DataTable GetAll()
        {
            string sql = "select com_id from tc_com_out";
            return query.GetTable(sql);
        }
    }
}

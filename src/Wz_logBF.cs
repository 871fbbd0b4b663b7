/*
 * Writes log entries through the ins_wz_log stored procedure and counts rows in two log views.
 * Insert builds System.Data.OracleClient parameters directly, using Clob for the before and after
 * content. It throws MyException unless the output flag reads "0". The count methods append a
 * caller-supplied SQL fragment after a fixed where 1=1.
 */
using System;
using System.Data;
using Websharp.Data;
using Common;
using CheckUpBE;

namespace CheckUpBF
{
    public class Wz_logBF
    {
        private OracleDataAccess oda;
        public Wz_logBF()
        {
            oda = new OracleDataAccess();
        }


        public void Insert(int Wkid, int Wktype, string Worker_ip, int Log_type_id, int Operate_type_id, string Content_before_operate, string Content_after_operate)
        {
            // This local ZylDataAccessOracle hides the oda field for the rest of the method, and
            // no Open or Close is called on it here.
            ZylDataAccessOracle oda = new ZylDataAccessOracle();
            string p_flag = "0";

            // Values below are assigned by array index, so positions 0 to 7 must stay in step with
            // this list.
            System.Data.OracleClient.OracleParameter[] pram = new System.Data.OracleClient.OracleParameter[]
            {
                new System.Data.OracleClient.OracleParameter("p_wkid",System.Data.OracleClient.OracleType.Int32),
                new System.Data.OracleClient.OracleParameter("p_wktype",System.Data.OracleClient.OracleType.Int32),
                new System.Data.OracleClient.OracleParameter("p_worker_ip",System.Data.OracleClient.OracleType.NVarChar),
                new System.Data.OracleClient.OracleParameter("p_log_type_id",System.Data.OracleClient.OracleType.Int32),
                new System.Data.OracleClient.OracleParameter("p_operate_type_id",System.Data.OracleClient.OracleType.Int32),
                new System.Data.OracleClient.OracleParameter("p_content_before_operate",System.Data.OracleClient.OracleType.Clob),
                new System.Data.OracleClient.OracleParameter("p_content_after_operate",System.Data.OracleClient.OracleType.Clob),
                new System.Data.OracleClient.OracleParameter("p_flag",System.Data.OracleClient.OracleType.NVarChar)
            };
            pram[0].Value = Wkid;
            pram[1].Value = Wktype;
            pram[2].Value = Worker_ip;
            pram[3].Value = Log_type_id;
            pram[4].Value = Operate_type_id;
            pram[5].Value = Content_before_operate;
            pram[6].Value = Content_after_operate;
            pram[7].Direction = ParameterDirection.Output;
            // Size gives the NVarChar output flag room for up to 100 characters.
            pram[7].Size = 100;
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_log", pram);
            p_flag = pram[7].Value.ToString();
            if (p_flag != "0")
            {
                throw new MyException("插入日志失败！");
            }
        }

        //查询日志总数
        public int GetZyLogCount(string sql)
        {
            // The fragment is appended after 1=1 with only spaces in between, so it must start
            // with a connective such as "and ..."; an empty string counts all rows.
            return new QueryBF().GetInt("select  count(log_id ) from V_WZ_LOG_ZY where  1=1  " + sql);
        }
        public int GetHyLogCount(string sql)
        {
            // Same rule as GetZyLogCount, applied to V_WZ_LOG_HY.
            return new QueryBF().GetInt("select  count(log_id ) from V_WZ_LOG_HY where  1=1  " + sql);
        }

    }
}

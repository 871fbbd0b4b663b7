/*
 * Saves a record through one of two Oracle stored procedures and reads back a string status flag.
 * Each method builds a parameter collection, opens the shared data-access object, runs the
 * procedure and closes it. A flag other than "0" is then raised as MyException.
 */
using System;
using Websharp.Data;
using System.Data;
using Common;
using CheckUpBE;

namespace CheckUpBF
{
    public class WZ_HY_MCJLBBF
    {
        /// <summary>
        /// Shared by both methods; each call opens it before the procedure and closes it after
        /// reading the flag.
        /// </summary>
        private OracleDataAccess oda;
        public WZ_HY_MCJLBBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 添加会员末次记录
        /// </summary>
        /// <param name="p_wz_hyb_id">会员编码</param>
        /// <param name="p_GLFA">管理方案编号</param>
        /// <param name="p_ZJRQ">最近随访日期</param>
        /// <param name="p_TJTC">最近调查体窗</param>
        public void InsertZJ(int p_wz_hyb_id, int p_GLFA, System.DateTime p_ZJRQ, string p_TJTC)
        {
            // The "0" only seeds the output parameter; the value checked later is whatever the
            // procedure writes back.
            string p_flag = "0";
            //存储过程参数
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_wz_hyb_id", p_wz_hyb_id, DbType.Int32);
            qpc.Add("p_GLFA", p_GLFA, DbType.Int32);
            // The date goes over as yyyy-MM-dd text rather than a date type, so any time of day is
            // dropped and the procedure receives only the calendar day.
            qpc.Add("p_ZJRQ", p_ZJRQ.ToString("yyyy-MM-dd"), DbType.String);
            qpc.Add("p_TJTC", p_TJTC, DbType.String);
            qpc.Add("p_flag", p_flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // A string output parameter needs a size; this gives the returned flag room for up to
            // 100 characters.
            qpc["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_WZ_HY_MCJLB_ZJ", qpc);
            p_flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            // Only the exact text "0" counts as success; a DBNull flag becomes an empty string
            // through ToString and therefore also throws.
            if (p_flag != "0")
            {
                throw new MyException("保存会员末次记录失败！");
            }
        }
        /// <summary>
        /// 添加会员末次记录
        /// </summary>
        /// <param name="p_wz_hyb_id">会员编码</param>
        /// <param name="p_GLFA">管理方案编号</param>
        /// <param name="p_TJRQ">最近调查日期</param>
        /// <param name="p_TJTC">最近调查体窗</param>
        public void InsertTJ(int p_wz_hyb_id, int p_GLFA, System.DateTime p_TJRQ, string p_TJTC)
        {
            string p_flag = "0";
            //存储过程参数
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_wz_hyb_id", p_wz_hyb_id, DbType.Int32);
            qpc.Add("p_GLFA", p_GLFA, DbType.Int32);
            qpc.Add("p_TJRQ", p_TJRQ.ToString("yyyy-MM-dd"), DbType.String);
            qpc.Add("p_TJTC", p_TJTC, DbType.String);
            qpc.Add("p_flag", p_flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            // Same flow as InsertZJ, except for a different procedure and a date parameter named
            // p_TJRQ; parameter names must match the procedure's own.
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_WZ_HY_MCJLB", qpc);
            p_flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                throw new MyException("保存会员末次记录失败！");
            }
        }
    }
}

/*
 * Saves one record by calling the ins_wz_gyjl stored procedure with eleven inputs, then reads back
 * a string status flag. If the flag is anything but "0", it throws MyException.
 */
using System;
using System.Data;
using Websharp.Data;
using Common;

namespace CheckUpBF
{
    public class Wz_gyjlBF
    {
        private OracleDataAccess oda;
        public Wz_gyjlBF()
        {
            oda = new OracleDataAccess();
        }
        public void Insert(int p_wz_hy_reg_id, int p_jllx, string p_jlxm, int p_jlr, string p_JLSJ, string p_xcgysj,
            int p_sfwc, int p_sfxs, string p_memo, int p_WZ_GYJH_ID, int jlcs)
        {
            string p_flag = "0";
            //存储过程参数
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_wz_hy_reg_id", p_wz_hy_reg_id, DbType.Int32);
            qpc.Add("p_jllx", p_jllx, DbType.Int32);
            qpc.Add("p_jlxm", p_jlxm, DbType.String);
            qpc.Add("p_jlr", p_jlr, DbType.Int32);
            qpc.Add("p_WZ_GYJH_ID", p_WZ_GYJH_ID, DbType.Int32);
            // Both time values arrive as strings and are passed on unchanged, so their format is
            // whatever the caller supplies.
            qpc.Add("p_JLSJ", p_JLSJ, DbType.String);
            qpc.Add("p_xcgysj", p_xcgysj, DbType.String);
            qpc.Add("p_sfwc", p_sfwc, DbType.Int32);
            qpc.Add("p_JLCS", jlcs, DbType.Int32);
            qpc.Add("p_sfxs", p_sfxs, DbType.Int32);
            qpc.Add("p_memo", p_memo, DbType.String);
            qpc.Add("p_flag", p_flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // The output flag has room for up to 100 characters.
            qpc["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_gyjl", qpc);
            p_flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            // Only the exact text "0" counts as success; an empty flag also throws.
            if (p_flag != "0")
            {
                throw new MyException("保存失败！");
            }
        }
    }
}

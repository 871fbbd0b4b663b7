/*
 * Registers a member through the stored procedure ins_wz_hy_reg and returns the id the procedure
 * reports. The constructor creates the OracleDataAccess that every call uses. InsS binds seven
 * inputs and two outputs and runs the procedure. It then reads p_flag first: any text other than
 * "0" makes the result 0, and otherwise p_wz_hy_reg_id is converted to int.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 会员体检登记（wz_hy_reg）
    /// </summary>
    public class Wz_hy_regBF
    {
        private OracleDataAccess oda;

        public Wz_hy_regBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 为会员新增一条登记（结果类型jglx），返回新登记的编号；失败时为0
        /// </summary>
        public int InsS(int wz_hyb_id, int jglx, int djr, string barcode, string memo, int create_by, int djlx)
        {
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_wz_hyb_id", wz_hyb_id, DbType.Int32);
            paras.Add("p_jglx", jglx, DbType.Int32);
            paras.Add("p_djr", djr, DbType.Int32);
            paras.Add("p_barcode", barcode, DbType.String);
            paras.Add("p_memo", memo, DbType.String);
            paras.Add("p_create_by", create_by, DbType.Int32);
            paras.Add("p_djlx", djlx, DbType.Int32);
            // The new id comes back only through this output; the 0 given here is just its
            // starting value.
            paras.Add("p_wz_hy_reg_id", 0, DbType.Int32);
            paras["p_wz_hy_reg_id"].Direction = ParameterDirection.Output;
            paras.Add("p_flag", "0", DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_hy_reg", paras);
            if (paras["p_flag"].Value.ToString() != "0") return 0;
            return Convert.ToInt32(paras["p_wz_hy_reg_id"].Value);
        }
    }
}

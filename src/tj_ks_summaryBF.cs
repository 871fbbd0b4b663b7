/*
 * Manages tj_ks_summary rows through stored procedures and reads them with plain SQL over a shared
 * oda connection. Insert and Delete report failure in different ways. Insert logs a fixed message
 * with LogerHelper and returns the output flag as an int. Delete calls
 * c_error_get_string_and_ins_log and puts the returned message into errString. Neither method
 * throws on a failed flag.
 */
using System;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using LogHelper;
namespace CheckUpBF
{
    public class Tj_ks_summaryBF
    {
        //----链接数据库----//
        private OracleDataAccess oda;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Tj_ks_summaryBF()
        {
            oda = new OracleDataAccess();
        }
        #endregion
        #region 基本方法
        /// <summary>
        /// 插入tj_ks_summary数据
        /// </summary>
        public int Insert(CheckUpBE.Tj_ks_summaryBE bean, ref string errString, int workID)
        {
            // Each write opens oda right before its procedure call and closes it right after.
            string flag = "0";	//成功与否标志
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_item_id", bean.Item_id, DbType.Int32);
            paras.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);

            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_ks_summary", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // A flag other than "0" writes a fixed log line. errString is not changed on this
            // path, so the return value is how the caller sees failure.
            if (flag != "0")
            {
                LogerHelper.ErrorLog("保存科室小结失败！");
            }
            // Returns the flag as a number. For example, "0" gives 0, and a non-numeric flag makes
            // Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(flag);
        }
        /// <summary>
        /// 删除tj_ks_summary数据
        /// </summary>
        public void Delete(CheckUpBE.Tj_ks_summaryBE bean, ref string errString, int workID)
        {
            string flag = "0";	//成功与否标志
            QueryParameterCollection paras = new QueryParameterCollection();
            // Only Ks_summary_id is read from the bean; its other fields are ignored here.
            paras.Add("p_ks_summary_id", bean.Ks_summary_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_ks_summary", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                //插入出错日志
                QueryParameterCollection errorParas = new QueryParameterCollection();
                errorParas.Add("p_error_code", flag, DbType.String);
                errorParas.Add("p_error_String", errString, DbType.String);
                errorParas.Add("p_worker_id", workID, DbType.Int32);
                errorParas["p_error_String"].Direction = ParameterDirection.Output;
                errorParas["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", errorParas);
                oda.Close();
                // The error message replaces errString only when the delete procedure returns a
                // flag other than "0".
                errString = errorParas["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 检索tj_ks_summary所有数据，返回dataset
        /// </summary>
        public DataTable GetAll()
        {
            string sql = @"select  ks_summary_id , item_id , reg_id , create_by , modify_by , use_state_id , create_time , modify_time from tj_ks_summary";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ks_summary_id检索tj_ks_summary数据，返回dataset
        /// </summary>
        /// <param name="ks_summary_id">序号(ks_summary_id)</param>
        public DataTable GetDateByID(int ks_summary_id)
        {
            // Returns an empty table when the id matches no row.
            string sql = @"select  ks_summary_id , item_id , reg_id , create_by , modify_by , use_state_id , create_time , modify_time from tj_ks_summary where ks_summary_id = " + ks_summary_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion
    }
}

/*
 * Adds tj_ks_summary_hst rows through a stored procedure and reads them with plain SQL over one
 * shared oda connection. Insert sends creator, item and registration ids and returns the output
 * flag as an int.
 */
using System;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using LogHelper;
namespace CheckUpBF
{
    public class Tj_ks_summary_hstBF
    {
        //----链接数据库----//
        private OracleDataAccess oda;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Tj_ks_summary_hstBF()
        {
            oda = new OracleDataAccess();
        }
        #endregion
        #region 基本方法
        /// <summary>
        /// 插入tj_ks_summary_hst数据
        /// </summary>
        public int Insert(CheckUpBE.Tj_ks_summary_hstBE bean, ref string errString, int workID)
        {
            // Unlike the other classes, Insert does no checking or logging on the flag. The caller
            // gets the raw value and must check it.
            string flag = "0";	//成功与否标志
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_item_id", bean.Item_id, DbType.Int32);
            paras.Add("p_reg_id", bean.Reg_id, DbType.Int32);

            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_ks_summary_hst", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // A non-numeric flag makes Convert.ToInt32 throw FormatException; for example, "0"
            // returns 0.
            return Convert.ToInt32(flag);
        }
        /// <summary>
        /// 检索tj_ks_summary_hst所有数据，返回dataset
        /// </summary>
        public DataTable GetAll()
        {
            string sql = @"select  ks_summary_hst_id , create_by , item_id , reg_id , use_state_id , create_time , is_pigeonhole from tj_ks_summary_hst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Returns the first table, which is empty when no history rows exist.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ks_summary_hst_id检索tj_ks_summary_hst数据，返回dataset
        /// </summary>
        /// <param name="ks_summary_hst_id">序号(ks_summary_hst_id)</param>
        public DataTable GetDateByID(int ks_summary_hst_id)
        {
            // Returns an empty table when the id matches no row.
            string sql = @"select  ks_summary_hst_id , create_by , item_id , reg_id , use_state_id , create_time , is_pigeonhole from tj_ks_summary_hst where ks_summary_hst_id = " + ks_summary_hst_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion
    }
}

/*
 * Manages jb_wk_login_rule rows, which pair a wks_group_id with a time_interval_id and are keyed
 * by group_id. Insert, UpDate and Delete each run a stored procedure and read a string status from
 * the output p_flag, where "0" means success. Any other code goes to ErrorBF, which fills the
 * caller's errString using workID. GetAll and GetDateByID run select text on the same
 * OracleDataAccess without opening it explicitly.
 */
using System;
using System.Data;
using System.Drawing;
using CheckUpBE;
using Common;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    ///表 Jb_wk_login_rule 的解决方案BF层，该表的操作
    /// </summary>
    public class Jb_wk_login_ruleBF
    {
        /// <summary>
        /// Shared by all methods of the instance; each write opens and closes it around one
        /// procedure call.
        /// </summary>
        private OracleDataAccess oda;
        public Jb_wk_login_ruleBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 在表jb_wk_login_rule中插入新记录
        /// </summary>
        public void  Insert(Jb_wk_login_ruleBE bean, ref string errString ,int workID)
        {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // The bean's Group_id is not sent on insert; only the two foreign ids are.
            Par.Add("p_wks_group_id", bean.Wks_group_id, DbType.Int32);
            Par.Add("p_time_interval_id", bean.Time_interval_id, DbType.Int32);
            Par.Add("p_flag", iReturn, DbType.String);
            // Output status; size 100 bounds the returned text.
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_wk_login_rule",Par);
            // A null output becomes "", which the check below counts as an error.
            iReturn = Par["p_flag"].Value.ToString();           

            oda.Close();
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString,workID);
            }
        }
        /// <summary>
        /// 根据jb_wk_login_ruleBE的实例,更新表jb_wk_login_rule的数据
        /// </summary> 
        public void  UpDate(Jb_wk_login_ruleBE bean, ref string errString, int workID)
         {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // Group_id picks the row to change; Wks_group_id and Time_interval_id carry the new
            // values.
            Par.Add("p_group_id", bean.Group_id, DbType.Int32);
            Par.Add("p_wks_group_id", bean.Wks_group_id, DbType.Int32);
            Par.Add("p_time_interval_id", bean.Time_interval_id, DbType.Int32);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_wk_login_rule",Par);
            iReturn = Par["p_flag"].Value.ToString();     
            oda.Close();
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(),ref errString, workID);
            }
        }
        /// <summary>
        /// 在表jb_wk_login_rule中删除部分记录
        /// </summary> 
        public void Delete(Jb_wk_login_ruleBE bean, ref string errString, int workID)
        {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // Only Group_id matters for deletion.
            Par.Add("p_group_id", bean.Group_id, DbType.Int32);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_wk_login_rule",Par);
            iReturn = Par["p_flag"].Value.ToString();  
            oda.Close();
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 查询jb_wk_login_rule得到所有数据
        /// </summary> 
        public DataTable GetAll()
        {            
            // Every rule, unfiltered and unordered.
            string sql = @"select  group_id , wks_group_id , time_interval_id from jb_wk_login_rule";
    
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询jb_wk_login_rule得到指定主键的值
        /// </summary>
       public DataTable GetDateByID(int group_id)
        {
            
            // group_id 3 produces "... where group_id = 3"; a missing id gives an empty table.
            string sql = "select  group_id , wks_group_id , time_interval_id from jb_wk_login_rule where group_id = " + group_id;
            
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }

    }
}

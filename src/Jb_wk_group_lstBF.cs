/*
 * Wraps the jb_wk_group_lst table for the business layer. Insert, UpDate and Delete each call a
 * stored procedure through the shared OracleDataAccess and read a string status back from the
 * output parameter p_flag. GetAll and GetDateByID run plain select text instead. A status of "0"
 * means success and leaves errString alone here; any other code goes to ErrorBF, which fills
 * errString for the caller. Writes open and close the connection around the call, while reads go
 * straight to ExecuteDataset.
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
    ///表 Jb_wk_group_lst 的解决方案BF层，该表的操作
    /// </summary>
    public class Jb_wk_group_lstBF : InterfaceBF<Jb_wk_group_lstBE> 
    {
        /// <summary>
        /// One data-access object per instance, shared by every method.
        /// </summary>
        private OracleDataAccess oda;
        public Jb_wk_group_lstBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 在表jb_wk_group_lst中插入新记录
        /// </summary>
        public void  Insert(Jb_wk_group_lstBE bean, ref string errString ,int workID)
        {
            // "0" is the success code; the procedure overwrites it through the output parameter.
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // The bean's Group_id and Order_id are not sent on insert; only name, parent and user
            // flag reach the procedure.
            Par.Add("p_group_name", bean.Group_name, DbType.String);
            Par.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            Par.Add("p_user_flag", bean.User_flag, DbType.Int32);
            // p_flag is both the seed value and the returned status; Size 100 bounds how much text
            // the output can carry.
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_wk_group_lst",Par);
            // A null output becomes "", and the check below counts that as an error too.
            iReturn = Par["p_flag"].Value.ToString();           

            oda.Close();
            // Any value other than "0" is treated as an error code and translated together with
            // the operator's workID.
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString,workID);
            }
        }
        /// <summary>
        /// 根据jb_wk_group_lstBE的实例,更新表jb_wk_group_lst的数据
        /// </summary> 
        public void  UpDate(Jb_wk_group_lstBE bean, ref string errString, int workID)
         {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // Group_id selects the row to change, and unlike Insert the call also sends Order_id.
            Par.Add("p_group_id", bean.Group_id, DbType.Int32);
            Par.Add("p_group_name", bean.Group_name, DbType.String);
            Par.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            Par.Add("p_order_id", bean.Order_id, DbType.Int32);
            Par.Add("p_user_flag", bean.User_flag, DbType.Int32);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_wk_group_lst",Par);
            iReturn = Par["p_flag"].Value.ToString();     
            oda.Close();
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(),ref errString, workID);
            }
        }
        /// <summary>
        /// 在表jb_wk_group_lst中删除部分记录
        /// </summary> 
        public void Delete(Jb_wk_group_lstBE bean, ref string errString, int workID)
        {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // Delete uses only Group_id; the bean's other fields are ignored.
            Par.Add("p_group_id", bean.Group_id, DbType.Int32);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_wk_group_lst",Par);
            iReturn = Par["p_flag"].Value.ToString();  
            oda.Close();
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 查询jb_wk_group_lst得到所有数据
        /// </summary> 
        public DataTable GetAll()
        {            
            // No filter and no ORDER BY, so every row comes back in no set order.
            string sql = @"select  group_id , group_name , parent_id , order_id , user_flag from jb_wk_group_lst";
    
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询jb_wk_group_lst得到指定主键的值
        /// </summary>
       public DataTable GetDateByID(int group_id)
        {
            
            // The int is concatenated into the text, e.g. group_id 5 gives "... where group_id =
            // 5"; an unknown id yields a table with no rows.
            string sql = "select  group_id , group_name , parent_id , order_id , user_flag from jb_wk_group_lst where group_id = " + group_id;
            
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }

    }
}

/*
 * Translates error codes into messages and maintains the error-list memo entries. GetErrStrByCode
 * is the shared path that other BF classes call after a stored procedure returns a nonzero flag.
 * It sends the code and worker id to a procedure and returns the message text through the caller's
 * ref string. AddErrorLstMaiLog and updateErrorLstMaiLog send a Jb_error_lstBE to insert and
 * update procedures and turn an integer output flag into a bool. GetErrorLstView reads the
 * v_jb_error_lst view.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using CommonHelper;

namespace CheckUpBF
{
    public class ErrorBF
    {
        private OracleDataAccess oda = null;

       public ErrorBF()
        {
            oda = new OracleDataAccess();
        }
       #region 错误列表-报错补充备忘录
       /// <summary>
       /// 新增错误列表-报错信息备忘录
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="developerID"></param>
        /// <returns></returns>
       public bool AddErrorLstMaiLog(Jb_error_lstBE bean, int developerID)
       {
           // Unlike the string flags handled by GetErrStrByCode's callers, this flag is an
           // integer. 0 means success; any other value returns false and no message is looked up.
           int flag = 0;
           QueryParameterCollection pc = new QueryParameterCollection();
           pc.Add("p_error_id", bean.Error_id, DbType.Int32);
           pc.Add("p_error_type_id", bean.Error_type_id, DbType.Int32);
           pc.Add("p_error_detail_type_id", bean.Error_detail_type_id, DbType.Int32);
           pc.Add("p_error_code", bean.Error_code, DbType.String);
           pc.Add("p_parent_id", bean.Parent_id, DbType.Int32);
           pc.Add("p_error_content", bean.Error_content, DbType.String);
           // The developer id comes from the argument, not from the bean.
           pc.Add("p_developer_id", developerID, DbType.Int32);

           pc.Add("p_flag", flag, DbType.Int32);
           pc["p_flag"].Direction = ParameterDirection.Output;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_error_lst_mai_log", pc);
           // Convert.ToInt32 needs the procedure to leave a numeric value in the flag.
           flag = Convert.ToInt32(pc["p_flag"].Value);
           oda.Close();

           if (flag != 0)
           {
               return false;
           }

           return true;
       }
       /// <summary>
       /// 修改一条错误列表-报错补充备忘录
       /// </summary>
       /// <param name="bean"></param>
       /// <param name="developerID"></param>
       /// <returns></returns>
       public bool updateErrorLstMaiLog(Jb_error_lstBE bean, int developerID)
       {
           int flag = 0;
           QueryParameterCollection pc = new QueryParameterCollection();
           pc.Add("p_error_id", bean.Error_id, DbType.Int32);
           pc.Add("p_error_type_id", bean.Error_type_id, DbType.Int32);
           pc.Add("p_error_detail_type_id", bean.Error_detail_type_id, DbType.Int32);
           pc.Add("p_error_code", bean.Error_code, DbType.String);
           pc.Add("p_arent_id", bean.Parent_id, DbType.Int32);
           pc.Add("p_error_content", bean.Error_content, DbType.String);
           pc.Add("P_developerID", developerID, DbType.Int32);

           pc.Add("p_flag", flag, DbType.Int32);
           pc["p_flag"].Direction = ParameterDirection.Output;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_error_lst_mai_log", pc);
           // Same rule as the insert: any nonzero flag makes the method return false, and
           // intChange plays no part in the result.
           flag = Convert.ToInt32(pc["p_flag"].Value);
           oda.Close();

           if (flag != 0)
           {
               return false;
           }
           return true;
       }
       /// <summary>
       /// 查询所有错误备忘录
       /// </summary>
       /// <returns></returns>
       public DataTable GetErrorLstView()
       {
           // Returns every row of the view together with its type and detail-type names, whatever
           // its use_flag value.
           string sql = "select  error_id , error_type_id , error_detail_type_id , error_code , parent_id , order_id , error_content , use_flag , error_detail_type_name , error_type_name from v_jb_error_lst";
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, sql);
           return ds.Tables[0];
       }
       #endregion

       /// <summary>
       /// 通过报错CODE值得到一条报错
       /// </summary>
       /// <param name="code"></param>
       /// <param name="errString"></param>
       /// <param name="workID"></param>
       public void GetErrStrByCode(string code, ref string errString, int workID)
      {
          QueryParameterCollection pc = new QueryParameterCollection();
          pc.Add("p_error_code", code, DbType.String);
          // errString goes in as the parameter's starting value, but the parameter is marked
          // Output, so the procedure's text replaces whatever the caller passed.
          pc.Add("p_error_String", errString, DbType.String);
          pc.Add("p_worker_id", workID, DbType.Int32);
          pc["p_error_String"].Direction = ParameterDirection.Output;
          // Message text returned through this parameter is limited to 300 characters.
          pc["p_error_String"].Size = 300;

          oda.Open();
          //取报错信息
          oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pc);
          oda.Close();
          // Read after Close and written to the ref parameter, so the calling BF receives the
          // message and hands it back to its own caller unchanged.
          errString = pc["p_error_String"].Value.ToString();
      }
    }
}

/*
 * Changes and checks the state flags of a registration. Three update methods call Oracle stored
 * procedures: one sets the auditing state, one sets it with a memo, and one sets the account check
 * with a payment id. All three read an error code from p_flag and, when it is not "0", fetch a
 * message into errString through c_error_get_string_and_ins_log. Six Get_ methods each run a
 * lookup by reg_id with bound parameters and return true when at least one row matches.
 * GetShenHeKhByWhereStr returns the matching rows themselves. Every method opens the shared oda
 * before its call and closes it afterwards.
 */
using System;
using CheckUpBE;
namespace CheckUpBF
{
    public class upd_Tj_Reg_Auditing_State_IdBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public upd_Tj_Reg_Auditing_State_IdBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// regid and auditing_State_Id arrive as strings but are bound as Int32 parameters, so they
        /// are expected to hold integer text such as "15". workerID is sent both as p_MODIFY_BY and
        /// to the error lookup.
        /// </summary>
        public void UpDate_Auditing_State_Id(ref string errString, string regid, string auditing_State_Id, int workerID)
        {
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_REG_ID", regid, System.Data.DbType.Int32);
            para.Add("p_AUDITING_STATE_ID", auditing_State_Id, System.Data.DbType.Int32);
            para.Add("p_MODIFY_BY", workerID, System.Data.DbType.Int32);
            para.Add("p_flag", flag, System.Data.DbType.String);
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            // The procedure reports its result in p_flag, where "0" means no error.
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_TJ_REG_AUDITING_STATE_ID", para);
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")//用于检查存储过程中的错误
            {
                Websharp.Data.QueryParameterCollection para2 = new Websharp.Data.QueryParameterCollection();
                para2.Add("p_error_code", flag, System.Data.DbType.String);
                para2.Add("p_error_String", errString, System.Data.DbType.String);
                para2.Add("p_worker_id", workerID, System.Data.DbType.Int32);
                para2["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                oda.Open();
                // The lookup receives the incoming errString as the starting value of
                // p_error_String and returns the message through the same parameter.
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
                oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Works like UpDate_Auditing_State_Id but calls upd_TJ_REG_AUDITING_STATE_ID_2 and also
        /// passes strMemo as p_RegTime_Memo.
        /// </summary>
        public void UpDate_Auditing_State_Id_200809(ref string errString, string regid, string auditing_State_Id, int workerID,string strMemo)
        {
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_REG_ID", regid, System.Data.DbType.Int32);
            para.Add("p_AUDITING_STATE_ID", auditing_State_Id, System.Data.DbType.Int32);
            para.Add("p_MODIFY_BY", workerID, System.Data.DbType.Int32);
            para.Add("p_flag", flag, System.Data.DbType.String);
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            para.Add("p_RegTime_Memo", strMemo, System.Data.DbType.String);
            oda.Open();
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_TJ_REG_AUDITING_STATE_ID_2", para);
            // The error code is taken from the output parameter after the call and before the
            // connection is closed.
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")//用于检查存储过程中的错误
            {
                Websharp.Data.QueryParameterCollection para2 = new Websharp.Data.QueryParameterCollection();
                para2.Add("p_error_code", flag, System.Data.DbType.String);
                para2.Add("p_error_String", errString, System.Data.DbType.String);
                para2.Add("p_worker_id", workerID, System.Data.DbType.Int32);
                para2["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
                oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 登记财务确认体检状态审核时调用
        /// </summary>
        /// <param name="errString">出错返回</param>
        /// <param name="regid">为被确认的登记号</param>
        /// <param name="account_check_Id">要被更改的财务确认标志</param>
        /// <param name="workerID">修改操作者的操作员编号</param>
        public void UpDate_Account_check_Id(ref string errString, string regid, string account_check_Id,string sf_check_pay_id, int workerID)
        {
            // regid, account_check_Id and sf_check_pay_id are strings bound as Int32.
            // sf_check_pay_id is sent as p_CHECK_PAY_ID to upd_TJ_REG_ACCOUNT_CHK_Time.
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_REG_ID", regid, System.Data.DbType.Int32);
            para.Add("p_ACCOUNT_CHECK_ID", account_check_Id, System.Data.DbType.Int32);
            para.Add("p_MODIFY_BY", workerID, System.Data.DbType.Int32);
            para.Add("p_CHECK_PAY_ID", sf_check_pay_id, System.Data.DbType.Int32);
            para.Add("p_flag", flag, System.Data.DbType.String);
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_TJ_REG_ACCOUNT_CHK_Time", para);
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            // errString is overwritten only when the code is not "0".
            if (flag != "0")//用于检查存储过程中的错误
            {
                Websharp.Data.QueryParameterCollection para2 = new Websharp.Data.QueryParameterCollection();
                para2.Add("p_error_code", flag, System.Data.DbType.String);
                para2.Add("p_error_String", errString, System.Data.DbType.String);
                para2.Add("p_worker_id", workerID, System.Data.DbType.Int32);
                para2["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
                oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Returns true when the tj_regist row for reg_id has ACCOUNT_CHECK = 1. A reg_id with no
        /// row and a row with another ACCOUNT_CHECK value both give false.
        /// </summary>
        public bool Get_tj_regist_Account_check(string reg_id)
        {
            // :reg_id is an Oracle bind placeholder, filled from the parameter named reg_id below.
            string ssql = "select  REG_ID  from tj_regist where reg_id=:reg_id and ACCOUNT_CHECK = 1";
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("reg_id", reg_id, System.Data.DbType.Int32);
            System.Data.DataSet ds = new System.Data.DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            }
            oda.Close();
            // Any returned row counts as a match, so the result says only whether the condition
            // holds, not how many rows meet it.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the registration's auditing_state_id is 2. Any other state, or a
        /// reg_id with no row, gives false.
        /// </summary>
        public bool Get_tj_regist_AndAuditing_state(string reg_id)
        {
            string ssql = "select  REG_ID  from tj_regist where reg_id=:reg_id and auditing_state_id = 2 ";
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("reg_id", reg_id, System.Data.DbType.Int32);
            System.Data.DataSet ds = new System.Data.DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            }
            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the same query as Get_tj_regist_Account_check and returns the same answer: true
        /// only when ACCOUNT_CHECK = 1 for this reg_id.
        /// </summary>
        public bool Get_tj_regist_AccountCheck_state(string reg_id)
        {
            string ssql = @"select  REG_ID  from tj_regist where reg_id=:reg_id and ACCOUNT_CHECK = 1 ";
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("reg_id", reg_id, System.Data.DbType.Int32);
            System.Data.DataSet ds = new System.Data.DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            }
            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks SF_CHECK_PAY instead of tj_regist. One payment row for reg_id with account_end =
        /// 1 is enough to return true, even if other rows for the same reg_id have a different
        /// value.
        /// </summary>
        public bool Get_tj_regist_AccountEnd_state(string reg_id)
        {
            string ssql = @"select reg_id from SF_CHECK_PAY t where reg_id = :reg_id and account_end = 1";
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("reg_id", reg_id, System.Data.DbType.Int32);
            System.Data.DataSet ds = new System.Data.DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            }
            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when check_state_id is 23 or 2 for this registration. Any other state, or
        /// no row, gives false.
        /// </summary>
        public bool Get_tj_regist_Reg_state(string reg_id)
        {
            string ssql = @"select reg_id from tj_regist t where reg_id = :reg_id and t.check_state_id in(23,2)";
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("reg_id", reg_id, System.Data.DbType.Int32);
            System.Data.DataSet ds = new System.Data.DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            }
            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects display columns from the v_tj_kh_reg_time view, but only whether a row comes
        /// back is used. The result is true when the view holds reg_id with auditing_state_id 2.
        /// </summary>
        public bool Get_tj_regist_hstByCidAndBarCodeAndAuditing_state_id(string reg_id)
        {
            string ssql = "select  REG_ID 登记ID ,NAME 姓名 ,SEX_NAME 性别 ,  IDENTITY_CARD 身份证号 , CREATE_TIME 登记时间 ,AGE 登记时年龄,BARCODE 体检号 ,  CHECK_STATE_NAME 体检状态,  MARRIAGE_TYPE_NAME 婚姻 , COUNTRY_TYPE_NAME 国家, NATION_TYPE_NAME 民族, ADDRESS 地址  from v_tj_kh_reg_time where reg_id=:reg_id and auditing_state_id = :auditing_state_id";
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("reg_id", reg_id, System.Data.DbType.Int32);
            // The state is passed as the string "2" and bound as Int32. This matches the literal 2
            // written into the Get_tj_regist_AndAuditing_state query.
            para.Add("auditing_state_id", "2", System.Data.DbType.Int32);
            System.Data.DataSet ds = new System.Data.DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            }
            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// wherestr is appended exactly as written after the view name and its trailing space, so
        /// it supplies the whole tail of the query. For example, "where reg_id = 5" gives "... from
        /// v_tj_kh_reg_time where reg_id = 5", and an empty string returns every row.
        /// </summary>
        public System.Data.DataTable GetShenHeKhByWhereStr(string wherestr)
        {
            // The Chinese aliases become the column names of the returned table, so callers index
            // columns by those aliases, not by the view's own column names.
            string ssql = @" select  REG_ID 登记ID ,NAME 姓名 ,SEX_NAME 性别 ,  IDENTITY_CARD 身份证号 , CREATE_TIME 登记时间 ,AGE 登记时年龄,BARCODE 体检号 ,  CHECK_STATE_NAME 体检状态,  MARRIAGE_TYPE_NAME 婚姻 , COUNTRY_TYPE_NAME 国家, NATION_TYPE_NAME 民族, ADDRESS 地址  from v_tj_kh_reg_time " + wherestr;
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            System.Data.DataSet ds = new System.Data.DataSet();
            oda.Open();
            // No parameter is ever added to para here, so the text-only ExecuteDataset call is the
            // branch that runs.
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            }
            oda.Close();
            // Returns the first table of the result, which has no rows when nothing matches.
            return ds.Tables[0];
        }
    }
}

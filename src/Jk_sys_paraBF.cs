/*
 * Reads and writes rows of the jk_sys_para parameter table through one OracleDataAccess instance
 * that the constructor creates. Insert, UpDate and Delete call stored procedures that return a
 * status in the output parameter p_flag. Any value other than "0" makes a second procedure turn
 * that code into a message, log it against the worker, and return it through the ref errString.
 * GetAll and GetDateByID read the VJK_PARA_PARATYPE view sorted by PLACE, UpDatePlace rewrites one
 * row's place with plain SQL, and the two GetAuto methods fetch generated codes from procedures
 * and pass them through ValidateCode.getCodeInfo.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using Common;
using CheckUpBE;
using System.Data.OleDb;

namespace CheckUpBF
{
    public class Jk_sys_paraBF
    {
        /// <summary>
        /// Shared by every method; the write and code-generation methods open it just before their
        /// call and close it straight after, rather than keeping it open between calls.
        /// </summary>
        private OracleDataAccess oda;
        public Jk_sys_paraBF()
        {
            this.oda = new Websharp.Data.OracleDataAccess();
        } 
         #region 增加
        /// <summary>
        /// errString is written only when the procedure reports a non-"0" flag, so on success the
        /// caller's incoming value is left unchanged; workID is used only for the error log.
        /// </summary>
        public void Insert(CheckUpBE.Jk_sys_paraBE bean, ref  string errString, int workID)
        {
            // "0" is both the starting value sent in the output parameter and the status that
            // means success.
            string flag = "0";
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            parms.Add("p_para_type_id", bean.Para_type_id, System.Data.DbType.Int32);
            parms.Add("p_para_name", bean.Para_name, System.Data.DbType.String);
            parms.Add("p_para_code", bean.Para_code, System.Data.DbType.String);
            parms.Add("p_father", bean.Father, System.Data.DbType.Int32);
            parms.Add("p_para_value", bean.Para_value, System.Data.DbType.String);
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);
            parms.Add("p_create_by_id", bean.Create_by_id, System.Data.DbType.String);
            parms.Add("p_use_flag", bean.Use_flag, System.Data.DbType.Int32);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            // An output string parameter needs a size so the provider can reserve room for the
            // returned value; a status longer than 100 characters would not fit.
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int recnum = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jk_sys_para", parms);
            // The output value is read after execution. If the procedure leaves it null,
            // DBNull.ToString() gives "", which is not "0", so the error path runs.
            flag = parms["p_flag"].Value.ToString();
            oda.Close();
            // A second round trip on the same connection asks the database to look up the message
            // for this code and record it with the worker id.
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
                parm.Add("p_error_code", flag, System.Data.DbType.String);
                // The caller's errString is sent only as the starting value; the procedure's
                // output replaces it.
                parm.Add("p_error_String", errString, System.Data.DbType.String);
                parm.Add("p_worker_id", workID, System.Data.DbType.Int32);
                parm["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                parm["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm);
                oda.Close();
                // The output value stays on the parameter object after Close, so reading it here
                // still works.
                errString = parm["p_error_String"].Value.ToString();
            }
        }
        #endregion
        #region 更新
        /// <summary>
        /// Same status and error flow as Insert, but Para_id selects the row, Modify_by_id replaces
        /// Create_by_id, and Place is also sent, which Insert does not pass.
        /// </summary>
        public void UpDate(CheckUpBE.Jk_sys_paraBE bean, ref  string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            parms.Add("p_para_id", bean.Para_id, System.Data.DbType.Int32);
            parms.Add("p_para_type_id", bean.Para_type_id, System.Data.DbType.Int32);
            parms.Add("p_para_name", bean.Para_name, System.Data.DbType.String);
            parms.Add("p_para_code", bean.Para_code, System.Data.DbType.String);
            parms.Add("p_father", bean.Father, System.Data.DbType.Int32);
            parms.Add("p_para_value", bean.Para_value, System.Data.DbType.String);
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);
            parms.Add("p_modify_by_id", bean.Modify_by_id, System.Data.DbType.String);
            parms.Add("p_use_flag", bean.Use_flag, System.Data.DbType.Int32);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            parms.Add("p_place", bean.Place, System.Data.DbType.Int32);            
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int recnum = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jk_sys_para", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
                parm.Add("p_error_code", flag, System.Data.DbType.String);
                parm.Add("p_error_String", errString, System.Data.DbType.String);
                parm.Add("p_worker_id", workID, System.Data.DbType.Int32);
                parm["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                parm["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm);
                oda.Close();
                errString = parm["p_error_String"].Value.ToString();
            }
        }
        #endregion
        #region 删除
        /// <summary>
        /// Only Para_id is sent; status handling and error logging match Insert and UpDate.
        /// </summary>
        public void Delete(CheckUpBE.Jk_sys_paraBE bean, ref  string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            parms.Add("p_para_id", bean.Para_id, System.Data.DbType.Int32);           
            parms.Add("p_flag", flag, System.Data.DbType.String);
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int recnum = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jk_sys_para", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
                parm.Add("p_error_code", flag, System.Data.DbType.String);
                parm.Add("p_error_String", errString, System.Data.DbType.String);
                parm.Add("p_worker_id", workID, System.Data.DbType.Int32);
                parm["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                parm["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm);
                oda.Close();
                errString = parm["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Returns every row of the view with no filter, sorted by PLACE; Tables[0] is the single
        /// result set of the select. Unlike the write methods, it makes no Open call.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = "select  PARA_ID , PARA_TYPE_ID ,PARA_TYPE_NAME,   PARA_NAME , PARA_CODE , FATHER , PLACE , PARA_VALUE , MEMO , CREATE_TIME , MODIFY_TIME , CREATE_BY_ID , MODIFY_BY_ID , USE_FLAG from VJK_PARA_PARATYPE order by PLACE";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];
        }
        public DataTable GetDateByID(int para_id)
        {
            // The integer id is joined straight into the SQL text. For example, para_id 5 gives
            // "... where PARA_ID = 5 order by PLACE". An id with no match returns an empty table
            // rather than throwing.
            string sql = "select  PARA_ID , PARA_TYPE_ID ,PARA_TYPE_NAME, PARA_NAME , PARA_CODE , FATHER , PLACE , PARA_VALUE , MEMO , CREATE_TIME , MODIFY_TIME , CREATE_BY_ID , MODIFY_BY_ID , USE_FLAG from VJK_PARA_PARATYPE where PARA_ID = " + para_id + " order by PLACE ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];
        }

        #endregion
        /// <summary>
        /// 更新顺序编号
        /// </summary>
        public Boolean UpDatePlace(int id,int place,int workID)
        {
            // For id 7, place 3, workID 12 this builds "update jk_sys_para set place = 3,
            // modify_by_id = 12 where PARA_ID  = 7". It writes the base table directly instead of
            // going through a stored procedure, so no status code or error log is produced.
            String strSql = "update jk_sys_para set place = " + place + ", modify_by_id = " + workID + " where PARA_ID  = " + id+"";
            oda.Open();
            int i = oda.ExecuteNonQuery(strSql);
            oda.Close();
            // Returns true only when exactly one row changed. A missing id (0 rows) or a match on
            // several rows returns false.
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 生成自动客户编码
        /// </summary>
        public string GetAutoCusCode()
        {
            // Despite its name, this variable holds the generated code returned by the procedure,
            // not an error message.
            string errString = "";
            Websharp.Data.QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
            parm.Add("p_resultCode", errString, System.Data.DbType.String);
            parm["p_resultCode"].Direction = System.Data.ParameterDirection.Output;
            parm["p_resultCode"].Size = 100;
            oda.Open();
            int recnum = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "JK_GetAutoCusCoe", parm);
            errString = parm["p_resultCode"].Value.ToString();
            oda.Close();
            // getCodeInfo is called only for a non-empty code. When the procedure returns nothing,
            // the prefix is still added, so the result is just the prefix.
            if (errString != "")
            {
                ValidateCode v = new ValidateCode();
                errString = v.getCodeInfo(errString);
            }
            // GetCusPrefix runs a separate query after the connection has been closed.
            return GetCusPrefix() + errString;
        }
        private string GetCusPrefix()
        {
            // Reads from jb_sys_para_lst, a different table from the one this class maintains,
            // selecting the row whose para_code is '10004'.
            string sql = "select para_values from jb_sys_para_lst where para_code='10004'  ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            // Takes the first column of the first row. An empty result throws, and a null value
            // becomes "".
            return ds.Tables[0].Rows[0][0].ToString();
        }
        /// <summary>
        /// 生成自动登记编码
        /// </summary>
        public string GetAutoRegCode()
        {
            // Same steps as GetAutoCusCode but with no prefix, so an empty procedure result is
            // returned as "".
            string errString = "";
            Websharp.Data.QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
            parm.Add("p_resultCode", errString, System.Data.DbType.String);
            parm["p_resultCode"].Direction = System.Data.ParameterDirection.Output;
            parm["p_resultCode"].Size = 100;
            oda.Open();
            int recnum = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "JK_GetAutoRegCode", parm);
            errString = parm["p_resultCode"].Value.ToString();
            oda.Close();
            if (errString != "")
            {
                ValidateCode v = new ValidateCode();
                errString = v.getCodeInfo(errString);
            }
            return errString;
        }
    }
}

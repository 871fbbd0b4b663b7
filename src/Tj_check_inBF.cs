/*
 * Reads and writes check-in records in the tj_check_in table and the v_tj_check_in view through
 * one OracleDataAccess instance shared by every method. Insert, UpDate and Delete call a stored
 * procedure that returns a status code in p_flag. When that code is not "0", they call
 * c_error_get_string_and_ins_log with the code and workID, and report the result back through
 * errString. The lookup methods run plain SQL text through ExecuteDataset without opening or
 * closing the connection themselves, and return the first result table.
 */
using System;
using System.Data;
using Websharp.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using CheckUpBE;


namespace CheckUpBF
{
    public class Tj_check_inBF
    {
         #region 数据层访问对象
        
         /// <summary>
         /// 数据层访问对象
         /// </summary>
        OracleDataAccess oda;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Tj_check_inBF()
        {
            // This single instance serves all methods; each write method opens and closes it
            // around every stored procedure call it makes.
            oda = new OracleDataAccess();
            
        }
        #endregion

        #region Tj_check_inBF

        /// <summary>
        /// Sends the bean fields to ins_tj_check_in. The table's CHECK_IN_NO and CHECK_IN_SN
        /// columns are not passed, so any values they get come from the procedure.
        /// </summary>
        public void Insert(Tj_check_inBE bean, ref string errString, int workID)
        {
            string strResult = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            parameters.Add("p_barcode", bean.Barcode, DbType.String);
            parameters.Add("p_check_in_date", bean.Check_in_date, DbType.DateTime);
            parameters.Add("p_check_card", bean.Check_card, DbType.String);
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            // p_flag is seeded with "0" and marked as output with size 100, so the provider has
            // room to return the procedure's status code.
            parameters.Add("p_flag", strResult, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_check_in", parameters);
            // The output value is read right after the call and before Close, and it is turned
            // into a string for the comparison below.
            strResult = parameters["p_flag"].Value.ToString();
            oda.Close();
            // "0" means success and errString is left untouched; any other code leads to the error
            // lookup and log call.
            if (strResult != "0")
            {
                QueryParameterCollection parameters2 = new QueryParameterCollection();
                parameters2.Add("p_error_code", strResult, DbType.String);
                // The caller's errString is passed as the starting value, but the parameter is
                // output-only with room for 300 characters, so the procedure supplies the message.
                parameters2.Add("p_error_String", errString, DbType.String);
                parameters2.Add("p_worker_id", workID, DbType.Int32);
                parameters2["p_error_String"].Direction = ParameterDirection.Output;
                parameters2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parameters2);
                oda.Close();
                errString = parameters2["p_error_String"].Value.ToString();
                // The message fetched on the line above is overwritten here, so after a failed
                // insert the caller gets the raw status code in errString rather than the message
                // text.
                errString = strResult;
            }
           
        }


        /// <summary>
        ///  修改tj_check_in对象
        /// </summary>
        public void UpDate(Tj_check_inBE bean, ref string errString,int workID)
        {
            // Works like Insert but also passes p_tj_check_in_id to pick the row for
            // upd_tj_check_in.
            string strResult="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tj_check_in_id", bean.Tj_check_in_id, DbType.Int32);
            parameters.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            parameters.Add("p_barcode", bean.Barcode, DbType.String);
            parameters.Add("p_check_in_date", bean.Check_in_date, DbType.DateTime);
            parameters.Add("p_check_card", bean.Check_card, DbType.String);
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_flag", strResult, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_check_in", parameters);
            strResult = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (strResult != "0")
            {
                QueryParameterCollection parameters2 = new QueryParameterCollection();
                parameters2.Add("p_error_code", strResult, DbType.String);
                parameters2.Add("p_error_String", errString, DbType.String);
                parameters2.Add("p_worker_id", workID, DbType.Int32);
                parameters2["p_error_String"].Direction = ParameterDirection.Output;
                parameters2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parameters2);
                oda.Close();
                // Unlike Insert and Delete, this method leaves the message text from
                // c_error_get_string_and_ins_log in errString and does not replace it with the
                // status code.
                errString = parameters2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 删除tj_check_in对象
        /// </summary>
        public void Delete(Tj_check_inBE bean, ref string errString, int workID)
        {
            // Only the key is passed to del_tj_check_in, so the other bean fields do not matter
            // here.
            string strResult = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tj_check_in_id", bean.Tj_check_in_id, DbType.Int32);
            parameters.Add("p_flag", strResult, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_check_in", parameters);
            strResult = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (strResult != "0")
            {
                QueryParameterCollection parameters2 = new QueryParameterCollection();
                parameters2.Add("p_error_code", strResult, DbType.String);
                parameters2.Add("p_error_String", errString, DbType.String);
                parameters2.Add("p_worker_id", workID, DbType.Int32);
                parameters2["p_error_String"].Direction = ParameterDirection.Output;
                parameters2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parameters2);
                oda.Close();
                errString = parameters2["p_error_String"].Value.ToString();
                // As in Insert, the caller ends up with the status code, not the fetched message.
                errString = strResult;
            }
        }

        /// <summary>
        /// 查询所有tj_check_in对象
        /// </summary>
        /// <returns>DataTable对象</returns>
        public DataTable GetAll()
        {
            // string.Format has no placeholders here, so the query text is used exactly as
            // written; the column list matches the table, not the view.
            string sql = string.Format("select  TJ_CHECK_IN_ID , REG_ID , BARCODE , CHECK_IN_DATE , CHECK_IN_NO , CHECK_IN_SN , CHECK_CARD , CREATE_BY , MODIFY_BY , USE_STATE_ID from tj_check_in");
            DataSet ds = new DataSet();
            // The empty DataSet created on the line above is replaced by the one ExecuteDataset
            // returns.
            ds = oda.ExecuteDataset(CommandType.Text, sql);

            return ds.Tables[0];
        }


        /// <summary>
        /// 查询一行记录
        /// </summary>
        /// <param name="tj_check_in_id">主键</param>
        /// <returns>DataTable对象</returns>
        public DataTable GetDateByID(int tj_check_in_id)
        {
            // The integer key is joined straight into the SQL text; for example, 42 gives "...
            // where TJ_CHECK_IN_ID = 42". If no row matches, an empty table is returned.
            string sql = string.Format("select  TJ_CHECK_IN_ID , REG_ID , BARCODE , CHECK_IN_DATE , CHECK_IN_NO , CHECK_IN_SN , CHECK_CARD , CREATE_BY , MODIFY_BY , USE_STATE_ID from tj_check_in where TJ_CHECK_IN_ID = " + tj_check_in_id);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据登记ID得到数据项
        /// </summary>
        /// <param name="tj_reg_id">登记ID</param>
        /// <returns>DataTable对象</returns>
        public DataTable GetDateByREGID(int tj_reg_id)
        {
            // This reads from the view with select *, so the returned columns follow the view's
            // definition rather than the table's.
            string sql = string.Format("select  *  from v_tj_check_in where REG_ID = " + tj_reg_id);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据体检号得到数据项
        /// </summary>
        public DataTable GetDateByCheckInNo(string check_in_no)
        {
            // Uses an Oracle-style bind variable (:p_check_in_no) against the view column 检查序号.
            // The input is trimmed first, so " A1 " matches "A1"; a null argument fails on Trim
            // before any query runs.
            string sql = "select  *  from v_tj_check_in where  检查序号 = :p_check_in_no";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_check_in_no", check_in_no.Trim(), DbType.String);
            
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);

            return ds.Tables[0];
        }

        /// <summary>
        ///  根据预约编号得到数据项
        /// </summary>
        public DataTable GetDateByCheckInNoByBarCode(string strBarCode)
        {
            // Same pattern as the lookup above, but it matches the view column 预约编号 against the
            // trimmed barcode.
            string sql = "select  *  from v_tj_check_in where  预约编号 = :p_barcode";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_barcode", strBarCode.Trim(), DbType.String);

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据体检短号得到数据项
        /// </summary>
        public DataTable GetDateByCheckInSN(string check_in_sn)
        {
            // Both sides are formatted as yyyy-MM-dd strings, so a row matches only when its 签到日期
            // falls on the database server's current day. The same 体检短号 from an earlier day is
            // therefore not returned.
            string sql = "select  *  from v_tj_check_in where to_char(签到日期,'yyyy-MM-dd') =to_char(sysdate,'yyyy-MM-dd') and 体检短号 = :p_check_in_sn";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_check_in_sn", check_in_sn.Trim(), DbType.String);

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);

            return ds.Tables[0];
        }

        /// <summary>
        /// Reads the barcode from tj_regist rather than from tj_check_in. It uses the
        /// ExecuteDataset overload that takes only the SQL text.
        /// </summary>
        public string GetBarCodeByRegId(int reg_Id)
        {
            string sql = string.Format("      select t.barcode from tj_regist t where t.reg_id=" + reg_Id);

            DataTable dtTemp = oda.ExecuteDataset(sql).Tables[0];

            // When no registration row exists, the method returns an empty string instead of
            // throwing.
            if (dtTemp.Rows.Count == 0)
            {
                return string.Empty;
            }

            // Takes the first column of the first row and trims it, so padding in the stored
            // barcode is removed before it is returned.
            return dtTemp.Rows[0][0].ToString().Trim();
        }

    #endregion

    }
}

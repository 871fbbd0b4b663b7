/*
 * Records tj_zyb_wxys_result rows, each pairing a reg_id with a whys id and name, through Oracle
 * stored procedures, and reads them back from the table or the view v_tj_zyb_wxys_result. Insert,
 * UpDate and Delete each send a p_flag output seeded with "0". A returned status other than "0" is
 * passed with workID to c_error_get_string_and_ins_log, and the text it returns overwrites the
 * caller's errString. Delete locates rows by the reg_id and whys id pair rather than by the result
 * id that UpDate and GetDateByID use. One OracleDataAccess made in the constructor serves every
 * call on the instance.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Tj_zyb_wxys_resultBF
    {

        /// <summary>
        /// Shared connection wrapper; each write opens it just before its procedure and closes it
        /// after reading p_flag.
        /// </summary>
        private OracleDataAccess oda;



        public Tj_zyb_wxys_resultBF()
        {
            oda = new OracleDataAccess();
        }


        /// <summary>
        /// 新增方法
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(CheckUpBE.Tj_zyb_wxys_resultBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection oqpc = new QueryParameterCollection();
            // No result id or check date is sent for a new row; ins_tj_zyb_wxys_result receives
            // the reg and whys ids, both names, the group and the creator.
            oqpc.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            oqpc.Add("p_whys_id", bean.Whys_id, DbType.Int32);
            oqpc.Add("p_whys_name", bean.Whys_name, DbType.String);
            oqpc.Add("p_whystype_name", bean.Whystype_name, DbType.String);
            oqpc.Add("p_group_id", bean.Group_id, DbType.Int32);
            oqpc.Add("p_creat_by", bean.Creat_by, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            // The Output direction and 100-character size on p_flag let the procedure hand back
            // its status string.
            oqpc["p_flag"].Direction=ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_zyb_wxys_result", oqpc);
            // The status is read before Close; "0" skips the error branch and leaves errString as
            // the caller passed it.
            flag=oqpc[ "p_flag" ].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // Message lookup: the flag and workID go in, and p_error_String, an output of up
                // to 300 characters, comes back as the message.
                QueryParameterCollection oqpcError = new QueryParameterCollection();
                oqpcError.Add("p_error_code", flag, DbType.String);
                oqpcError.Add("p_error_String", errString, DbType.String);
                oqpcError.Add("p_worker_id", workID, DbType.Int32);
                oqpcError["p_error_String"].Direction = ParameterDirection.Output;
                oqpcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", oqpcError);
                oda.Close();
                // Overwrites the caller's errString, the method's only way to report a non-zero
                // status since it returns nothing.
                errString = oqpcError["p_error_String"].Value.ToString();
            }

        }


        /// <summary>
        /// 更新方法
        /// </summary>
        /// <param name="bean"></param>
        public void UpDate(CheckUpBE.Tj_zyb_wxys_resultBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection oqpc = new QueryParameterCollection();
            // Zyb_wxyy_result_id picks the row; unlike Insert, UpDate also sends Check_date.
            oqpc.Add("p_zyb_wxyy_result_id", bean.Zyb_wxyy_result_id, DbType.Int32);
            oqpc.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            oqpc.Add("p_check_date", bean.Check_date, DbType.DateTime);
            oqpc.Add("p_whys_id", bean.Whys_id, DbType.Int32);
            oqpc.Add("p_whys_name", bean.Whys_name, DbType.String);
            oqpc.Add("p_whystype_name", bean.Whystype_name, DbType.String);
            oqpc.Add("p_group_id", bean.Group_id, DbType.Int32);
            oqpc.Add("p_creat_by", bean.Creat_by, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            oqpc["p_flag"].Direction = ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_zyb_wxys_result", oqpc);
            // Same check as Insert: only "0" leaves errString alone.
            flag = oqpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection oqpcError = new QueryParameterCollection();
                oqpcError.Add("p_error_code", flag, DbType.String);
                oqpcError.Add("p_error_String", errString, DbType.String);
                oqpcError.Add("p_worker_id", workID, DbType.Int32);
                oqpcError["p_error_String"].Direction = ParameterDirection.Output;
                oqpcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", oqpcError);
                oda.Close();
                errString = oqpcError["p_error_String"].Value.ToString();
            }

        }
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="bean"></param>
        public void Delete(CheckUpBE.Tj_zyb_wxys_resultBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection oqpc = new QueryParameterCollection();
            // Rows are identified by reg_id and whys id together; the bean's result id is not sent
            // to del_tj_zyb_wxys_result.
            oqpc.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            oqpc.Add("p_whys_id", bean.Whys_id, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            oqpc["p_flag"].Direction = ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_zyb_wxys_result", oqpc);
            // As with the other writes, any value other than "0" triggers the message lookup
            // below.
            flag = oqpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection oqpcError = new QueryParameterCollection();
                oqpcError.Add("p_error_code", flag, DbType.String);
                oqpcError.Add("p_error_String", errString, DbType.String);
                oqpcError.Add("p_worker_id", workID, DbType.Int32);
                oqpcError["p_error_String"].Direction = ParameterDirection.Output;
                oqpcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", oqpcError);
                oda.Close();
                errString = oqpcError["p_error_String"].Value.ToString();
            }

        }
        /// <summary>
        /// 取得所有信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetAll()
        {
			string strSQL;
            // Reads the table's eight columns with no filter or ordering.
            strSQL = "select  ZYB_WXYY_RESULT_ID , REG_ID , CHECK_DATE , WHYS_ID , WHYS_NAME , WHYSTYPE_NAME , GROUP_ID , CREAT_BY from tj_zyb_wxys_result";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        public System.Data.DataTable GetWhysByRegid(int reg_id)
        {
            // Filters the view by reg_id, appending the int into the text, e.g. 12 gives "where
            // reg_id=12", and returns all of the view's columns.
            string strSql = "select * from v_tj_zyb_wxys_result t where reg_id=" + reg_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        public System.Data.DataTable GetDateByID(int zyb_wxyy_result_id)
        {
            string strSQL;
            // Looks up one row by its result id in the table, not the view, with the id written
            // directly into the SQL text.
            strSQL = "select  ZYB_WXYY_RESULT_ID , REG_ID , CHECK_DATE , WHYS_ID , WHYS_NAME , WHYSTYPE_NAME , GROUP_ID , CREAT_BY from tj_zyb_wxys_result where ZYB_WXYY_RESULT_ID = " + zyb_wxyy_result_id;              
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            // Only the first table of the DataSet is handed back.
            return ds.Tables[0];
        }
		
		
    }
}

/*
 * Gives add, change, remove and read access to the report_setting_type table. Insert, UpDate and
 * Delete each pass the bean's fields to one Oracle stored procedure, while GetAll and GetDateByID
 * read rows with plain SQL text. Every write uses the same two-step protocol. The procedure
 * returns an error code in the output parameter p_flag, and when that code is not "0" a second
 * procedure, c_error_get_string_and_ins_log, turns it into a message that is written to errString.
 */
using System;
using CheckUpBE;
namespace CheckUpBF
{
    public class Report_setting_typeBF
    {
        /// <summary>
        /// One data-access object per instance, reused by every method of the class for its queries
        /// and procedure calls.
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        public Report_setting_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// Sends only Setting_type_name and Place, so any id already on the bean is ignored by this
        /// call. errString keeps its incoming value when the procedure reports "0".
        /// </summary>
        public void Insert(CheckUpBE.Report_setting_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_setting_type_name", bean.Setting_type_name, System.Data.DbType.String);
            para.Add("p_place", bean.Place, System.Data.DbType.Int32);
            para.Add("p_flag", flag, System.Data.DbType.String);
            // The starting "0" is only the initial value of p_flag. Size 100 gives the provider
            // room for the returned code, since output string parameters need a size.
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_report_setting_type", para);
            // The procedure's error code replaces the local "0" here, after execution, and is
            // tested below.
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")//用于检查存储过程中的错误
            {
                // On a nonzero code a second call maps the code to text. p_error_code carries the
                // flag, p_worker_id carries workID, and p_error_String comes back into errString,
                // with a Size of 300.
                Websharp.Data.QueryParameterCollection para2 = new Websharp.Data.QueryParameterCollection();
                para2.Add("p_error_code", flag, System.Data.DbType.String);
                para2.Add("p_error_String", errString, System.Data.DbType.String);
                para2.Add("p_worker_id", workID, System.Data.DbType.Int32);
                para2["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                para2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
                oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Follows the same protocol as Insert, but also sends Report_setting_type_id so the
        /// procedure can identify the row to change along with the new name and place.
        /// </summary>
        public void UpDate(CheckUpBE.Report_setting_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_report_setting_type_id", bean.Report_setting_type_id, System.Data.DbType.Int32);
            para.Add("p_setting_type_name", bean.Setting_type_name, System.Data.DbType.String);
            para.Add("p_place", bean.Place, System.Data.DbType.Int32);
            para.Add("p_flag", flag, System.Data.DbType.String);
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_report_setting_type", para);
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")//用于检查存储过程中的错误
            {
                Websharp.Data.QueryParameterCollection para2 = new Websharp.Data.QueryParameterCollection();
                para2.Add("p_error_code", flag, System.Data.DbType.String);
                para2.Add("p_error_String", errString, System.Data.DbType.String);
                para2.Add("p_worker_id", workID, System.Data.DbType.Int32);
                para2["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                para2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
                oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Only Report_setting_type_id is read from the bean; the name and place are not sent.
        /// </summary>
        public void Delete(CheckUpBE.Report_setting_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_report_setting_type_id", bean.Report_setting_type_id, System.Data.DbType.Int32);
            para.Add("p_flag", flag, System.Data.DbType.String);
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_report_setting_type", para);
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")//用于检查存储过程中的错误
            {
                Websharp.Data.QueryParameterCollection para2 = new Websharp.Data.QueryParameterCollection();
                para2.Add("p_error_code", flag, System.Data.DbType.String);
                para2.Add("p_error_String", errString, System.Data.DbType.String);
                para2.Add("p_worker_id", workID, System.Data.DbType.Int32);
                para2["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                para2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
                oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Returns the first table of the result, with columns REPORT_SETTING_TYPE_ID,
        /// SETTING_TYPE_NAME and PLACE for every row. The table is empty when the table holds no
        /// rows.
        /// </summary>
        public System.Data.DataTable GetAll()
        {
            string ssql = @"select  REPORT_SETTING_TYPE_ID , SETTING_TYPE_NAME , PLACE from report_setting_type";
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            return ds.Tables[0];
        }

        public System.Data.DataTable GetDateByID(int report_setting_type_id)
        {
            // The integer id is appended as text, so an id of 7 yields "... where
            // REPORT_SETTING_TYPE_ID = 7". When nothing matches, the returned table has no rows.
            string ssql = @"select  REPORT_SETTING_TYPE_ID , SETTING_TYPE_NAME , PLACE from report_setting_type where REPORT_SETTING_TYPE_ID = " + report_setting_type_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, ssql);
            return ds.Tables[0];
        }

    }
}

/*
 * Writes and reads rows of bb_rpt_templ_change_hist through one OracleDataAccess held by the
 * instance. Insert, UpDate and Delete each pack bean fields into named parameters, call a stored
 * procedure, then read its p_flag output. Any flag other than "0" leads to a second procedure,
 * c_error_get_string_and_ins_log, whose p_error_String output replaces the caller's errString. The
 * two reads build plain SELECT text and return the first table of the resulting DataSet.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Bb_rpt_templ_change_histBF
    {
        /// <summary>
        /// Shared by every method of the instance; the write methods open it just before their
        /// procedure call and close it after the call, then open and close it again for the error
        /// procedure.
        /// </summary>
        private OracleDataAccess oda;

        public Bb_rpt_templ_change_histBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// The row's own change id is not sent; the bean supplies the template, report, creator,
        /// state and memo. errString is left as the caller passed it when the procedure reports
        /// "0".
        /// </summary>
        public void Insert(CheckUpBE.Bb_rpt_templ_change_histBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
            p.Add("p_report_templ_id", bean.Report_templ_id, DbType.Int32);
            p.Add("p_report_id", bean.Report_id, DbType.Int32);
            p.Add("p_create_by", bean.Create_by, DbType.Int32);           
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_flag", flag, DbType.String);
            // Marked Output so the procedure can return its status text; Size 100 reserves room
            // for that string, and the "0" added above is only a starting value.
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_rpt_templ_change_hist", p);

            // Read after the call returns; ToString turns the provider value into the text
            // compared with "0" below.
            flag = p["p_flag"].Value.ToString();

            oda.Close();
            // Any other status, for example "3", is sent as p_error_code together with workID, and
            // the error procedure's p_error_String output, sized to 300 characters, is copied into
            // errString after the connection is closed.
            if (flag != "0")
            {
                
                QueryParameterCollection paraOut = new QueryParameterCollection();
                paraOut.Add("p_error_code", flag, DbType.String);
                paraOut.Add("p_error_String", errString, DbType.String);
                paraOut.Add("p_worker_id", workID, DbType.Int32);
                paraOut["p_error_String"].Direction = ParameterDirection.Output;
                paraOut["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paraOut);

                oda.Close();
                errString = paraOut["p_error_String"].Value.ToString();
            }
        }
        
        /// <summary>
        /// Same flow as Insert, but the row is addressed by Report_temp_change_id and the bean's
        /// Modify_by, Place and Modify_time are sent instead of Create_by, so the caller supplies
        /// the modification time.
        /// </summary>
        public void UpDate(CheckUpBE.Bb_rpt_templ_change_histBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
            p.Add("p_report_temp_change_id", bean.Report_temp_change_id, DbType.Int32);
            p.Add("p_report_templ_id", bean.Report_templ_id, DbType.Int32);
            p.Add("p_report_id", bean.Report_id, DbType.Int32);
            p.Add("p_modify_by", bean.Modify_by, DbType.Int32);           
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_place", bean.Place, DbType.Int32);
            p.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_rpt_templ_change_hist", p);

            flag = p["p_flag"].Value.ToString();

            oda.Close();
            if (flag != "0")
            {
                
                QueryParameterCollection paraOut = new QueryParameterCollection();
                paraOut.Add("p_error_code", flag, DbType.String);
                paraOut.Add("p_error_String", errString, DbType.String);
                paraOut.Add("p_worker_id", workID, DbType.Int32);
                paraOut["p_error_String"].Direction = ParameterDirection.Output;
                paraOut["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paraOut);

                oda.Close();
                errString = paraOut["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Report_temp_change_id is the only bean field read; every other field of the bean is
        /// ignored for a delete.
        /// </summary>
        public void Delete(CheckUpBE.Bb_rpt_templ_change_histBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
                        
           
            p.Add("p_report_temp_change_id", bean.Report_temp_change_id, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_rpt_templ_change_hist", p);

            flag = p["p_flag"].Value.ToString();
			
			oda.Close();
            if (flag != "0")
            {
                
                QueryParameterCollection paraOut = new QueryParameterCollection();
                paraOut.Add("p_error_code", flag, DbType.String);
                paraOut.Add("p_error_String", errString, DbType.String);
                paraOut.Add("p_worker_id", workID, DbType.Int32);
                paraOut["p_error_String"].Direction = ParameterDirection.Output;
                paraOut["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paraOut);

                oda.Close();
                errString = paraOut["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Returns every row with all ten columns, without the explicit Open and Close used by the
        /// write methods.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = "select  REPORT_TEMP_CHANGE_ID , REPORT_TEMPL_ID , REPORT_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_rpt_templ_change_hist";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        public DataTable GetDateByID(int report_temp_change_id)
        {
            // The integer id is concatenated into the SQL text as a number literal; an id with no
            // matching row yields a table with no rows rather than an error.
            string sql = "select  REPORT_TEMP_CHANGE_ID , REPORT_TEMPL_ID , REPORT_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_rpt_templ_change_hist where REPORT_TEMP_CHANGE_ID = " + report_temp_change_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}

/*
 * Maintains the links between report templates and datasheets stored in bb_rpt_template_datasheet,
 * following the same write pattern as the change-history class. Bean fields become named
 * parameters for an ins_, upd_ or del_ procedure, the p_flag output is checked, and a non-"0" flag
 * is turned into a message by c_error_get_string_and_ins_log and handed back through errString.
 * Delete addresses a link by Temp_sheet_id, while the filtered reads select by template id or
 * report id. Reads run SELECT text against the table or two views and return the first DataTable.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Bb_rpt_template_datasheetBF
    {
        /// <summary>
        /// One connection object per instance, opened and closed around each stored-procedure call
        /// in the write methods.
        /// </summary>
        private OracleDataAccess oda;

        public Bb_rpt_template_datasheetBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Unlike the change-history insert, the bean's Temp_sheet_id is passed along with the
        /// template and datasheet ids, the creator, state and memo.
        /// </summary>
        public void Insert(CheckUpBE.Bb_rpt_template_datasheetBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
            p.Add("p_report_templ_id", bean.Report_templ_id, DbType.Int32);
            p.Add("p_datasheet_id", bean.Datasheet_id, DbType.Int32);
            p.Add("p_create_by", bean.Create_by, DbType.Int32);           
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_temp_sheet_id", bean.Temp_sheet_id, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            // The affected-row count in result is not consulted; success is judged by the p_flag
            // output alone.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_rpt_template_datasheet", p);

            flag = p["p_flag"].Value.ToString();

            oda.Close();
            // A flag of "0" skips error handling and errString is returned unchanged; any other
            // text goes to the error procedure as p_error_code with workID, and its 300-character
            // p_error_String output replaces errString.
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
        /// Sends the template and datasheet ids, modifier, state, memo, Place, the caller-supplied
        /// Modify_time and Temp_sheet_id; Create_by is not passed on update.
        /// </summary>
        public void UpDate(CheckUpBE.Bb_rpt_template_datasheetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
            p.Add("p_report_templ_id", bean.Report_templ_id, DbType.Int32);
            p.Add("p_datasheet_id", bean.Datasheet_id, DbType.Int32);
            p.Add("p_modify_by", bean.Modify_by, DbType.Int32);           
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_place", bean.Place, DbType.Int32);
            p.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            p.Add("p_temp_sheet_id", bean.Temp_sheet_id, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_rpt_template_datasheet", p);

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
        public void Delete(CheckUpBE.Bb_rpt_template_datasheetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
                        
           
            // Temp_sheet_id is the only value sent to del_bb_rpt_template_datasheet;
            // Report_templ_id and Datasheet_id are not passed, so the bean must carry the right
            // Temp_sheet_id.
            p.Add("p_temp_sheet_id", bean.Temp_sheet_id, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_rpt_template_datasheet", p);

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
        /// Returns every link row with the ten table columns and no filtering.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = "select  REPORT_TEMPL_ID , DATASHEET_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , MEMO , PLACE , CREATE_TIME , MODIFY_TIME , TEMP_SHEET_ID from bb_rpt_template_datasheet";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Reads the view rather than the table because it exposes tempName and datasheet_name next
        /// to the ids, so callers get display names in the same rows.
        /// </summary>
        public DataTable GetAllByView()
        {
            string sql = @"select temp_sheet_id,report_templ_id,datasheet_id,tempName,datasheet_name,
            create_by ,Modify_by,
            use_state_id,memo,place,create_time,modify_time
            from view_bb_rpt_template_datasheet";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }




        public DataTable GetViewByReport_ID(int report_id)
        {
            // select * returns whatever columns view_sheetView defines, so callers depend on that
            // view's shape; report_id is concatenated as an integer literal.
            string sql = "select * from view_sheetView where report_id=" + report_id  ;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Filters on REPORT_TEMPL_ID rather than the TEMP_SHEET_ID that Delete uses, so a template
        /// linked to three datasheets yields three rows.
        /// </summary>
        public DataTable GetDateByID(int report_templ_id)
        {
            string sql = "select  REPORT_TEMPL_ID , DATASHEET_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , MEMO , PLACE , CREATE_TIME , MODIFY_TIME , TEMP_SHEET_ID from bb_rpt_template_datasheet where REPORT_TEMPL_ID = " + report_templ_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }

}

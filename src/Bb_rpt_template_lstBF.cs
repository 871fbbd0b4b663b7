/*
 * Manages report templates in bb_rpt_template_lst and supplies lookups built on them. Insert,
 * UpDate and Delete call stored procedures with bean fields and turn a non-"0" p_flag into an
 * error message via c_error_get_string_and_ins_log, returned through errString. Read methods
 * return DataTables from the table or its views, GetRptUrl returns a single URL string for a
 * report type, and GetAllByReportTemp flattens report types, reports and templates into one
 * id/father/name table forming a three-level hierarchy.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Bb_rpt_template_lstBF
    {
        /// <summary>
        /// Shared connection for the instance; write methods and GetRptUrl open and close it around
        /// their own calls.
        /// </summary>
        private OracleDataAccess oda;

        public Bb_rpt_template_lstBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Report_templ_id is not sent; the bean supplies the owning report, creator, state,
        /// template name, URL and memo.
        /// </summary>
        public void Insert(CheckUpBE.Bb_rpt_template_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
            p.Add("p_report_id", bean.Report_id, DbType.Int32);
            p.Add("p_create_by", bean.Create_by, DbType.Int32);           
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_report_templ_name", bean.Report_templ_name, DbType.String);
            p.Add("p_url", bean.Url, DbType.String);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_rpt_template_lst", p);

            flag = p["p_flag"].Value.ToString();

            oda.Close();
            // For example a flag of "2" is sent as p_error_code together with workID, and the
            // 300-character p_error_String output becomes the new errString; with "0" errString is
            // left unchanged.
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
        /// Addressed by Report_templ_id; besides the fields Insert sends it passes Place and the
        /// caller-supplied Modify_time, and uses Modify_by in place of Create_by.
        /// </summary>
        public void UpDate(CheckUpBE.Bb_rpt_template_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
            p.Add("p_report_templ_id", bean.Report_templ_id, DbType.Int32);
            p.Add("p_report_id", bean.Report_id, DbType.Int32);
            p.Add("p_modify_by", bean.Modify_by, DbType.Int32);           
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_report_templ_name", bean.Report_templ_name, DbType.String);
            p.Add("p_url", bean.Url, DbType.String);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_place", bean.Place, DbType.Int32);
            p.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_rpt_template_lst", p);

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
        public void Delete(CheckUpBE.Bb_rpt_template_lstBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
                            
                        
           
            // Only Report_templ_id is sent to del_bb_rpt_template_lst; no other bean field matters
            // for a delete.
            p.Add("p_report_templ_id", bean.Report_templ_id, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_rpt_template_lst", p);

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
        /// Returns all template rows with the eleven table columns.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = "select  REPORT_TEMPL_ID , REPORT_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , REPORT_TEMPL_NAME , URL , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_rpt_template_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Reads the view because it also exposes report_type_name and report_name, giving display
        /// names next to the ids.
        /// </summary>
        public DataTable GetAllByView()
        {
            string sql = @"select report_templ_id,report_type_name,report_id,report_name,create_by,Modify_by,report_id,report_templ_name,
            use_state_id,memo,url,
            place,create_time,modify_time from view_bb_rpt_template_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        public DataTable GetAllByReport()
        {
            // select * returns whatever columns the View_Bb_rpt_templ_ view defines.
            string sql = @"select * from View_Bb_rpt_templ_";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        //根据分类 获取报表报告地址
        public string GetRptUrl(int report_type_id)
        {
            // Only rows of the given report type with use_state_id=1 are considered, and rownum=1
            // keeps at most one; with no ORDER BY, which of several matching URLs comes back is
            // not set by this query.
            string sql = "select URL from view_bb_rpt_template_Url"
                +"  where report_type_id="+report_type_id+" and use_state_id=1 and rownum=1";
            oda.Open();
            try
            {
                // If no row matches, the scalar is null and an empty string is returned. The
                // finally block closes the connection.
                string url = Convert.ToString(oda.ExecuteScalar(sql));
                return url;
            }
            finally
            {
                oda.Close();
            }
        }

        /// <summary>
        /// Builds a flat tree: report types keep their own ids, reports are shifted by 999 and
        /// templates by 9999, and each child's father uses the same shift as its parent's id.
        /// Example: type 2, report 5 under it, template 3 under report 5 give rows (2, father,
        /// name), (1004, 2, name) and (10002, 1004, name).
        /// </summary>
        public DataTable GetAllByReportTemp()
        {
            DataSet ds = new DataSet();
            string sql = @"select report_type_id as id,father,report_type_name as name
            from bb_rpt_type_lst";
            // The shifts keep the three id ranges apart only while report_type_id stays below 1000
            // and report_id below 9001; report 9001 would get id 10000, the same as template 1.
            string sql1 = @"select 999+report_id as id,report_type_id as father,report_name as name
            from bb_report_lst";
            string sql2 = @"select 9999+report_templ_id  as id ,999+report_id as father ,report_templ_name as name
            from bb_rpt_template_lst";
            DataSet ds1 = new DataSet();
            DataSet ds2 = new DataSet();
            DataSet ds3 = new DataSet();
            DataSet ds4 = new DataSet();
            ds1 = oda.ExecuteDataset(CommandType.Text, sql);
            ds3 = oda.ExecuteDataset(CommandType.Text, sql1);
            ds4 = oda.ExecuteDataset(CommandType.Text, sql2);

            // Merge matches tables by name, so this relies on each result table sharing ds1's
            // table name; the common aliases id, father and name put every row under the same
            // three columns of the returned table.
            ds1.Merge(ds3.Tables[0]);
            ds1.Merge(ds4.Tables[0]);
            return ds1.Tables[0];
        }
        public DataTable GetDateByID(int report_templ_id)
        {
            // Returns the rows whose REPORT_TEMPL_ID matches, with the same eleven columns as
            // GetAll; the id is concatenated as an integer literal.
            string sql = "select  REPORT_TEMPL_ID , REPORT_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , REPORT_TEMPL_NAME , URL , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_rpt_template_lst where REPORT_TEMPL_ID = " + report_templ_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}

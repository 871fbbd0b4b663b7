/*
 * Maps Tt_gr_report_mdlBE beans onto Oracle stored procedures for insert, update and delete, and
 * reads rows back from the v_tt_gr_report_mdl view. Each write builds a parameter collection from
 * the bean's properties and adds an output p_flag. It then opens the shared connection, runs the
 * procedure, reads the flag and closes the connection. A flag other than "0" is turned into text
 * in errString through ErrorBF, using workID. The read methods run plain SQL text and return the
 * first table of the DataSet, with the twelve columns the select lists.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;
using CheckUpInterFace;

namespace CheckUpBF
{
    public class Tt_gr_report_mdlBF
    {
        /// <summary>
        /// One data-access object per instance, created in the constructor and reused by every
        /// method; the writes open and close it around each procedure call.
        /// </summary>
        private OracleDataAccess oda;

        public Tt_gr_report_mdlBF()
        {
            oda = new OracleDataAccess();
        }

        public void Insert(Tt_gr_report_mdlBE bean, ref string errString, int workID)
        {
            // Starts as "0", the value the code treats as success; it is sent as the output
            // parameter's initial value and then replaced by what the procedure returns.
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Insert sends no id, modify_by or place, so those are left to the procedure; each
            // name here must match an argument of ins_tt_gr_report_mdl.
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_cover_title", bean.Cover_title, DbType.String);
            param.Add("p_cover_content", bean.Cover_content, DbType.String);
            param.Add("p_is_show_time", bean.Is_show_time, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flagString, DbType.String);
            // Output direction lets the procedure hand back its status code; Size reserves room
            // for a string of up to 100 characters.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tt_gr_report_mdl", param);

            // The output value is filled in only by ExecuteNonQuery, so this read has to follow
            // the call; success is judged by this flag alone.
            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            // On "0" errString is not touched, so it keeps whatever the caller passed in; any
            // other code is looked up by ErrorBF and written into errString.
            if (flagString != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public void UpDate(Tt_gr_report_mdlBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Update picks the row by p_gr_report_mdl_id and, unlike Insert, also sends modify_by
            // and place.
            param.Add("p_gr_report_mdl_id", bean.Gr_report_mdl_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_cover_title", bean.Cover_title, DbType.String);
            param.Add("p_cover_content", bean.Cover_content, DbType.String);
            param.Add("p_is_show_time", bean.Is_show_time, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tt_gr_report_mdl", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public void Delete(Tt_gr_report_mdlBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Delete needs only the id from the bean; every other property is ignored.
            param.Add("p_gr_report_mdl_id", bean.Gr_report_mdl_id, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_tt_gr_report_mdl", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// Reads the template view, with the same columns as GetDateByID, so it returns every
        /// template.
        /// </summary>
        public DataTable GetAll()
        {
            string strSql = "select  gr_report_mdl_id , create_by , modify_by , use_state_id , cover_title , cover_content , is_show_time , memo , place , create_time , modify_time,use_state_name from v_tt_gr_report_mdl";
            DataSet ds = new DataSet();
            // ExecuteDataset supplies its own DataSet, so the empty one created above is replaced;
            // Tables[0] holds the result of the single select.
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        public DataTable GetDateByID(int gr_report_mdl_id)
        {
            // The int id is concatenated into the SQL text, so only its digits and sign enter the
            // query; for example 42 gives "... where gr_report_mdl_id = 42", and an id with no
            // match yields no rows.
            string strSql = "select  gr_report_mdl_id , create_by , modify_by , use_state_id , cover_title , cover_content , is_show_time , memo , place , create_time , modify_time,use_state_name from v_tt_gr_report_mdl where gr_report_mdl_id = " + gr_report_mdl_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }
    }
}

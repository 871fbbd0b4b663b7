/*
 * Writes Tt_gr_report_mdl_dtlBE beans through stored procedures and reads rows from the
 * v_tt_gr_report_mdl_dtl view. Every write follows the same sequence: fill a parameter collection
 * from the bean, add the output p_flag, open the shared connection, execute, read the flag and
 * close. ErrorBF then turns any flag other than "0" into errString for the given workID. Rows
 * carry a gr_report_mdl_id, the same id used by Tt_gr_report_mdlBF. GetDateByGrReportMdlID filters
 * on that column, and GetDateByID filters on the row's own id.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;
using CheckUpInterFace;

namespace CheckUpBF
{
    public class Tt_gr_report_mdl_dtlBF
    {
        /// <summary>
        /// One data-access object per instance, shared by all methods; each write opens it before
        /// its procedure call and closes it after reading the flag.
        /// </summary>
        private OracleDataAccess oda;

        public Tt_gr_report_mdl_dtlBF()
        {
            oda = new OracleDataAccess();
        }

        public void Insert(Tt_gr_report_mdl_dtlBE bean, ref string errString, int workID)
        {
            // "0" is the success value; it seeds the output parameter and is overwritten by the
            // procedure's result.
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            // The parent id is sent on both insert and update, which is what links this row to a
            // gr_report_mdl row.
            param.Add("p_gr_report_mdl_id", bean.Gr_report_mdl_id, DbType.Int32);
            param.Add("p_content_explain", bean.Content_explain, DbType.String);
            param.Add("p_content", bean.Content, DbType.String);
            param.Add("p_is_model", bean.Is_model, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flagString, DbType.String);
            // Output direction lets the procedure return its status code in p_flag, with room for
            // up to 100 characters.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tt_gr_report_mdl_dtl", param);

            // The output value exists only after ExecuteNonQuery has run, so it is read here,
            // before the connection is closed.
            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            // A new ErrorBF is created only when a call fails; when the flag is "0", errString
            // keeps the caller's value.
            if (flagString != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public void UpDate(Tt_gr_report_mdl_dtlBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Update picks the row by its own detail id; place and modify_by are sent only here,
            // not on insert.
            param.Add("p_gr_report_mdl_dtl_id", bean.Gr_report_mdl_dtl_id, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_gr_report_mdl_id", bean.Gr_report_mdl_id, DbType.Int32);
            param.Add("p_content_explain", bean.Content_explain, DbType.String);
            param.Add("p_content", bean.Content, DbType.String);
            param.Add("p_is_model", bean.Is_model, DbType.Int32);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tt_gr_report_mdl_dtl", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public void Delete(Tt_gr_report_mdl_dtlBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Delete uses only the detail id; the parent id and other fields in the bean are not
            // sent.
            param.Add("p_gr_report_mdl_dtl_id", bean.Gr_report_mdl_dtl_id, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_tt_gr_report_mdl_dtl", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public DataTable GetAll()
        {
            // Returns every row of the view with fifteen columns, including the create_by_name and
            // modify_by_name columns that the parent view's select does not list.
            string strSql = "select  gr_report_mdl_dtl_id , use_state_id , use_state_name , create_by , create_by_name , modify_by , modify_by_name , gr_report_mdl_id , content_explain , content , is_model , place , memo , create_time , modify_time from v_tt_gr_report_mdl_dtl";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        public DataTable GetDateByID(int gr_report_mdl_dtl_id)
        {
            // The int is concatenated into the SQL, so 12 gives "... where gr_report_mdl_dtl_id =
            // 12"; a missing id yields no rows.
            string strSql = "select  gr_report_mdl_dtl_id , use_state_id , use_state_name , create_by , create_by_name , modify_by , modify_by_name , gr_report_mdl_id , content_explain , content , is_model , place , memo , create_time , modify_time from v_tt_gr_report_mdl_dtl where gr_report_mdl_dtl_id = " + gr_report_mdl_dtl_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        public DataTable GetDateByGrReportMdlID(int gr_report_mdl_id)
        {
            // Filters on the parent column, so passing 7 returns every detail row whose
            // gr_report_mdl_id is 7; with no order by clause, row order is whatever the view
            // returns.
            string strSql = "select  gr_report_mdl_dtl_id , use_state_id , use_state_name , create_by , create_by_name , modify_by , modify_by_name , gr_report_mdl_id , content_explain , content , is_model , place , memo , create_time , modify_time from v_tt_gr_report_mdl_dtl where gr_report_mdl_id = " + gr_report_mdl_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }
    }
}

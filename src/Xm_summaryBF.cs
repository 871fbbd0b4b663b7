/*
 * Maintains summary records for check-up items through Oracle stored procedures and reads them
 * back from the v_xm_summary view as DataTables. Each write method binds the bean's fields to a
 * procedure and reads the string output p_flag. Any value other than "0" is treated as a failure
 * code, which is passed with the worker id to c_error_get_string_and_ins_log to fill errString.
 * Every method opens the shared OracleDataAccess before each database call and closes it right
 * after. The read methods differ only in their WHERE clause and selected columns.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using log4net;
namespace CheckUpBF
{
    public class Xm_summaryBF
    {
        /// <summary>
        /// Shared by all methods; each one opens it just before a database call and closes it right
        /// after, rather than holding it open across calls.
        /// </summary>
        OracleDataAccess oda = null;
        public Xm_summaryBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Returns the new summary id from output p_id when p_flag is "0". It returns -1 when
        /// ins_xm_summary_place1 reports any other p_flag, and in that case errString receives the
        /// message looked up for that code. The incoming errString is also sent as the initial
        /// value of the error-string parameter. If p_flag is "0" but p_id does not hold digits,
        /// Convert.ToInt32 throws FormatException.
        /// </summary>
        public int Insert(CheckUpBE.Xm_summaryBE bean, ref string errString, int workID)
        {
            string flag = "0";
            string id = "";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("p_item_id", bean.Item_id, DbType.Int32);
            qpcColl.Add("p_create_by", bean.Create_by, DbType.Int32);
            qpcColl.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpcColl.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            qpcColl.Add("p_content", bean.Content, DbType.String);
            qpcColl.Add("p_place", bean.Place, DbType.Int32);
            qpcColl.Add("p_memo", bean.Memo, DbType.String);
            qpcColl.Add("p_key", bean.Key, DbType.String);
            qpcColl.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            qpcColl.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpcColl.Add("p_can_del", bean.Can_del, DbType.Int32);
            qpcColl.Add("p_is_zyyxzb", bean.IS_ZYYXZB, DbType.Int32);
            qpcColl.Add("p_jb_zyyxzb_type_id", bean.JB_ZYYXZB_TYPE_ID, DbType.Int32);
            qpcColl.Add("p_flag", flag, DbType.String);
            // Size 100 sets the room given to the string value the procedure returns in this
            // output parameter.
            qpcColl["p_flag"].Direction = ParameterDirection.Output;
            qpcColl["p_flag"].Size = 100;

            // p_id is bound as a string output starting from the same "0" as p_flag; the returned
            // id is converted to int only on the success path at the end.
            qpcColl.Add("p_id", flag, DbType.String);
            qpcColl["p_id"].Direction = ParameterDirection.Output;
            qpcColl["p_id"].Size = 100;
            oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_summary_place1", qpcColl);
            flag = qpcColl["p_flag"].Value.ToString();
            id = qpcColl["p_id"].Value.ToString();
            oda.Close();
            // Only the exact text "0" counts as success, so a returned code such as "1" takes this
            // branch.
            if (flag != "0")
            {
                QueryParameterCollection qpcColl1 = new QueryParameterCollection();
                qpcColl1.Add("p_error_code", flag, DbType.String);
                qpcColl1.Add("p_error_String", errString, DbType.String);
                qpcColl1.Add("p_worker_id", workID, DbType.Int32);
                qpcColl1["p_error_String"].Direction = ParameterDirection.Output;
                qpcColl1["p_error_String"].Size = 100;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcColl1);
                oda.Close();
                // Overwrites the caller's errString with the looked-up text; the method then
                // reports failure as -1 instead of an id.
                errString = qpcColl1["p_error_String"].Value.ToString();

                return -1;
            }

            return Convert.ToInt32(qpcColl["p_id"].Value.ToString());
        }

        /// <summary>
        /// Updates the row chosen by Summary_id through upd_xm_summary1, sending Modify_by rather
        /// than Create_by. Nothing is returned. A caller sees failure only through errString, which
        /// is replaced only when p_flag is not "0".
        /// </summary>
        public void UpDate(CheckUpBE.Xm_summaryBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("p_summary_id", bean.Summary_id, DbType.Int32);
            qpcColl.Add("p_item_id", bean.Item_id, DbType.Int32);
            qpcColl.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            qpcColl.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpcColl.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            qpcColl.Add("p_content", bean.Content, DbType.String);
            qpcColl.Add("p_place", bean.Place, DbType.Int32);
            qpcColl.Add("p_memo", bean.Memo, DbType.String);
            qpcColl.Add("p_key", bean.Key, DbType.String);
            qpcColl.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            qpcColl.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpcColl.Add("p_can_del", bean.Can_del, DbType.Int32);
            qpcColl.Add("p_is_zyyxzb", bean.IS_ZYYXZB, DbType.Int32);
            qpcColl.Add("p_jb_zyyxzb_type_id", bean.JB_ZYYXZB_TYPE_ID, DbType.Int32);
            qpcColl.Add("p_flag", flag, DbType.String);
            qpcColl["p_flag"].Direction = ParameterDirection.Output;
            qpcColl["p_flag"].Size = 100;
            oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_summary1", qpcColl);
            flag = qpcColl["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection qpcColl1 = new QueryParameterCollection();
                qpcColl1.Add("p_error_code", flag, DbType.String);
                qpcColl1.Add("p_error_String", errString, DbType.String);
                qpcColl1.Add("p_worker_id", workID, DbType.Int32);
                qpcColl1["p_error_String"].Direction = ParameterDirection.Output;
                qpcColl1["p_error_String"].Size = 100;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcColl1);
                oda.Close();
                errString = qpcColl1["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Passes only Summary_id to del_xm_summary, and every other bean field is ignored. Failure
        /// handling is the same as in UpDate.
        /// </summary>
        public void Delete(CheckUpBE.Xm_summaryBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("p_summary_id", bean.Summary_id, DbType.Int32);
            qpcColl.Add("p_flag", flag, DbType.String);
            qpcColl["p_flag"].Direction = ParameterDirection.Output;
            qpcColl["p_flag"].Size = 100;
            oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_summary", qpcColl);
            flag = qpcColl["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection qpcColl1 = new QueryParameterCollection();
                qpcColl1.Add("p_error_code", flag, DbType.String);
                qpcColl1.Add("p_error_String", errString, DbType.String);
                qpcColl1.Add("p_worker_id", workID, DbType.Int32);
                qpcColl1["p_error_String"].Direction = ParameterDirection.Output;
                qpcColl1["p_error_String"].Size = 100;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcColl1);
                oda.Close();
                errString = qpcColl1["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Returns summaries whose ksnameid is among the item_id values linked to worker wkid in
        /// xm_worker_item, so a worker with no links gets an empty table. Unlike the other reads,
        /// it also selects is_zyyxzb, is_zyyxzb_name, jb_zyyxzb_type_id and type_name. wkid is an
        /// int concatenated into the SQL text rather than bound, e.g. 15 gives worker_id=15.
        /// </summary>
        public DataTable GetAll(int wkid)
        {
            string sqlString = @"select  summary_id , ksnameid as item_id , create_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksname,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name from v_xm_summary where ksnameid in (select item_id from xm_worker_item where xm_worker_item.worker_id=" + wkid + ") ";
            QueryParameterCollection qpcColl = new QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            // The collection here is always empty, so only the parameterless ExecuteDataset
            // overload runs. The same check in the other read methods always takes the first
            // branch, because they add parameters first.
            if (qpcColl.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpcColl);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            // Returns the first table of the DataSet, which holds the rows of the single SELECT.
            return ds.Tables[0];
        }

        /// <summary>
        /// Looks up one summary by its id through the bound :summary_id parameter; an unknown id
        /// yields an empty table.
        /// </summary>
        public DataTable GetXM_SummaryBySummary_id(int summary_id)
        {
            string sqlString = @"select  summary_id , ksnameid as item_id , create_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksname from v_xm_summary where summary_id = :summary_id ";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("summary_id", summary_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpcColl.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpcColl);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns every summary whose ksnameid equals ITEM_ID; that column comes back renamed as
        /// item_id.
        /// </summary>
        public DataTable GetXM_SummaryByKSNameID(int ITEM_ID)
        {
            string sqlString = @"select  summary_id , ksnameid as item_id , create_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksname from v_xm_summary where ksnameid = :ITEM_ID";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("ITEM_ID", ITEM_ID, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpcColl.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpcColl);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            return ds.Tables[0];
        }

        public DataTable GetXM_SummaryByITEM_IDAndPym(int ITEM_ID, string pym)
        {
            string sqlString = @"select  summary_id , ksnameid as item_id , create_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksname from v_xm_summary where ksnameid = :ITEM_ID and pym like :pym";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("ITEM_ID", ITEM_ID, DbType.Int32);
            // The search text is upper-cased and wrapped in % for a substring match, e.g. "ab"
            // becomes "%AB%". An empty argument gives "%%", which matches every row of that item
            // with a non-null pym. A null argument throws NullReferenceException from ToUpper.
            qpcColl.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpcColl.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpcColl);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns all rows of v_xm_summary with no filter, with the same columns as the lookups by
        /// id and by item.
        /// </summary>
        public DataTable GetXM_SummaryKSNameTable()
        {
            string sqlString = @"select  summary_id , ksnameid as item_id , create_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksname from v_xm_summary ";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (qpcColl.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpcColl);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            return ds.Tables[0];
        }
    }
}

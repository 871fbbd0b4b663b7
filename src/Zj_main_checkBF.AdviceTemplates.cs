/*
 * Reads and writes advice templates, diagnosis entries and per-registration summaries in an Oracle
 * database through the shared `oda` accessor. Each read builds SQL text, opens `oda`, fills a
 * DataSet, closes `oda` and returns the first table. Two of the reads also add a computed column.
 * Each write calls a stored procedure that reports a status code in the output parameter `p_flag`.
 * Any code other than "0" is passed to `c_error_get_string_and_ins_log`, which turns it into the
 * message returned through `errString`. Because every method opens and closes `oda` itself,
 * callers need no particular order of calls.
 */
namespace CheckUpBF
{
    using System;
    using System.Data;
    using Websharp.Data;

    public partial class Zj_main_checkBF
    {
        /// <summary>
        /// Returns every row of the person advice view for one worker, ordered by item and then
        /// place. Unlike the bound-parameter reads below, `workId` is written into the SQL text
        /// with string.Format, so 15 gives "where t.worker_id =15". The column list has PYM and
        /// MEMO but no KEY.
        /// </summary>
        public DataTable GetAllM_Advice_P(int workId)
        {
            string cmdText = string.Format(" select"
          +"  FAMILIAR_CHECK_RESULT,ADVICENAME, ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,PLACE,PYM  from v_zj_m_advice_person t where t.worker_id ={0} order by item_id,place ", workId);
            // No parameter is ever added here, so the Count check below always takes the
            // ExecuteDataset overload without parameters.
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet set = new DataSet();
            // `oda` is shared by every method in the class, and each method opens it and closes it
            // again around its own call. The DataSet is filled before Close, so the returned table
            // does not need the connection.
            this.oda.Open();
        
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Returns general advice templates that the worker has not yet taken over. These are rows
        /// whose M_ADVICE_ID does not appear as common_m_advice_id in that worker's
        /// zj_m_advice_person rows. For example, if worker 15 has person rows pointing at template
        /// ids 3 and 7, templates 3 and 7 are left out. `workId` is formatted into the text, as in
        /// GetAllM_Advice_P.
        /// </summary>
        public DataTable GetAllM_AdviceNotInPerson(int workId)
        {
            // nvl turns a NULL common_m_advice_id into 0, because in SQL a NOT IN list that holds
            // a NULL is never true and would return no rows. Inside the subquery, alias t names
            // the person table and hides the outer t. The ORDER BY uses the outer view.
            string cmdText = string.Format(" select FAMILIAR_CHECK_RESULT,ADVICENAME, ADVICE, ITEM_NAME,ITEM_ID as KSNAMEID,M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,PLACE,PYM from v_zj_m_advice t where t.m_advice_id not in\r\n" 
                                                +"                                          (select nvl(t.common_m_advice_id, 0) from zj_m_advice_person t where t.worker_id = {0}) order by t.item_id,place" , workId);
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet set = new DataSet();
            this.oda.Open();
        
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Returns general advice rows for one item whose FAMILIAR_CHECK_RESULT equals
        /// `checkResult` exactly. Values are bound to the :itemid and :checkResult placeholders.
        /// This select and the ones below include KEY, and ITEM_ID comes back under the alias
        /// KSNAMEID.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId(int itemid, string checkResult)
        {
            string cmdText = "select  FAMILIAR_CHECK_RESULT, ADVICENAME,ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place from v_zj_m_advice where item_id=:itemid and FAMILIAR_CHECK_RESULT=:checkResult";
            QueryParameterCollection collection = new QueryParameterCollection();
            // Each name added must match its placeholder without the colon, or the value is not
            // bound to it.
            collection.Add("itemid", itemid, DbType.Int32);
            collection.Add("checkResult", checkResult, DbType.String);
            DataSet set = new DataSet();
            this.oda.Open();

            // Parameters were added above, so this branch always runs the overload that takes the
            // collection.
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Same filter and columns as GetM_AdviceByKsNameId(int, string), but read from
        /// v_zj_m_advice_zyb. Because the columns match, callers can handle both results the same
        /// way.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId_ZYB(int itemid, string checkResult)
        {
            string cmdText = "select  FAMILIAR_CHECK_RESULT, ADVICENAME,ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place from v_zj_m_advice_zyb where item_id=:itemid and FAMILIAR_CHECK_RESULT=:checkResult";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("itemid", itemid, DbType.Int32);
            collection.Add("checkResult", checkResult, DbType.String);
            DataSet set = new DataSet();
            this.oda.Open();

            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        //新加加载人员自定义建议。 2017-8-25
        public DataTable GetM_AdviceByKsNameId_P(int itemid, string checkResult,int workId)
        {
            // Adds a third bound value, WORKER_ID, so only the person view's rows for that worker
            // with this item and check result are returned.
            string cmdText = " select  FAMILIAR_CHECK_RESULT,ADVICENAME, ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place from V_ZJ_M_ADVICE_person where item_id =:itemid and FAMILIAR_CHECK_RESULT =:checkResult and WORKER_ID =:worker_id ";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("itemid", itemid, DbType.Int32);
            collection.Add("checkResult", checkResult, DbType.String);
            collection.Add("worker_id", workId, DbType.Int32);
            DataSet set = new DataSet();
            this.oda.Open();

            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }


        /// <summary>
        /// Same as the two-argument overload except for the extra condition that key equals the
        /// string '1'. Rows with any other key, or a NULL key, are dropped.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId(int itemid, string checkResult, int i)
        {
            string cmdText = "select  FAMILIAR_CHECK_RESULT, ADVICENAME,ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place from v_zj_m_advice where item_id=:itemid and FAMILIAR_CHECK_RESULT=:checkResult  and v_zj_m_advice.key = '1'";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("itemid", itemid, DbType.Int32);
            collection.Add("checkResult", checkResult, DbType.String);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Returns every general advice row for the item, whatever its check result.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId(int itemid)
        {
            string cmdText = "select  FAMILIAR_CHECK_RESULT, ADVICENAME, ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY , M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place  from v_zj_m_advice where item_id=:itemid";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("itemid", itemid, DbType.Int32);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Same as GetM_AdviceByKsNameId(int), but reads the ZYB view.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId_ZYB(int itemid)
        {
            string cmdText = "select  FAMILIAR_CHECK_RESULT, ADVICENAME, ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY , M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place  from V_ZJ_M_ADVICE_ZYB where item_id=:itemid";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("itemid", itemid, DbType.Int32);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Returns the worker's person advice rows for one item, across all check results.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId_P(int itemid, int workId)
        {
            string cmdText = " select  FAMILIAR_CHECK_RESULT, ADVICENAME,ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY , M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place  from v_zj_m_advice_person where item_id=:itemid and worker_id=:worker_id ";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("itemid", itemid, DbType.Int32);
            collection.Add("worker_id", workId, DbType.Int32);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Returns the worker's person advice rows for one check result, across all items.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId_P(string checkResult, int workId)
        {
            string cmdText = " select  FAMILIAR_CHECK_RESULT, ADVICENAME,ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY , M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place  from v_zj_m_advice_person where FAMILIAR_CHECK_RESULT =:checkResult  and worker_id=:worker_id ";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("checkResult", checkResult, DbType.String);
            collection.Add("worker_id", workId, DbType.Int32);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Returns general advice rows for one check result, across all items.
        /// </summary>
        public DataTable GetM_AdviceByKsNameId(string checkResult)
        {
            string cmdText = "select  FAMILIAR_CHECK_RESULT, ADVICENAME, ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID,KEY , M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place  from v_zj_m_advice where FAMILIAR_CHECK_RESULT =:checkResult ";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("checkResult", checkResult, DbType.String);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Returns the whole diagnosis view without a filter. It then adds the boolean column
        /// ISRECHECK, which is computed on the client from IS_COUNTERCHECK.
        /// </summary>
        public DataTable GetAllzj_mc_diagnose_type()
        {
            string cmdText = "select diagnose_result,direction_medicine,countercheck_days,is_countercheck,COUNTERCHECK_CONTENT,m_diagnose_id,can_del,is_defalt_show,is_show,KEY,use_state_id,place,is_countercheckName from V_zj_m_diagnose";
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            DataTable table = set.Tables[0];
            // The column is added after the fill, so it exists only in the returned DataTable and
            // not in V_zj_m_diagnose. Nothing in this class writes it back.
            table.Columns.Add(new DataColumn("ISRECHECK", typeof(bool)));
            foreach (DataRow row in table.Rows)
            {
                // ISRECHECK is true when IS_COUNTERCHECK converts to 0 or less, and false when it
                // converts to a positive number. For example, 1 gives false and 0 gives true.
                bool flag = (CommonAccess.StaticTool.ToInt(row["IS_COUNTERCHECK"]) <= 0 ? 1 : 0) != 0;
                row["ISRECHECK"] = flag;
            }
            return table;
        }

        /// <summary>
        /// Searches the diagnosis view for rows whose pym or diagnose_result contains the given
        /// text. It then adds the same ISRECHECK column as the unfiltered overload.
        /// </summary>
        public DataTable GetAllzj_mc_diagnose_type(string pym)
        {
            string cmdText = "select  diagnose_result,direction_medicine,countercheck_days,is_countercheck,COUNTERCHECK_CONTENT,m_diagnose_id,can_del,is_defalt_show,is_show,KEY,use_state_id,place,is_countercheckName from V_zj_m_diagnose where pym like :p_pym or diagnose_result like :p_pym";
            QueryParameterCollection collection = new QueryParameterCollection();
            // For example, "gxy" becomes "%GXY%". The one value is bound to both :p_pym
            // placeholders, so diagnose_result is also matched against the upper-case text. A null
            // `pym` throws at ToUpper before the connection is opened.
            collection.Add("p_pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            DataTable table = set.Tables[0];
            // This derivation repeats the one in GetAllzj_mc_diagnose_type(). Change both together
            // so the two results agree.
            table.Columns.Add(new DataColumn("ISRECHECK", typeof(bool)));
            foreach (DataRow row in table.Rows)
            {
                bool flag = (CommonAccess.StaticTool.ToInt(row["IS_COUNTERCHECK"]) <= 0 ? 1 : 0) != 0;
                row["ISRECHECK"] = flag;
            }
            return table;
        }

        /// <summary>
        /// Returns the department summary rows for one registration, excluding rows whose
        /// IS_ABNORMITY is '1'. Rows where IS_ABNORMITY is NULL are also left out, because in SQL
        /// `&lt;&gt;` against NULL is not true.
        /// </summary>
        public DataTable GetErrSummaryAndAdviceByReg_id(int reg_id)
        {
            string cmdText = "select  KSNAMEID , SUM_CONTENT , KSNAME , WINDOW_PLACE , ADVICE from v_tj_ks_summary where REG_ID = :reg_id and IS_ABNORMITY <> :is_abnormity";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("reg_id", reg_id, DbType.Int32);
            // The "1" is bound as a string, so the comparison is made against text.
            collection.Add("is_abnormity", "1", DbType.String);
            DataSet set = new DataSet();
            this.oda.Open();
            if (collection.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText, collection);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, cmdText);
            }
            this.oda.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Calls the database function GetAdvceByKsNameIDAndContent through a select from dual.
        /// Only `ksnamid` and `content` vary; the third and fourth arguments are fixed literals in
        /// the SQL.
        /// </summary>
        public string GetAdviceByKsNameiAndErrCheckResult(int ksnamid, string content)
        {
            string commandText = "select GetAdvceByKsNameIDAndContent(:ksnamid,:content,2,'') from dual";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("ksnamid", ksnamid, DbType.Int32);
            parms.Add("content", content, DbType.String);
            DataSet set = new DataSet();
            this.oda.Open();
            if (parms.Count > 0)
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, commandText, parms);
            }
            else
            {
                set = this.oda.ExecuteDataset(System.Data.CommandType.Text, commandText);
            }
            this.oda.Close();
            // dual yields exactly one row, so Rows[0] exists. The single column's value is
            // returned as a string.
            return set.Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Runs the stored procedure delete_zj_kh_all for one registration, with the worker bound
        /// as p_CREATE_BY. Failures do not come back as exceptions from this method. Instead the
        /// status code is checked, and the message for it is returned in `errString`.
        /// </summary>
        public void Delete_zj_kh_all(int p_reg_id, ref string errString,int workID)
        {
            string strSeq = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_reg_id", p_reg_id, DbType.Int32);
            parms.Add("p_CREATE_BY", workID, DbType.Int32);
            // p_flag is sent with the value "0" and then marked as output. Its Size of 100 gives
            // the provider room for a returned code of up to 100 characters.
            parms.Add("p_flag", strSeq, DbType.String);
            ((QueryParameter)parms["p_flag"]).Direction = ParameterDirection.Output;
            ((QueryParameter)parms["p_flag"]).Size = 100;
            this.oda.Open();
            int ret = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "delete_zj_kh_all", parms);
            // The flag is read after ExecuteNonQuery returns. "0" means success, and any other
            // text is treated as an error code.
            strSeq = parms["p_flag"].Value.ToString();
            this.oda.Close();
            // On success `errString` is not touched, so the caller's own value is still there
            // afterwards. Only a non-"0" code costs this second round trip.
            if (strSeq != "0")
            {
                QueryParameterCollection parmslog = new QueryParameterCollection();
                parmslog.Add("p_error_code", strSeq, DbType.String);
                // `errString` goes in as the parameter's starting value. It is then made an output
                // of size 300, and the procedure's text replaces it.
                parmslog.Add("p_error_String", errString, DbType.String);
                parmslog.Add("p_worker_id", workID, DbType.Int32);
                ((QueryParameter)parmslog["p_error_String"]).Direction = ParameterDirection.Output;
                ((QueryParameter)parmslog["p_error_String"]).Size = 300;
                this.oda.Open();
                // c_error_get_string_and_ins_log receives the code, the caller's string and the
                // worker id. It returns the message in p_error_String.
                this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmslog);
                this.oda.Close();
                errString = parmslog["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Same status-and-message pattern as Delete_zj_kh_all, but it calls
        /// upd_ZJ_MAIN_CHECK_STATE. The worker is bound as p_workid instead of p_CREATE_BY.
        /// </summary>
        public void Alter_zj_state(int p_reg_id, ref string errString, int workID)
        {
            string strSeq = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_reg_id", p_reg_id, DbType.Int32);
            parms.Add("p_workid", workID, DbType.Int32);
            parms.Add("p_flag", strSeq, DbType.String);
            ((QueryParameter)parms["p_flag"]).Direction = ParameterDirection.Output;
            ((QueryParameter)parms["p_flag"]).Size = 100;
            this.oda.Open();
            int ret = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_ZJ_MAIN_CHECK_STATE", parms);
            // As above, "0" here means the update succeeded.
            strSeq = parms["p_flag"].Value.ToString();
            this.oda.Close();
            // Any other code is turned into a message through the same error procedure, with a
            // result of up to 300 characters.
            if (strSeq != "0")
            {
                QueryParameterCollection parmslog = new QueryParameterCollection();
                parmslog.Add("p_error_code", strSeq, DbType.String);
                parmslog.Add("p_error_String", errString, DbType.String);
                parmslog.Add("p_worker_id", workID, DbType.Int32);
                ((QueryParameter)parmslog["p_error_String"]).Direction = ParameterDirection.Output;
                ((QueryParameter)parmslog["p_error_String"]).Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmslog);
                this.oda.Close();
                errString = parmslog["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Inserts a general advice template through ins_zj_m_advice, without an advice name. It
        /// uses the same status-and-message pattern as the methods above.
        /// </summary>
        public void Ins_zj_m_advice(int p_advice_type_id, int p_create_by, int p_use_state_id, int p_item_id, string p_familiar_check_result, string p_advice, string p_memo,string p_key, ref string errString, int workID)
        {
            string strSeq = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            // The value bound as p_create_by is `workID`, not the `p_create_by` argument.
            parms.Add("p_create_by",workID , DbType.Int32);
            parms.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            parms.Add("p_item_id", p_item_id, DbType.Int32);
            parms.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            parms.Add("p_advice", p_advice, DbType.String);
            parms.Add("p_memo", p_memo, DbType.String);
            // `p_key` is sent as a string. GetM_AdviceByKsNameId(int, string, int) selects only
            // rows whose key is '1'.
            parms.Add("p_key", p_key, DbType.String);
            parms.Add("p_flag", strSeq, DbType.String);
            ((QueryParameter)parms["p_flag"]).Direction = ParameterDirection.Output;
            ((QueryParameter)parms["p_flag"]).Size = 100;
            this.oda.Open();
            int ret = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_zj_m_advice", parms);
            // A "0" flag means the row was inserted. `errString` is then left as the caller passed
            // it.
            strSeq = parms["p_flag"].Value.ToString();
            this.oda.Close();
            if (strSeq != "0")
            {
                QueryParameterCollection parmslog = new QueryParameterCollection();
                parmslog.Add("p_error_code", strSeq, DbType.String);
                parmslog.Add("p_error_String", errString, DbType.String);
                parmslog.Add("p_worker_id", workID, DbType.Int32);
                ((QueryParameter)parmslog["p_error_String"]).Direction = ParameterDirection.Output;
                ((QueryParameter)parmslog["p_error_String"]).Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmslog);
                this.oda.Close();
                errString = parmslog["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Overload that also sends `p_advicename` and calls ins_zj_m_advice200117 instead of
        /// ins_zj_m_advice. The other parameters and the error path are the same.
        /// </summary>
        public void Ins_zj_m_advice(int p_advice_type_id, int p_create_by, int p_use_state_id, int p_item_id, string p_familiar_check_result, string p_advicename,string p_advice, string p_memo, string p_key, ref string errString, int workID)
        {
            string strSeq = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            // As in the other overload, the creator sent to the procedure is `workID`.
            parms.Add("p_create_by", workID, DbType.Int32);
            parms.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            parms.Add("p_item_id", p_item_id, DbType.Int32);
            parms.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            parms.Add("p_advicename", p_advicename, DbType.String);
            parms.Add("p_advice", p_advice, DbType.String);
            parms.Add("p_memo", p_memo, DbType.String);
            parms.Add("p_key", p_key, DbType.String);
            parms.Add("p_flag", strSeq, DbType.String);
            ((QueryParameter)parms["p_flag"]).Direction = ParameterDirection.Output;
            ((QueryParameter)parms["p_flag"]).Size = 100;
            this.oda.Open();
            // The procedure name in this call has to match the one in the database; the parameter
            // set is the same as for the first overload plus p_advicename.
            int ret = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_zj_m_advice200117", parms);
            strSeq = parms["p_flag"].Value.ToString();
            this.oda.Close();
            if (strSeq != "0")
            {
                QueryParameterCollection parmslog = new QueryParameterCollection();
                parmslog.Add("p_error_code", strSeq, DbType.String);
                parmslog.Add("p_error_String", errString, DbType.String);
                parmslog.Add("p_worker_id", workID, DbType.Int32);
                ((QueryParameter)parmslog["p_error_String"]).Direction = ParameterDirection.Output;
                ((QueryParameter)parmslog["p_error_String"]).Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmslog);
                this.oda.Close();
                errString = parmslog["p_error_String"].Value.ToString();
            }
        }


        /// <summary>
        /// Same parameters as the advice-name overload of Ins_zj_m_advice, sent to
        /// ins_zj_m_advice_zyb. The ZYB reads above query v_zj_m_advice_zyb.
        /// </summary>
        public void Ins_zj_m_advice_ZYB(int p_advice_type_id, int p_create_by, int p_use_state_id, int p_item_id, string p_familiar_check_result,string p_advicename, string p_advice, string p_memo, string p_key, ref string errString ,int workID)
        {
            string strSeq = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            parms.Add("p_create_by", workID, DbType.Int32);
            parms.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            parms.Add("p_item_id", p_item_id, DbType.Int32);
            parms.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            parms.Add("p_advicename",p_advicename, DbType.String);
            parms.Add("p_advice", p_advice, DbType.String);
            parms.Add("p_memo", p_memo, DbType.String);
            parms.Add("p_key", p_key, DbType.String);
            parms.Add("p_flag", strSeq, DbType.String);
            ((QueryParameter)parms["p_flag"]).Direction = ParameterDirection.Output;
            ((QueryParameter)parms["p_flag"]).Size = 100;
            this.oda.Open();
            int ret = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_zj_m_advice_zyb", parms);
            // A non-"0" flag from ins_zj_m_advice_zyb goes through the same message lookup as the
            // other writes.
            strSeq = parms["p_flag"].Value.ToString();
            this.oda.Close();
            if (strSeq != "0")
            {
                QueryParameterCollection parmslog = new QueryParameterCollection();
                parmslog.Add("p_error_code", strSeq, DbType.String);
                parmslog.Add("p_error_String", errString, DbType.String);
                parmslog.Add("p_worker_id", workID, DbType.Int32);
                ((QueryParameter)parmslog["p_error_String"]).Direction = ParameterDirection.Output;
                ((QueryParameter)parmslog["p_error_String"]).Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmslog);
                this.oda.Close();
                errString = parmslog["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Same parameters as the advice-name overload, sent to ins_zj_m_advice_person200117. The
        /// creator is again bound from `workID`.
        /// </summary>
        public void Ins_zj_m_advice_P(int p_advice_type_id, int p_create_by, int p_use_state_id, int p_item_id, string p_familiar_check_result,string p_advicename, string p_advice, string p_memo, string p_key, ref string errString, int workID)
        {
            string strSeq = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            parms.Add("p_create_by", workID, DbType.Int32);
            parms.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            parms.Add("p_item_id", p_item_id, DbType.Int32);
            parms.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            parms.Add("p_advicename", p_advicename, DbType.String);
            parms.Add("p_advice", p_advice, DbType.String);
            parms.Add("p_memo", p_memo, DbType.String);
            parms.Add("p_key", p_key, DbType.String);
            parms.Add("p_flag", strSeq, DbType.String);
            ((QueryParameter)parms["p_flag"]).Direction = ParameterDirection.Output;
            ((QueryParameter)parms["p_flag"]).Size = 100;
            this.oda.Open();
            // The status code from this call decides whether the message lookup below runs.
            int ret = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_zj_m_advice_person200117", parms);
            strSeq = parms["p_flag"].Value.ToString();
            this.oda.Close();
            // Only a code other than "0" fills `errString`. A successful insert returns with the
            // caller's value unchanged.
            if (strSeq != "0")
            {
                QueryParameterCollection parmslog = new QueryParameterCollection();
                parmslog.Add("p_error_code", strSeq, DbType.String);
                parmslog.Add("p_error_String", errString, DbType.String);
                parmslog.Add("p_worker_id", workID, DbType.Int32);
                ((QueryParameter)parmslog["p_error_String"]).Direction = ParameterDirection.Output;
                ((QueryParameter)parmslog["p_error_String"]).Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmslog);
                this.oda.Close();
                // `errString` now holds the text the error procedure produced for this code, up to
                // 300 characters.
                errString = parmslog["p_error_String"].Value.ToString();
            }
        }
    }
}

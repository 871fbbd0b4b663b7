/*
 * Provides data access for the zj_m_diagnose table, which holds diagnosis results. Insert, UpDate
 * and Delete each call a stored procedure that returns a p_flag output, where "0" means success.
 * On any other flag, Insert and UpDate call c_error_get_string_and_ins_log with the worker ID to
 * fetch the error text into errString; Delete sets a fixed message instead. Each of these opens
 * the connection right before its procedure call and closes it right after. The read methods run
 * plain SELECTs of the same 18 columns and return the first DataTable. errString is left untouched
 * when an operation succeeds.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Zj_m_diagnoseBF
    {
        private OracleDataAccess oda;

        public Zj_m_diagnoseBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Sends creation fields only; no ID, modifier or place is passed. Nullable numeric fields
        /// become 0, so a null Countercheck_days is stored through the procedure as 0, while string
        /// fields go through as given.
        /// </summary>
        public void Insert(Zj_m_diagnoseBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
			
			param.Add("p_create_by", bean.Create_by, DbType.Int32);
			param.Add("p_use_state_id", bean.Use_state_id==null ? 0 : bean.Use_state_id, DbType.Int32);
			param.Add("p_diagnose_result", bean.Diagnose_result, DbType.String);
			param.Add("p_memo", bean.Memo, DbType.String);
			param.Add("p_key", bean.Key, DbType.String);
			param.Add("p_is_show", bean.Is_show==null ? 0 : bean.Is_show, DbType.Int32);
			param.Add("p_is_defalt_show", bean.Is_defalt_show==null ? 0 : bean.Is_defalt_show, DbType.Int32);
			param.Add("p_direction_medicine", bean.Direction_medicine, DbType.String);
			param.Add("p_is_countercheck",bean.Is_countercheck==null?0: bean.Is_countercheck, DbType.Int32);
			param.Add("p_countercheck_days", bean.Countercheck_days==null ? 0 : bean.Countercheck_days, DbType.Int32);
			param.Add("p_countercheck_content", bean.Countercheck_content, DbType.String);

            // The flag starts as "0" and is switched to an output so the procedure can overwrite
            // it with its result code.
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_m_diagnose", param);
            // The output value is read after the command runs but before Close.
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // A second parameter set is built for the error lookup, keyed by the flag value
                // and the worker ID.
                QueryParameterCollection param2 = new QueryParameterCollection();
                param2.Add("p_error_code", flag, DbType.String);
                param2.Add("p_error_String", errString, DbType.String);
                param2.Add("p_worker_id", workID, DbType.Int32);
                param2["p_error_String"].Direction = ParameterDirection.Output;
                // The error text output is limited to 300 characters.
                param2["p_error_String"].Size = 300;
                oda.Open();
                int ret2 = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", param2);
                oda.Close();
                // errString receives the looked-up text, replacing whatever the caller passed in.
                errString = param2["p_error_String"].Value.ToString();
            }
        }

        public void UpDate(Zj_m_diagnoseBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
			
			// The row to change is chosen by M_diagnose_id. Unlike Insert, this passes Modify_by
			// and Place (null becomes 0) and leaves out Create_by.
			param.Add("p_m_diagnose_id", bean.M_diagnose_id, DbType.Int32);
			param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
			param.Add("p_use_state_id", bean.Use_state_id==null? 0  : bean.Use_state_id, DbType.Int32);
			param.Add("p_diagnose_result", bean.Diagnose_result, DbType.String);
			param.Add("p_memo", bean.Memo, DbType.String);
			param.Add("p_place", bean.Place==null ? 0 : bean.Place, DbType.Int32);
			param.Add("p_key", bean.Key, DbType.String);
			param.Add("p_is_show", bean.Is_show==null ? 0 : bean.Is_show, DbType.Int32);
			param.Add("p_is_defalt_show", bean.Is_defalt_show==null ? 0 : bean.Is_defalt_show, DbType.Int32);
			param.Add("p_direction_medicine", bean.Direction_medicine, DbType.String);
			param.Add("p_is_countercheck", bean.Is_countercheck==null ? 0 : bean.Is_countercheck, DbType.Int32);
			param.Add("p_countercheck_days", bean.Countercheck_days==null ? 0 : bean.Countercheck_days, DbType.Int32);
			param.Add("p_countercheck_content", bean.Countercheck_content, DbType.String);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_m_diagnose", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection param2 = new QueryParameterCollection();
                param2.Add("p_error_code", flag, DbType.String);
                param2.Add("p_error_String", errString, DbType.String);
                param2.Add("p_worker_id", workID, DbType.Int32);
                param2["p_error_String"].Direction = ParameterDirection.Output;
                param2["p_error_String"].Size = 300;
                oda.Open();
                int ret2 = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", param2);
                oda.Close();
                errString = param2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Takes no worker ID, so a failed delete writes no log and never calls the error-lookup
        /// procedure.
        /// </summary>
        public void Delete(int m_diagnose_id, ref string errString)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_m_diagnose_id", m_diagnose_id, DbType.Int32);
            
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_m_diagnose", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // Any non-"0" flag gives this one fixed message, whatever code the procedure
                // returned.
                errString = "删除失败！";
            }
        }

        public DataTable GetAll()
        {
            // Returns every row with no filter, in the order the database gives.
            string sql = "select  M_DIAGNOSE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DIAGNOSE_RESULT , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME , DIRECTION_MEDICINE , IS_COUNTERCHECK , COUNTERCHECK_DAYS , COUNTERCHECK_CONTENT from zj_m_diagnose";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);

            return ds.Tables[0];
        }

        public DataTable GetDateByID(int m_diagnose_id)
        {
            // The integer ID is inserted into the SQL text directly, so the query matches exactly
            // one M_DIAGNOSE_ID value.
            string sql = "select  M_DIAGNOSE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DIAGNOSE_RESULT , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME , DIRECTION_MEDICINE , IS_COUNTERCHECK , COUNTERCHECK_DAYS , COUNTERCHECK_CONTENT from zj_m_diagnose where M_DIAGNOSE_ID = " + m_diagnose_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByPym(string pym)
        {
            string sql = "select  M_DIAGNOSE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DIAGNOSE_RESULT , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME , DIRECTION_MEDICINE , IS_COUNTERCHECK , COUNTERCHECK_DAYS , COUNTERCHECK_CONTENT from zj_m_diagnose where pym like:pym ";
            QueryParameterCollection param = new QueryParameterCollection();
            // The input is upper-cased and wrapped in wildcards; for example, "gx" becomes "%GX%"
            // and matches any PYM that contains GX anywhere.
            param.Add("pym", "%"+pym.ToUpper()+"%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            // Returns the first table, which is empty when no PYM matches.
            return ds.Tables[0];
        }

    }
}

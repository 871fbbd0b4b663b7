/*
 * Writes Tt_ill_reason_mBE beans through the ins_, upd_ and del_tt_ill_reason_m stored procedures
 * and reads rows from the v_tt_ill_reason_m view. The constructor creates three collaborators that
 * live as long as the object. oda runs the procedures, errBF turns a p_flag other than "0" into
 * text in errString, and query runs the read SQL. Writes share one sequence: build parameters,
 * open, execute, read the flag and close. Reads only build SQL text and hand it to query.GetTable.
 */
using System;
using System.Linq;
using CheckUpBE;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tt_ill_reason_mBF
    {
        /// <summary>
        /// Used only by the write methods, which open and close it around each procedure call.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// One ErrorBF is kept for the object's lifetime and reused on every failing write, rather
        /// than being created per call.
        /// </summary>
        private ErrorBF errBF; //错误信息类
        /// <summary>
        /// Reads go through this object's GetTable with SQL text instead of through oda.
        /// </summary>
        private QueryBF query;

        public Tt_ill_reason_mBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        public void Insert(Tt_ill_reason_mBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();

            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            // Insert sends no use_state_id or place; those are sent only by UpDate.
            param.Add("p_ill_name", bean.Ill_name, DbType.String);
            param.Add("p_reason", bean.Reason, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flagString, DbType.String);
           
            // Output direction lets the procedure return its status code, with room for up to 100
            // characters.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tt_ill_reason_m", param);

            // The flag value is only present after ExecuteNonQuery, so it is read here, before
            // Close.
            flagString = param["p_flag"].Value.ToString();

            oda.Close();

            // Only a non-"0" flag changes errString; on success the caller's value stays as it
            // was.
            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public void UpDate(Tt_ill_reason_mBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // The id chooses which row the procedure changes; the other values replace that row's
            // fields.
            param.Add("p_ill_reason_m_id", bean.Ill_reason_m_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32); 
            param.Add("p_ill_name", bean.Ill_name, DbType.String);
            param.Add("p_reason", bean.Reason, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tt_ill_reason_m", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }

        }

        public void Delete(Tt_ill_reason_mBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Delete sends only the id; the rest of the bean is not used.
            param.Add("p_ill_reason_m_id", bean.Ill_reason_m_id, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_tt_ill_reason_m", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }

        }

        public DataTable GetAll()
        {
            // Returns every row of the view, including the use_state_name, create_by_name and
            // modify_by_name columns that the writes never send.
            string strSql = "select  ill_reason_m_id , create_by , modify_by , use_state_id , ill_name , reason , place , memo , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_tt_ill_reason_m";

            return query.GetTable(strSql);
        }

        public DataTable GetDateByID(int ill_reason_m_id)
        {
            // The int is concatenated into the SQL, so 5 gives "... where ill_reason_m_id = 5"; an
            // unknown id yields no rows.
            string strSql = "select  ill_reason_m_id , create_by , modify_by , use_state_id , ill_name , reason , place , memo , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_tt_ill_reason_m where ill_reason_m_id = " + ill_reason_m_id;
            return query.GetTable(strSql);
        }
    }
}

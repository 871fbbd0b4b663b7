/*
 * Writes Tt_ill_sum_mBE beans through the ins_, upd_ and del_tt_ill_sum_m stored procedures and
 * reads rows from the v_tt_ill_sum_m view. Each row carries an ill_sum_m_type_id, the id that
 * Tt_ill_sum_m_typeBF manages, and GetDateByTypeID lists the rows for one such id. The write
 * methods build parameters, open oda, execute, read the output p_flag and close. errBF turns a
 * flag other than "0" into errString. The read methods pass SQL text to query.GetTable.
 */
using System;
using System.Linq;
using CheckUpBE;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tt_ill_sum_mBF
    {
        /// <summary>
        /// Used by the three writes only, each of which opens and closes it around its call.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// Kept for the object's lifetime and reused on every failing write.
        /// </summary>
        private ErrorBF errBF; //错误信息类
        /// <summary>
        /// Reads use this object's GetTable with plain SQL text, not oda.
        /// </summary>
        private QueryBF query;

        public Tt_ill_sum_mBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        public void Insert(Tt_ill_sum_mBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();

            param.Add("p_create_by", bean.Create_by, DbType.Int32);

            // The type id is sent on insert and on update, which ties the row to one type.
            param.Add("p_ill_sum_m_type_id", bean.Ill_sum_m_type_id, DbType.Int32);
            param.Add("p_content", bean.Content, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flagString, DbType.String);
           
            // Output direction lets the procedure return its status code, with room for up to 100
            // characters.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tt_ill_sum_m", param);

            // The output value exists only after ExecuteNonQuery, so the read follows the call and
            // comes before Close.
            flagString = param["p_flag"].Value.ToString();

            oda.Close();

            // A "0" flag leaves errString untouched; any other code is looked up with workID.
            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public void UpDate(Tt_ill_sum_mBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Update picks the row by ill_sum_m_id; use_state_id and place are sent only here.
            param.Add("p_ill_sum_m_id", bean.Ill_sum_m_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_ill_sum_m_type_id", bean.Ill_sum_m_type_id, DbType.Int32);
            param.Add("p_content", bean.Content, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tt_ill_sum_m", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }

        }

        public void Delete(Tt_ill_sum_mBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Delete sends only the id.
            param.Add("p_ill_sum_m_id", bean.Ill_sum_m_id, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_tt_ill_sum_m", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }

        }

        public DataTable GetAll()
        {
            // Returns every row of the view with thirteen columns, including the name columns that
            // the writes do not send.
            string strSql = "select  ill_sum_m_id , create_by , modify_by , use_state_id , ill_sum_m_type_id ,  content , place , memo , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_tt_ill_sum_m";

            return query.GetTable(strSql);
        }

        public DataTable GetDateByID(int ill_sum_m_id)
        {
            // The int is concatenated into the SQL, so 9 gives "... where ill_sum_m_id = 9"; an
            // unknown id yields no rows.
            string strSql = "select  ill_sum_m_id , create_by , modify_by , use_state_id , ill_sum_m_type_id ,  content , place , memo , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_tt_ill_sum_m where ill_sum_m_id = " + ill_sum_m_id;
            return query.GetTable(strSql);
        }

        public DataTable GetDateByTypeID(int ill_sum_m_type_id)
        {
            // This select also lists a type column, so the table has one more column than
            // GetAll's; for example 3 returns every row whose ill_sum_m_type_id is 3, possibly
            // none.
            string strSql = "select  ill_sum_m_id , create_by , modify_by , use_state_id , ill_sum_m_type_id , type , content , place , memo , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_tt_ill_sum_m where ill_sum_m_type_id = " + ill_sum_m_type_id;
            return query.GetTable(strSql);
        }
    }
}

/*
 * Writes Tt_ill_sum_m_typeBE beans through the ins_, upd_ and del_tt_ill_sum_m_type stored
 * procedures and reads rows from the v_tt_ill_sum_m_type view. The type ids kept here are the
 * values that Tt_ill_sum_mBF stores in ill_sum_m_type_id. Each write builds parameters, opens oda,
 * executes, reads the output p_flag and closes. errBF turns a flag other than "0" into errString
 * for workID. Reads pass SQL text to query.GetTable.
 */
using System;
using System.Linq;
using CheckUpBE;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tt_ill_sum_m_typeBF
    {
        /// <summary>
        /// Used only by the writes, which open and close it around each procedure call.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// Kept for the object's lifetime and reused each time a write returns a non-"0" flag.
        /// </summary>
        private ErrorBF errBF; //错误信息类
        /// <summary>
        /// The reads run through this object's GetTable rather than through oda.
        /// </summary>
        private QueryBF query;

        public Tt_ill_sum_m_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        public void Insert(Tt_ill_sum_m_typeBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            // Unlike the other Insert methods, this one sends modify_by along with create_by, plus
            // key and is_defalt_show; pym and is_show are sent only by UpDate.
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_ill_sum_m_type_name", bean.Ill_sum_m_type_name, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);

            // Output direction lets the procedure return its status code, with room for up to 100
            // characters.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tt_ill_sum_m_type", param);

            // The flag is filled in only by ExecuteNonQuery, so it is read here, before Close.
            flagString = param["p_flag"].Value.ToString();

            oda.Close();

            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }
        }

        public void UpDate(Tt_ill_sum_m_typeBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Update picks the row by ill_sum_m_type_id; use_state_id and place are sent only
            // here.
            param.Add("p_ill_sum_m_type_id", bean.Ill_sum_m_type_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_ill_sum_m_type_name", bean.Ill_sum_m_type_name, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            // pym and is_show appear only in Update, so a newly inserted row gets whatever values
            // the procedure gives them.
            param.Add("p_pym", bean.Pym, DbType.String);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tt_ill_sum_m_type", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }

        }

        public void Delete(Tt_ill_sum_m_typeBE bean, ref string errString, int workID)
        {
            string flagString = "0";

            QueryParameterCollection param = new QueryParameterCollection();
            // Delete sends only the type id.
            param.Add("p_ill_sum_m_type_id", bean.Ill_sum_m_type_id, DbType.Int32);
            param.Add("p_flag", flagString, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_tt_ill_sum_m_type", param);

            flagString = param["p_flag"].Value.ToString();
            oda.Close();

            if (flagString != "0")
            {
                errBF.GetErrStrByCode(flagString.ToString(), ref errString, workID);
            }

        }

        public DataTable GetAll()
        {
            // The select lists key, pym, is_show, is_defalt_show and can_del, but no create_time
            // column; can_del is read here and never sent by any write.
            string strSql = "select  ill_sum_m_type_id , create_by , modify_by , use_state_id , ill_sum_m_type_name , place , memo , key , pym , is_show , is_defalt_show , can_del , modify_time,use_state_name,create_by_name,modify_by_name  from v_tt_ill_sum_m_type";

            return query.GetTable(strSql);
        }

        public DataTable GetDateByID(int ill_sum_m_type_id)
        {
            // The int is concatenated into the SQL, so 2 gives "... where ill_sum_m_type_id = 2";
            // an unknown id yields no rows.
            string strSql = "select  ill_sum_m_type_id , create_by , modify_by , use_state_id , ill_sum_m_type_name , place , memo , key , pym , is_show , is_defalt_show , can_del , modify_time,use_state_name,create_by_name,modify_by_name  from v_tt_ill_sum_m_type where ill_sum_m_type_id = " + ill_sum_m_type_id;
            return query.GetTable(strSql);
        }
    }
}

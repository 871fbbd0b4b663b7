/*
 * Maintains tj_record_type records in Oracle. Insert, UpDate and Delete map a Tj_record_typeBE
 * bean onto named parameters and call the matching stored procedure. Each procedure reports
 * through the string output p_flag, where "0" is success; any other code is given to ErrorBF
 * together with the caller's errString and workID. GetAll and GetDateByID read the
 * v_tj_record_type view through QueryBF, and UpDatePlace rewrites place and modify_by with direct
 * SQL. The write methods share one OracleDataAccess that they open and close around each command.
 */
using System;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;

namespace CheckUpBF
{
    public class Tj_record_typeBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;
        public Tj_record_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// The row count r is discarded, so ins_tj_record_type signals problems only through
        /// p_flag.
        /// </summary>
        public void Insert(Tj_record_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_create_by", bean.Create_by, DbType.Int32);
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_record_type_name", bean.Record_type_name, DbType.String);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_key", bean.Key, DbType.String);
            p.Add("p_can_del", bean.Can_del, DbType.Int32);
            p.Add("p_is_show", bean.Is_show, DbType.Int32);
            p.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_record_type", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// All editable columns, including the name and can_del, are sent to upd_tj_record_type,
        /// keyed by p_record_type_id.
        /// </summary>
        public void UpDate(Tj_record_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_record_type_id", bean.Record_type_id, DbType.Int32);
            p.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            p.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            p.Add("p_record_type_name", bean.Record_type_name, DbType.String);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_place", bean.Place, DbType.Int32);
            p.Add("p_key", bean.Key, DbType.String);
            p.Add("p_can_del", bean.Can_del, DbType.Int32);
            p.Add("p_is_show", bean.Is_show, DbType.Int32);
            p.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_record_type", p);
            // Taken from the output parameter before Close, then compared as text against "0".
            flag = p["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// Only Record_type_id is read from the bean. A non-zero p_flag from del_tj_record_type
        /// means the row was not removed, and errString is set through errBF.
        /// </summary>
        public void Delete(Tj_record_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_record_type_id", bean.Record_type_id, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_record_type", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        public DataTable GetAll()
        {
            // The view returns the ids together with the name columns use_state_name,
            // create_by_name and modify_by_name.
            string commString = "select  record_type_id , create_by , modify_by , use_state_id , record_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_tj_record_type";

            return query.GetTable(commString);
        }

        /// <summary>
        /// The int id is appended as text, so 15 yields ... where record_type_id = 15. An id with
        /// no row matches nothing.
        /// </summary>
        public DataTable GetDateByID(int record_type_id)
        {
            string commString = "select  record_type_id , create_by , modify_by , use_state_id , record_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_tj_record_type where record_type_id = " + record_type_id;
            return query.GetTable(commString);
        }

        /// <summary>
        /// Example: id 10, place 2 and workID 7 give update tj_record_type set place = 2, modify_by
        /// = 7 where record_type_id = 10. The method returns true only if exactly one row was
        /// affected.
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            string commString = "update tj_record_type set place = " + place + ", modify_by = " + workID + " where record_type_id  = " + id;

            oda.Open();
            int r = oda.ExecuteNonQuery(commString);
            oda.Close();
            if (r == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

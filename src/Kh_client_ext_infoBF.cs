/*
 * Reads and writes client extra-information entries, each tied to a client by cid and classified
 * by info_type_id. Insert, UpDate and Delete call the ins_, upd_ and del_kh_client_ext_info
 * procedures and read their p_flag output. On any value other than "0", they hand that code and
 * workID to ErrorBF so the caller's errString can be set. Reads select a fixed column list through
 * QueryBF, unfiltered, by entry id or by cid. UpDatePlace writes the sort position straight into
 * kh_client_ext_info and reports whether exactly one row changed.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    /// <summary>
    /// Data access for client extra information. It reads from v_fendavio_client_ext_info.
    /// </summary>
    public class Kh_client_ext_infoBF
    {
        /// <summary>
        /// Shared connection wrapper; every write opens it just before its command and closes it
        /// afterwards.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        public Kh_client_ext_infoBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        public void Insert(Kh_client_ext_infoBE bean, ref string errString, int workID)
        {
            // Overwritten by the procedure's output; "0" means success, and anything else is an
            // error code.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_info_type_id", bean.Info_type_id,DbType.Int32);
            param.Add("p_cid", bean.Cid,DbType.Int32);
            param.Add("p_create_by", bean.Create_by,DbType.Int32);
            param.Add("p_ext_info_content",bean.Ext_info_content,DbType.String);
            param.Add("p_memo",bean.Memo,DbType.String);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            // Output string parameters need an explicit size; 100 characters is the room given for
            // the returned code.
            param["p_flag"].Size = 100;

            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client_ext_info", param);
            // Fetch the code only after ExecuteNonQuery, since the output value is filled when the
            // procedure runs.
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // ErrorBF receives the code, the worker id and errString by reference; errString
                // is left as passed when the code is "0".
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public void UpDate(Kh_client_ext_infoBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            // Identifies the entry by Client_ext_info_id and, unlike Insert, also sends Place;
            // Create_by is not sent.
            param.Add("p_client_ext_info_id",bean.Client_ext_info_id,DbType.Int32);
            param.Add("p_info_type_id",bean.Info_type_id,DbType.Int32);
            param.Add("p_cid",bean.Cid,DbType.Int32);
            param.Add("p_modify_by",  bean.Modify_by,DbType.String);
            param.Add("p_ext_info_content",bean.Ext_info_content,DbType.String);
            param.Add("p_place",bean.Place,DbType.Int32);
            param.Add("p_memo",bean.Memo,DbType.String);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_client_ext_info", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// 删除记录
        /// </summary>
        public void Delete(Kh_client_ext_infoBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            // Only the entry id goes in; the outcome comes back through p_flag as in Insert.
            param.Add("p_client_ext_info_id",bean.Client_ext_info_id,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_client_ext_info", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 得到全部记录
        /// </summary>
        public DataTable GetAll()
        {
            string strSql = @"select  client_ext_info_id , cid , create_time , modify_time , ext_info_content , info_type_name , create_by_name , modify_by_name , place , memo , use_state_id , use_state_name , info_type_id from v_fendavio_client_ext_info";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据id得到一条记录
        /// </summary>
        public DataTable GetDateByID(int client_ext_info_id)
        {
            string strSql = "select  client_ext_info_id , cid , create_time , modify_time , ext_info_content , info_type_name , create_by_name , modify_by_name , place , memo , use_state_id , use_state_name , info_type_id from v_fendavio_client_ext_info where client_ext_info_id = " + client_ext_info_id;
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据cid得到一组扩展信息
        /// </summary>
        public DataTable GetDateByCid(int cid)
        {
            // All entries for one client, with the same columns as GetAll; no ordering is
            // requested, so place is returned but not applied.
            string strSql = "select  client_ext_info_id , cid , create_time , modify_time , ext_info_content , info_type_name , create_by_name , modify_by_name , place , memo , use_state_id , use_state_name , info_type_id from v_fendavio_client_ext_info where cid = " + cid;
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 无条件排序功能 
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Sets the position and stamps workID as modifier on one row, in a single statement
            // against the base table rather than the view.
            string strSql = "update kh_client_ext_info set place = " + place + ", modify_by = " + workID + " where client_ext_info_id  = " + id;

            oda.Open();
            int rows = oda.ExecuteNonQuery(strSql);
            oda.Close();
            // Exactly one changed row yields true; a missing id (0 rows) or an id matching several
            // rows yields false.
            if (rows == 1)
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

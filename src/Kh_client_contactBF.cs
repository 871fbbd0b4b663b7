/*
 * Reads and writes a client's contact entries. Insert, UpDate, UpDateNew and Delete call Oracle
 * stored procedures that report a status code in an output parameter. The read methods build
 * SELECT text against the v_kh_client_contact view and pass it to QueryBF.GetTable. All writes
 * share one connection object held in a field, and each write opens it, runs one command and
 * closes it. Any status other than "0" is handed to ErrorBF.GetErrStrByCode with the caller's
 * errString. Place reordering and the bulk delete of default-shown contacts use plain update and
 * delete statements instead of procedures.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Kh_client_contactBF
    {
        /// <summary>
        /// One connection wrapper reused by every write method; each method opens it right before
        /// its command and closes it after.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        /// <summary>
        /// Receives the SELECT text of every read method and returns a DataTable.
        /// </summary>
        QueryBF query;
        public Kh_client_contactBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        public void Insert(Kh_client_contactBE bean, ref string errString, int workID)
        {
            // Start value of the output flag; the procedure overwrites it, and "0" is the only
            // value treated as success.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_contact_type_id", bean.Contact_type_id,DbType.Int32);
            param.Add("p_cid", bean.Cid,DbType.Int32);
            param.Add("p_create_by", bean.Create_by,DbType.Int32);
            param.Add("p_content",bean.Content,DbType.String);
            param.Add("p_memo",bean.Memo,DbType.String);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_IS_DEFALT_SHOW", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            // p_flag is the procedure's status channel; an output string parameter needs a buffer
            // size, here 100 characters.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client_contact", param);
            // Read the status after the procedure has run; e.g. a returned "0" skips the error
            // lookup below, and any other code is passed on.
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // The code and the worker id go to ErrorBF, which receives the caller's errString
                // by reference.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public void UpDate(Kh_client_contactBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            // Unlike Insert, the row is picked by Client_contact_id and Place is sent as well;
            // Create_by is not passed.
            param.Add("p_client_contact_id",bean.Client_contact_id,DbType.Int32);
            param.Add("p_contact_type_id", bean.Contact_type_id,DbType.Int32);
            param.Add("p_cid", bean.Cid,DbType.Int32);
            param.Add("p_modify_by",  bean.Modify_by,DbType.Int32);
            param.Add("p_content",bean.Content,DbType.String);
            param.Add("p_place",bean.Place,DbType.Int32);
            param.Add("p_memo",bean.Memo,DbType.String);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_IS_DEFALT_SHOW", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_client_contact", param);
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
        public void Delete(Kh_client_contactBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            // Only the id is sent; the procedure reports its result through p_flag as in Insert.
            param.Add("p_client_contact_id",bean.Client_contact_id,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_client_contact", param);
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
            string strSql = @"select  client_contact_id , contact_type_id , contact_type_name, cid , create_by , modify_by , content , place , memo , use_state_id ,create_time, modify_time,use_state_name,create_by_name,modify_by_name from v_kh_client_contact";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据id得到一条记录
        /// </summary>
        public DataTable GetDateByID(int client_contact_id)
        {
            // Same columns as GetAll, narrowed to one client_contact_id.
            string strSql = "select  client_contact_id , contact_type_id ,contact_type_name, cid , create_by , modify_by , content , place , memo , use_state_id ,create_time, modify_time,use_state_name,create_by_name,modify_by_name from v_kh_client_contact where client_contact_id = " + client_contact_id;
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据cid得到一组联系方式
        /// </summary>
        public DataTable GetDateByCid(int cid)
        {
            // Unlike GetAll and GetDateByID, this query also returns is_defalt_show, so callers
            // can tell which contacts are shown by default.
            string strSql = "select  client_contact_id , contact_type_id ,contact_type_name, cid , create_by , modify_by , content , place , memo , use_state_id , create_time,modify_time,use_state_name,create_by_name,modify_by_name,is_defalt_show from v_kh_client_contact where cid = " + cid;
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 无条件排序功能 
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Writes the new position and records workID as the modifier in one statement.
            string strSql = "update kh_client_contact set place = " + place + ", modify_by = " + workID + " where client_contact_id  = " + id;

            oda.Open();
            int rows = oda.ExecuteNonQuery(strSql);
            oda.Close();
            // True only when exactly one row changed; e.g. an id that matches no row gives 0 rows
            // and false.
            if (rows == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// 专门用于客户默认显示的联系方式处理
        /// </summary>
        public DataTable GetDateForIsDefault(int cid)
        {
            // Reads the table itself rather than the view, and keeps only one client's
            // default-shown rows whose content is not null.
            string strSql = "select client_contact_id,contact_type_id,content,place from kh_client_contact where is_defalt_show =1 and content is not null  and cid= " + cid;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// Removes every default-shown contact of one type for one client; the affected row count
        /// is ignored and no status or error string is produced.
        /// </summary>
        public void Delete(int content_type_id,int cId)
        {
            string strSql = " delete kh_client_contact where is_defalt_show=1 and contact_type_id = " + content_type_id + " and cId= " + cId;
            oda.Open();
            int rows = oda.ExecuteNonQuery(strSql);
            oda.Close();
        }


        //新的更新方法
        public void UpDateNew(Kh_client_contactBE bean, ref string errString, int workID)
        {
            // Unlike UpDate, no p_client_contact_id or p_IS_DEFALT_SHOW is sent; which row
            // upd_kh_client_contact_New changes is left to that procedure.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_contact_type_id", bean.Contact_type_id, DbType.Int32);
            param.Add("p_cid", bean.Cid, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_content", bean.Content, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_client_contact_New", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
    }
}

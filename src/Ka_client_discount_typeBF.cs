/*
 * Manages client discount types, each holding a name and a Decimal discount value that
 * ka_client_class_disc rows refer to by client_discount_type_id. Writes go through the ins_, upd_
 * and del_ka_client_discount_type procedures on the shared connection, with an output p_flag whose
 * non-"0" value is turned into errString by ErrorBF using workID. Reads select from the view
 * v_ka_client_discount_type through QueryBF, either every row or one row by id. UpDatePlace
 * changes the sort position with plain SQL.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using CommonHelper;

namespace CheckUpBF
{
    public class Ka_client_discount_typeBF
    {
        /// <summary>
        /// Opened and closed around each write and around UpDatePlace.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        public Ka_client_discount_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 新增折扣类型信息
        /// </summary>
        public void Insert(Ka_client_discount_typeBE bean, ref string errString, int workID)
        {
            // Success is "0"; the procedure replaces this through the output parameter.
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_create_by", bean.Create_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_client_discount_type_name", bean.Client_discount_type_name, DbType.String);
            // Discount is sent as Decimal so fractional values keep their precision.
            para.Add("p_discount", bean.Discount, DbType.Decimal);
            para.Add("p_key", bean.Key, DbType.String);
            para.Add("p_is_show", bean.Is_show, DbType.Int32);
            para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            // A string output parameter needs a Size; 100 characters is reserved for the returned
            // status.
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ka_client_discount_type", para);

            // Read once the procedure has run, before the connection is closed.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // A non-"0" code goes with workID to ErrorBF, which receives errString by
                // reference; a "0" leaves errString as passed in.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 编辑折扣类型信息
        /// </summary>
        public void UpDate(Ka_client_discount_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // The row is identified by Client_discount_type_id; Modify_by and Place are sent in
            // place of Create_by.
            para.Add("p_client_discount_type_id", bean.Client_discount_type_id, DbType.Int32);
            para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_client_discount_type_name", bean.Client_discount_type_name, DbType.String);
            para.Add("p_discount", bean.Discount, DbType.Decimal);
            para.Add("p_place", bean.Place, DbType.Int32);
            para.Add("p_key", bean.Key, DbType.String);
            para.Add("p_is_show", bean.Is_show, DbType.Int32);
            para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ka_client_discount_type", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // Same error handling as Insert.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        /// <summary>
        /// 删除折扣类型信息
        /// </summary>
        public void Delete(Ka_client_discount_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Deletion sends only the id; a refusal returns as a non-"0" flag.
            para.Add("p_client_discount_type_id", bean.Client_discount_type_id, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_ka_client_discount_type", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 查询折扣类型信息
        /// </summary>
        public DataTable GetAll()
        {
            // Raw columns including discount, pym, key and can_del, unfiltered and unordered.
            string sql = @" select  client_discount_type_id , create_by , modify_by , use_state_id , client_discount_type_name , discount , place , pym , key ,can_del, is_show , is_defalt_show , create_time,modify_time , memo,use_state_name,create_by_name,modify_by_name from v_ka_client_discount_type";

            return query.GetTable(sql);
        }


        /// <summary>
        /// 根据ID查询折扣类型信息
        /// </summary>
        public DataTable GetDateByID(int client_discount_type_id)
        {
            // Same columns as GetAll, with the int id appended to the where clause, e.g. 7 gives
            // "where client_discount_type_id = 7".
            string sql = @" select  client_discount_type_id , create_by , modify_by , use_state_id , client_discount_type_name , discount , place , pym , key ,can_del, is_show , is_defalt_show ,create_time, modify_time , memo,use_state_name,create_by_name,modify_by_name from v_ka_client_discount_type  where client_discount_type_id = " + client_discount_type_id;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 修改位置
        /// </summary>
        /// <param name="id">当前栏目Id</param>
        /// <param name="place">当前位置</param>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Updates the base table ka_client_discount_type directly, storing workID as
            // modify_by; no flag is read.
            string sql = @"update ka_client_discount_type set place = " + place + ", modify_by = "+ workID+"  where client_discount_type_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when ExecuteNonQuery returns 1; an id with no match gives false.
            if (result == 1)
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

/*
 * Manages client class types, which client class records point to through client_class_type_id.
 * Inserts, updates and deletes run through the ins_, upd_ and del_ka_client_class_type procedures;
 * each reads an output p_flag and passes any value other than "0" to ErrorBF with workID to fill
 * errString. Reads select from the view v_ka_client_class_type through QueryBF. GetAll and
 * GetDateByID return the same column list, the second filtered to one id, and UpDatePlace changes
 * the sort position with a direct update.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using CommonHelper;

namespace CheckUpBF
{
    public class Ka_client_class_typeBF
    {
        /// <summary>
        /// Each write opens this shared object before executing and closes it afterwards.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        public Ka_client_class_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 新增等级类型信息
        /// </summary>
        public void Insert(Ka_client_class_typeBE bean, ref string errString, int workID)
        {
            // "0" is treated as success by the check below; the procedure overwrites it through
            // p_flag.
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_create_by", bean.Create_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            // The type name is taken from bean.Client_class_name and sent as
            // p_client_class_type_name.
            para.Add("p_client_class_type_name", bean.Client_class_name, DbType.String);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_key", bean.Key, DbType.String);
            para.Add("p_can_del", bean.Can_del, DbType.Int32);
            // Is_show and Is_defalt_show go as Int32 flags.
            para.Add("p_is_show", bean.Is_show, DbType.Int32);
            para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            // A string output parameter needs a Size; this gives the returned status up to 100
            // characters.
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ka_client_class_type", para);

            // Read after the procedure has run and before Close.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // A non-"0" code goes with workID to ErrorBF, which gets errString by reference;
                // on "0" errString is not touched.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }


        }
        /// <summary>
        /// 编辑等级类型信息
        /// </summary>
        public void UpDate(Ka_client_class_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Updates identify the row by Client_class_type_id and add Modify_by and Place; here
            // the name goes as p_client_class_name, not as p_client_class_type_name as in Insert.
            para.Add("p_client_class_type_id", bean.Client_class_type_id, DbType.Int32);
            para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_client_class_name", bean.Client_class_name, DbType.String);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_place", bean.Place, DbType.Int32);
            para.Add("p_key", bean.Key, DbType.String);
            para.Add("p_can_del", bean.Can_del, DbType.Int32);
            para.Add("p_is_show", bean.Is_show, DbType.Int32);
            para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ka_client_class_type", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        /// <summary>
        /// 删除等级类型信息
        /// </summary>
        public void Delete(Ka_client_class_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Only the id is sent; any refusal comes back through p_flag and is handled as in
            // Insert.
            para.Add("p_client_class_type_id", bean.Client_class_type_id, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_ka_client_class_type", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 查询等级类型信息
        /// </summary>
        public DataTable GetAll()
        {
            // Raw columns including pym, key and both show flags; no filter or ordering.
            string sql = @" select  client_class_type_id , create_by , modify_by , use_state_id , client_class_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , use_state_name , create_by_name , modify_by_name from v_ka_client_class_type";

            return query.GetTable(sql);
        }


        /// <summary>
        /// 根据ID查询等级类型信息
        /// </summary>
        public DataTable GetDateByID(int client_class_type_id)
        {
            // Same columns as GetAll, filtered by the int id appended to the where clause, e.g. 3
            // gives "where client_class_type_id = 3".
            string sql = @" select  client_class_type_id , create_by , modify_by , use_state_id , client_class_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , use_state_name , create_by_name , modify_by_name from v_ka_client_class_type where client_class_type_id = " + client_class_type_id;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 修改位置
        /// </summary>
        /// <param name="id">当前栏目Id</param>
        /// <param name="place">当前位置</param>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // A direct update of ka_client_class_type sets the position and records workID as
            // modify_by, without p_flag or ErrorBF.
            string sql = @"update ka_client_class_type set place = " + place + ", modify_by = "+ workID +" where client_class_type_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when ExecuteNonQuery returns 1; any other count gives false.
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

/*
 * Manages the nation-type lookup list: named entries with a key, flags for default display,
 * visibility and deletability, and a sort position. Writes call the ins_, upd_ and
 * del_kh_nation_type procedures and read a status code from the p_flag output. Any code other than
 * "0" is passed with workID to ErrorBF together with the caller's errString. Reads select from
 * v_kh_nation_type through QueryBF, and UpDatePlace changes the position directly in
 * kh_nation_type.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Kh_nation_typeBF
    {
        /// <summary>
        /// Shared by the write methods, each of which opens it just before executing and closes it
        /// afterwards.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        public Kh_nation_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        public void Insert(Kh_nation_typeBE bean, ref string errString, int workID)
        {
            // Overwritten by the procedure's output; "0" means success.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_create_by", bean.Create_by,DbType.Int32);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_nation_type_name",bean.Nation_type_name,DbType.String);
            param.Add("p_memo",bean.Memo,DbType.String);
            // Place is not sent on insert; it is only set through UpDate or UpDatePlace.
            param.Add("p_key",bean.Key,DbType.String);
            param.Add("p_is_defalt_show",bean.Is_defalt_show,DbType.Int32);
            param.Add("p_is_show",bean.Is_show,DbType.Int32);
            param.Add("p_can_del",bean.Can_del,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            // Output string parameters need an explicit size; 100 characters holds the returned
            // code.
            param["p_flag"].Size = 100;

            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_nation_type", param);
            // Read after the procedure has run, since only then does the output parameter carry
            // its value.
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // ErrorBF resolves non-zero codes and gets errString by reference; on "0",
                // errString keeps the caller's value.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public void UpDate(Kh_nation_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_nation_type_id",bean.Nation_type_id,DbType.Int32);
            param.Add("p_modify_by",  bean.Modify_by,DbType.Int32);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_nation_type_name",bean.Nation_type_name,DbType.String);
            param.Add("p_memo",bean.Memo,DbType.String);
            // Unlike the marriage-type update, no Pym value is sent here, although the view
            // returns a pym column.
            param.Add("p_place",bean.Place,DbType.Int32);
            param.Add("p_key",bean.Key,DbType.String);
            param.Add("p_is_defalt_show",bean.Is_defalt_show,DbType.Int32);
            param.Add("p_is_show",bean.Is_show,DbType.Int32);
            param.Add("p_can_del",bean.Can_del,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_nation_type", param);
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
        public void Delete(Kh_nation_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            // Only the id is sent; the result code returns through p_flag.
            param.Add("p_nation_type_id",bean.Nation_type_id,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_nation_type", param);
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
            // Returns the raw state and user ids along with use_state_name, create_by_name and
            // modify_by_name.
            string strSql = @"select  nation_type_id , create_by , modify_by , use_state_id , nation_type_name , memo , place , pym , key , create_time , modify_time , is_defalt_show , is_show , can_del,use_state_name,create_by_name,modify_by_name from v_kh_nation_type";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据id得到一条记录
        /// </summary>
        public DataTable GetDateByID(int nation_type_id)
        {
            // Same columns as GetAll, narrowed to one nation_type_id.
            string strSql = "select  nation_type_id , create_by , modify_by , use_state_id , nation_type_name , memo , place , pym , key , create_time , modify_time , is_defalt_show , is_show , can_del,use_state_name,create_by_name,modify_by_name from v_kh_nation_type where nation_type_id = " + nation_type_id;
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 无条件排序功能 
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // One statement sets both the position and the modifier id on the base table.
            string strSql = "update kh_nation_type set place = " + place + ", modify_by = " + workID + " where nation_type_id  = " + id;

            oda.Open();
            int rows = oda.ExecuteNonQuery(strSql);
            oda.Close();
            // Only exactly one affected row counts as success; e.g. an id with no row gives 0 and
            // returns false.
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

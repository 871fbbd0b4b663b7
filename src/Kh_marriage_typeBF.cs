/*
 * Manages the marriage-type lookup list. Each entry has a name, a key, flags for default display,
 * visibility and deletability, and a sort position. Insert, UpDate and Delete go through the ins_,
 * upd_ and del_kh_marriage_type procedures, and their p_flag output decides whether ErrorBF is
 * asked to fill the caller's errString. GetAll and GetDateByID read the v_kh_marriage_type view
 * through QueryBF, and UpDatePlace writes a new position straight into kh_marriage_type.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Kh_marriage_typeBF
    {
        /// <summary>
        /// One connection wrapper for all writes, opened and closed around each single command.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        public Kh_marriage_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        public void Insert(Kh_marriage_typeBE bean, ref string errString, int workID)
        {
            // "0" is the only status treated as success once the procedure returns.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_create_by", bean.Create_by,DbType.Int32);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_marriage_type_name",bean.Marriage_type_name,DbType.String);
            param.Add("p_memo",bean.Memo,DbType.String);
            // Key and the three flags are passed as given; Place and Pym are not sent on insert,
            // only on update.
            param.Add("p_key",bean.Key,DbType.String);
            param.Add("p_is_defalt_show",bean.Is_defalt_show,DbType.Int32);
            param.Add("p_is_show",bean.Is_show,DbType.Int32);
            param.Add("p_can_del",bean.Can_del,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            // The output string needs a declared size; 100 characters is reserved for the status
            // code.
            param["p_flag"].Size = 100;

            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_marriage_type", param);
            // Valid only after ExecuteNonQuery has run the procedure.
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // Any non-zero code goes to ErrorBF with workID, and ErrorBF gets errString by
                // reference.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public void UpDate(Kh_marriage_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_marriage_type_id",bean.Marriage_type_id,DbType.Int32);
            param.Add("p_modify_by",  bean.Modify_by,DbType.Int32);
            param.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
            param.Add("p_marriage_type_name",bean.Marriage_type_name,DbType.String);
            param.Add("p_memo",bean.Memo,DbType.String);
            param.Add("p_place",bean.Place,DbType.Int32);
            // Pym appears only in this update, alongside Place; Create_by is not sent here.
            param.Add("p_pym",bean.Pym,DbType.String);
            param.Add("p_key",bean.Key,DbType.String);
            param.Add("p_is_defalt_show",bean.Is_defalt_show,DbType.Int32);
            param.Add("p_is_show",bean.Is_show,DbType.Int32);
            param.Add("p_can_del",bean.Can_del,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_marriage_type", param);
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
        public void Delete(Kh_marriage_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            // The type id alone selects the entry; the outcome returns in p_flag.
            param.Add("p_marriage_type_id",bean.Marriage_type_id,DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_marriage_type", param);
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
            // Returns pym, the three flags, and use_state_name, create_by_name and modify_by_name
            // next to the raw ids.
            string strSql = @"select  marriage_type_id , create_by , modify_by , use_state_id , marriage_type_name , memo , place , pym , key , create_time , modify_time , is_defalt_show , is_show , can_del , use_state_name , create_by_name , modify_by_name from v_kh_marriage_type";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据id得到一条记录
        /// </summary>
        public DataTable GetDateByID(int marriage_type_id)
        {
            // Same column list as GetAll, limited to one marriage_type_id.
            string strSql = "select  marriage_type_id , create_by , modify_by , use_state_id , marriage_type_name , memo , place , pym , key , create_time , modify_time , is_defalt_show , is_show , can_del , use_state_name , create_by_name , modify_by_name from v_kh_marriage_type where marriage_type_id = " + marriage_type_id;
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 无条件排序功能 
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Position and modifier id are set together on the base table in one statement.
            string strSql = "update kh_marriage_type set place = " + place + ", modify_by = " + workID + " where marriage_type_id  = " + id;

            oda.Open();
            int rows = oda.ExecuteNonQuery(strSql);
            oda.Close();
            // True only for exactly one updated row; e.g. an unknown id updates 0 rows and returns
            // false.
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

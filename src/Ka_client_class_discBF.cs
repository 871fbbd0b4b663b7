/*
 * Manages discount settings attached to a client class. Insert, UpDate and Delete pack a
 * Ka_client_class_discBE bean into parameters for one stored procedure each and read back an
 * output p_flag. Unlike the sibling classes, a flag other than "0" sets errString to a fixed
 * message (add, modify or delete failed) instead of looking up text by code. Reads query the view
 * v_ka_client_class_disc through QueryBF: GetAll returns raw columns sorted by place,
 * GetAllForShow returns display columns. UpDatePlace writes the base table ka_client_class_disc
 * directly.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using CommonHelper;

namespace CheckUpBF
{
    public class Ka_client_class_discBF
    {
        /// <summary>
        /// Used by every write and by UpDatePlace; each opens it before executing and closes it
        /// afterwards.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        public Ka_client_class_discBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 新增折扣信息
        /// </summary>
        public void Insert(Ka_client_class_discBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // The discount type id and client class id link this record to its two parent records.
            para.Add("p_client_discount_type_id", bean.Client_discount_type_id, DbType.Int32);
            para.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            para.Add("p_create_by", bean.Create_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_is_has_time", bean.Is_has_time, DbType.Int32);
            para.Add("p_is_has_year", bean.Is_has_year, DbType.Int32);
            // Start_time and End_time go to the procedure as strings, so they arrive in whatever
            // text format the bean holds.
            para.Add("p_start_time", bean.Start_time, DbType.String);
            para.Add("p_end_time", bean.End_time, DbType.String);
            // Score_coefficient is sent as Decimal so fractional values keep their precision.
            para.Add("p_score_coefficient", bean.Score_coefficient, DbType.Decimal);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            // A string output parameter needs a Size; 100 characters is the room left for the
            // returned status.
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ka_client_class_disc", para);

            // Read after execution, once the procedure has written it, and before Close.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // The code itself is not shown: every non-"0" flag gives this same text, and
                // errString is left untouched on success.
                errString = "添加失败！";
            }
        }
        /// <summary>
        /// 编辑折扣信息
        /// </summary>
        public void UpDate(Ka_client_class_discBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // The row is identified by Client_class_disc_id; Modify_by and Place replace
            // Create_by.
            para.Add("p_client_class_disc_id", bean.Client_class_disc_id, DbType.Int32);
            para.Add("p_client_discount_type_id", bean.Client_discount_type_id, DbType.Int32);
            para.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_place", bean.Place, DbType.Int32);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_is_has_time", bean.Is_has_time, DbType.Int32);
            para.Add("p_is_has_year", bean.Is_has_year, DbType.Int32);
            para.Add("p_start_time", bean.Start_time, DbType.String);
            para.Add("p_end_time", bean.End_time, DbType.String);
            para.Add("p_score_coefficient", bean.Score_coefficient, DbType.Decimal);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ka_client_class_disc", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // Same fixed-message rule as Insert, with the modify-failed text.
                errString = "修改失败！";
            }
        }
        /// <summary>
        /// 删除折扣信息
        /// </summary>
        public void Delete(Ka_client_class_discBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Only the id is needed to delete.
            para.Add("p_client_class_disc_id", bean.Client_class_disc_id, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_ka_client_class_disc", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // Any non-"0" flag gives the delete-failed text.
                errString = "删除失败！";
            }
        }
        /// <summary>
        /// 查询折扣信息
        /// </summary>
        public DataTable GetAll()
        {
            // Ordered by place, the value UpDatePlace writes, so a position change shows up in
            // this order.
            string sql = @" select  client_class_disc_id , client_discount_type_id , client_class_id , create_by , modify_by , use_state_id , place , memo , create_time , modify_time , is_has_time , is_has_year , start_time , end_time , score_coefficient , client_discount_type_name , class_name , client_class_type_id , client_class_type_name , use_state_name , modify_by_name , create_by_name from v_ka_client_class_disc  order by place ";

            return query.GetTable(sql);
        }


        /// <summary>
        /// 查询折扣信息
        /// </summary>
        public DataTable GetAllForShow()
        {
            // Selects the *_show columns instead of the raw is_has_time and is_has_year flags and
            // leaves out ids, giving a table for display; no ordering is applied.
            string sql = @" select  client_class_type_name , class_name , is_has_time_show  , is_has_year_show , start_time , end_time , client_discount_type_name, score_coefficient ,   create_time , modify_time , create_by_name, modify_by_name, use_state_name , memo  from v_ka_client_class_disc";

            return query.GetTable(sql);
        }
        /// <summary>
        /// 修改位置
        /// </summary>
        /// <param name="id">当前栏目Id</param>
        /// <param name="place">当前位置</param>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Unlike the procedure-based writes, this updates the base table directly and stores
            // workID as modify_by.
            string sql = @"update ka_client_class_disc  set place = " + place + ", modify_by = "+ workID +" where client_class_disc_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when ExecuteNonQuery returns 1, so an unknown id yields false rather than
            // an exception or error text.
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

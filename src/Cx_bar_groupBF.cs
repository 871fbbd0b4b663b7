/*
 * Maintains blood-collection bar groups. Insert, update and delete go through stored procedures
 * that return a status in the output parameter p_flag. "0" means success, and any other value is
 * handed to ErrorBF to fill the caller's errString. Reads come from the v_cx_bar_group view,
 * except GetIDAndName, which reads the cx_bar_group table. UpDatePlace writes the place column
 * directly and reports its outcome as a boolean.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using CommonAccess;

/// <summary>
/// 采血组BF
/// </summary>
namespace CheckUpBF
{
    public class Cx_bar_groupBF
    {
        /// <summary>
        /// Shared by all methods; the write methods open and close it around each call, while the
        /// read methods call ExecuteDataset without an explicit Open.
        /// </summary>
        OracleDataAccess oda = null;

        public Cx_bar_groupBF()
        {
            oda = new OracleDataAccess();
        }

        #region 对象方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void Insert(Cx_bar_groupBE bean, ref string errString, int workID)
        {

            // Unlike BloodBF.InsertBarGroupAndItem, this insert carries p_is_after_eat and no item
            // list; Bar_gr_id and Modify_by are not sent.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_tube_clour_type_id", bean.Tube_clour_type_id, DbType.Int32);
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_bar_gr_type_id", bean.Bar_gr_type_id, DbType.Int32);
            param.Add("p_bar_gr_name", bean.Bar_gr_name, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_is_after_eat", bean.Is_after_eat, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int reg = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_bar_group", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            // errString is touched only on a non-zero flag, so on success it keeps whatever the
            // caller passed in.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void UpDate(Cx_bar_groupBE bean, ref string errString, int workID)
        {
            // Bar_gr_id selects the row and Modify_by records the editor; the remaining fields
            // mirror Insert, including p_is_after_eat.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            param.Add("p_tube_clour_type_id", bean.Tube_clour_type_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_bar_gr_type_id", bean.Bar_gr_type_id, DbType.Int32);
            param.Add("p_bar_gr_name", bean.Bar_gr_name, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_is_after_eat", bean.Is_after_eat, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int reg = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_bar_group", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void Delete(Cx_bar_groupBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            // Only the key is sent; whether del_cx_bar_group accepts the delete is reported solely
            // through p_flag.
            param.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int reg = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_bar_group", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
        }

        /// <summary>
        /// 查询所有
        /// </summary>
        /// <returns>返回查询到的值</returns>
        public DataTable GetAll()
        {
            // Wider column list than BloodBF.GetBarGroupView, adding creator and modifier names,
            // can_del, is_show, is_defalt_show and is_after_eat.
            string sql = "select  bar_gr_id , tube_clour_type_id , create_by , modify_by , use_state_id , bar_gr_type_id , bar_gr_name , pym , key , place , memo , create_time , modify_time , tube_clour_type_name , bar_gr_type_name , use_state_name , create_by_name , modify_by_name, can_del,is_show,is_defalt_show,is_after_eat from v_cx_bar_group";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


        /// <summary>
        /// 根据PK查询
        /// </summary>
        /// <param name="bar_gr_id">bar_gr_id值</param>
        /// <returns>返回相应的值</returns>
        public DataTable GetDateByID(int bar_gr_id)
        {
            // bar_gr_id is an int, so the appended text is only its decimal form; for example, 7
            // ends the query with "where bar_gr_id =   7".
            string sql = "select  bar_gr_id , tube_clour_type_id , create_by , modify_by , use_state_id , bar_gr_type_id , bar_gr_name , pym , key , place , memo , create_time , modify_time , tube_clour_type_name , bar_gr_type_name , use_state_name , create_by_name , modify_by_name, can_del,is_show,is_defalt_show,is_after_eat from v_cx_bar_group where bar_gr_id =   " + bar_gr_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 修改序号
        /// </summary>
        /// <param name="id"></param>
        /// <param name="place"></param>
        /// <param name="workID"></param>
        /// <returns></returns>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Example: id 5, place 3, workID 12 gives "update cx_bar_group set place = 3,
            // modify_by = 12 where bar_gr_id  = 5"; no other column is changed.
            string sql = "update cx_bar_group set place = " + place + ", modify_by = " + workID + " where bar_gr_id  = " + id;
            oda.Open();
            int reg = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed; an id that matches no row gives 0 and so
            // false.
            if (reg == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 取得ID和Name
        /// </summary>
        /// <returns></returns>
        public DataTable GetIDAndName()
        {
            // Reads the base table rather than the view and returns only the id and name of each
            // row in cx_bar_group.
            string sql = "select  bar_gr_id ,  bar_gr_name from cx_bar_group";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        #endregion
    }
}

/*
 * Maintains the cx_bar_gr_show_item list, whose rows carry a name, a place used for ordering, a
 * state and a memo. Insert, UpDate and Delete call the ins_, upd_ and del_ procedures with an
 * output p_flag, and the shared ErrorBF turns any code other than "0" into an errString message.
 * GetAll and GetDateByID read through QueryBF from the view v_cx_bar_gr_show_item, which adds
 * state and user names to the table's columns. UpDatePlace skips the procedures, writes place and
 * modify_by with direct update text and reports success as a bool.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Cx_bar_gr_show_itemBF
    {
        /// <summary>
        /// Used by the procedure calls and UpDatePlace; reads go through query instead.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;

        public Cx_bar_gr_show_itemBF()
        {
            oda = new OracleDataAccess();
            // Created once and shared by Insert, UpDate and Delete.
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        #region 插入方法
        /// <summary>
        /// 插入方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_show_itemBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Insert(CheckUpBE.Cx_bar_gr_show_itemBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // No id is sent, and this method does not return the new row's bar_gr_show_item_id.
            thisOraParam.Add("p_create_by", bean.Create_by, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_show_item_name", bean.Bar_gr_show_item_name, DbType.String);
            thisOraParam.Add("p_place", bean.Place, DbType.Int32);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_bar_gr_show_item", thisOraParam);
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region 更新方法
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_show_itemBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void UpDate(CheckUpBE.Cx_bar_gr_show_itemBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            thisOraParam.Add("p_bar_gr_show_item_id", bean.Bar_gr_show_item_id, DbType.Int32);
            thisOraParam.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_show_item_name", bean.Bar_gr_show_item_name, DbType.String);
            thisOraParam.Add("p_place", bean.Place, DbType.Int32);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            // Only this update sends Modify_time, taken from the bean as a DateTime; this method
            // does not fill it in itself.
            thisOraParam.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_bar_gr_show_item", thisOraParam);
            // Read before Close, while the output parameter still holds the returned code.
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region 删除方法
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_show_itemBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Delete(CheckUpBE.Cx_bar_gr_show_itemBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Delete needs only the id from the bean.
            thisOraParam.Add("p_bar_gr_show_item_id", bean.Bar_gr_show_item_id, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_bar_gr_show_item", thisOraParam);
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region 查询全部方法
        /// <summary>
        /// 查询全部方法
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            string strSQL = "select  bar_gr_show_item_id , create_by , modify_by , use_state_id , bar_gr_show_item_name , place , memo , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_cx_bar_gr_show_item";
            // The view's use_state_name, create_by_name and modify_by_name columns are only read
            // here; no write parameter matches them.
            return query.GetTable(strSQL);
        }
        #endregion

        #region 按主键查询方法
        /// <summary>
        /// 按主键查询方法
        /// </summary>
        /// <param name="bar_gr_show_item_id">bar_gr_show_item_id 编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int bar_gr_show_item_id)
        {
            string strSQL = @"select  bar_gr_show_item_id , create_by , modify_by , use_state_id , bar_gr_show_item_name , place , memo , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_cx_bar_gr_show_item where bar_gr_show_item_id = " + bar_gr_show_item_id;
            return query.GetTable(strSQL);
        }
        #endregion

        #region 拖拽移动升降序
        /// <summary>
        /// Sets one row's place and records workID as modifier. For example, id 4, place 2 and
        /// workID 9 build update cx_bar_gr_show_item set place = 2, modify_by = 9 where
        /// bar_gr_show_item_id = 4.
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            string sql = "update cx_bar_gr_show_item set place = " + place + ", modify_by = " + workID + " where bar_gr_show_item_id  = " + id;
            oda.Open();
            // This overload takes only the SQL text, so no p_flag, errString or ErrorBF is
            // involved.
            int tf = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed; an id that matches nothing gives 0 and
            // false. modify_time is not part of this statement.
            if (tf == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        } 
        #endregion
    }
}

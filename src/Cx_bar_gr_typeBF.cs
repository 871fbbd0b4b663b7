/*
 * Handles cx_bar_gr_type rows. Each row is tied to a bar_rule_type_id and holds a name, a bar
 * width and height, a key, and the can_del, is_show and is_defalt_show switches passed as
 * integers. Writes go through ins_, upd_ and del_cx_bar_gr_type and read the output p_flag after
 * each call. When the flag is not "0", a new ErrorBF writes the message for that code into
 * errString. Reads run select text on the same OracleDataAccess against the view v_cx_bar_gr_type
 * and return its first table. UpDatePlace writes the ordering column directly and reports whether
 * exactly one row changed.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Cx_bar_gr_typeBF
    {
        /// <summary>
        /// One wrapper per instance, used by the procedure calls, by the reads and by UpDatePlace.
        /// </summary>
        OracleDataAccess oda;
        public Cx_bar_gr_typeBF()
        {
            oda = new OracleDataAccess();
        }

        #region 插入方法
        /// <summary>
        /// 插入方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_typeBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Insert(CheckUpBE.Cx_bar_gr_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Insert sends eleven values plus p_flag. place is not among them; in this class only
            // UpDate and UpDatePlace set it.
            thisOraParam.Add("p_create_by", bean.Create_by, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_bar_rule_type_id", bean.Bar_rule_type_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_type_name", bean.Bar_gr_type_name, DbType.String);
            thisOraParam.Add("p_bar_width", bean.Bar_width, DbType.Int32);
            thisOraParam.Add("p_bar_height", bean.Bar_height, DbType.Int32);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            thisOraParam.Add("p_key", bean.Key, DbType.String);
            thisOraParam.Add("p_can_del", bean.Can_del, DbType.Int32);
            thisOraParam.Add("p_is_show", bean.Is_show, DbType.Int32);
            thisOraParam.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            // Marked Output with a 100-character buffer before the call, so the procedure's result
            // code can be read back.
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_bar_gr_type", thisOraParam);
            // Read before Close; only the exact string "0" counts as success.
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // ErrorBF exists only on the error path; GetErrStrByCode receives errString by ref
                // and the caller's workID.
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region 更新方法
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_typeBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void UpDate(CheckUpBE.Cx_bar_gr_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // UpDate sends the whole row, place included. An UpDate carrying an older Place value
            // therefore overwrites a position set earlier by UpDatePlace.
            thisOraParam.Add("p_bar_gr_type_id", bean.Bar_gr_type_id, DbType.Int32);
            thisOraParam.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_bar_rule_type_id", bean.Bar_rule_type_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_type_name", bean.Bar_gr_type_name, DbType.String);
            thisOraParam.Add("p_bar_width", bean.Bar_width, DbType.Int32);
            thisOraParam.Add("p_bar_height", bean.Bar_height, DbType.Int32);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            thisOraParam.Add("p_place", bean.Place, DbType.Int32);
            thisOraParam.Add("p_key", bean.Key, DbType.String);
            thisOraParam.Add("p_can_del", bean.Can_del, DbType.Int32);
            thisOraParam.Add("p_is_show", bean.Is_show, DbType.Int32);
            thisOraParam.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_bar_gr_type", thisOraParam);
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region 删除方法
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_typeBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Delete(CheckUpBE.Cx_bar_gr_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Delete needs only Bar_gr_type_id; every other bean property is ignored.
            thisOraParam.Add("p_bar_gr_type_id", bean.Bar_gr_type_id, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_bar_gr_type", thisOraParam);
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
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
            // The view adds pym and the name columns use_state_name, create_by_name,
            // modify_by_name and bar_rule_type_name, none of which appear among the write
            // parameters.
            string strSQL = "select  bar_gr_type_id , create_by , modify_by , use_state_id , bar_rule_type_id , bar_gr_type_name , bar_width , bar_height , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , use_state_name , create_by_name , modify_by_name , bar_rule_type_name from v_cx_bar_gr_type";
            DataSet ds = new DataSet();

            // ExecuteDataset is called without the Open used by the writes; the returned DataSet
            // replaces the empty one created above.
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        #endregion

        #region 按主键查询方法
        /// <summary>
        /// 按主键查询方法
        /// </summary>
        /// <param name="bar_gr_type_id">bar_gr_type_id 编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int bar_gr_type_id)
        {
            // The id is appended as digits, so 3 gives where bar_gr_type_id = 3; an id with no row
            // yields a table with no rows.
            string strSQL = @"select  bar_gr_type_id , create_by , modify_by , use_state_id , bar_rule_type_id , bar_gr_type_name , bar_width , bar_height , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , use_state_name , create_by_name , modify_by_name , bar_rule_type_name from v_cx_bar_gr_type where bar_gr_type_id = " + bar_gr_type_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        #endregion

        #region 拖拽移动升降序
        /// <summary>
        /// Changes one row's position. For example, id 6, place 1 and workID 20 build update
        /// cx_bar_gr_type set place = 1, modify_by = 20 where bar_gr_type_id = 6.
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            string sql = "update cx_bar_gr_type set place = " + place + ", modify_by = " + workID + " where bar_gr_type_id  = " + id;
            oda.Open();
            // Runs as plain text without parameters, so neither p_flag nor errString is involved.
            int tf = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only for exactly one affected row; an id that matches nothing returns false.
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

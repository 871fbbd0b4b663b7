/*
 * Stores rows of cx_bar_gr_name_show_item, each pairing a bar_gr_id with a bar_gr_show_item_id,
 * through stored procedures for insert, update and delete, and reads them back with plain select
 * text. Every write follows the same order: build a parameter collection ending in the output
 * p_flag, open the shared OracleDataAccess, run the procedure, read p_flag, then close. When the
 * flag is anything but "0", a new ErrorBF is created and asked to write the message for that code
 * and workID into the caller's errString. Reads return the first table of the DataSet the select
 * produces.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Cx_bar_gr_name_show_itemBF
    {
        /// <summary>
        /// Single connection wrapper for all methods of this instance; each write opens and closes
        /// it around one procedure call.
        /// </summary>
        OracleDataAccess oda;
        public Cx_bar_gr_name_show_itemBF()
        {
            oda = new OracleDataAccess();
        }

        #region 插入方法
        /// <summary>
        /// 插入方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_name_show_itemBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Insert(CheckUpBE.Cx_bar_gr_name_show_itemBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Insert sends the two ids, creator, state and memo; unlike UpDate, it has no place
            // parameter.
            thisOraParam.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_show_item_id", bean.Bar_gr_show_item_id, DbType.Int32);
            thisOraParam.Add("p_create_by", bean.Create_by, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            thisOraParam.Add("p_flag", flag, DbType.String);
            // Direction and size are set after Add and before Open, so the procedure can return
            // its result code of up to 100 characters in this parameter.
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_bar_gr_name_show_item", thisOraParam);
            // The text is compared with "0" exactly, so a returned "00" or " 0" would take the
            // error path.
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // ErrorBF is created only on the error path, one per failing call.
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region 更新方法
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_name_show_itemBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void UpDate(CheckUpBE.Cx_bar_gr_name_show_itemBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // The primary key comes first. Every editable column is then sent with whatever value
            // the bean holds, so unset bean properties are written as they stand.
            thisOraParam.Add("p_bar_gr_name_show_item_id", bean.Bar_gr_name_show_item_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_show_item_id", bean.Bar_gr_show_item_id, DbType.Int32);
            thisOraParam.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_place", bean.Place, DbType.Int32);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_bar_gr_name_show_item", thisOraParam);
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
        /// <param name="bean">Cx_bar_gr_name_show_itemBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Delete(CheckUpBE.Cx_bar_gr_name_show_itemBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Only the primary key is read from the bean; its other properties are ignored.
            thisOraParam.Add("p_bar_gr_name_show_item_id", bean.Bar_gr_name_show_item_id, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_bar_gr_name_show_item", thisOraParam);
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
            string strSQL = "select  bar_gr_name_show_item_id , bar_gr_id , bar_gr_show_item_id , create_by , modify_by , use_state_id , place , memo , create_time , modify_time from cx_bar_gr_name_show_item";
            DataSet ds = new DataSet();

            // No filter and no order by clause, so rows come back in whatever order Oracle returns
            // them.
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        #endregion

        #region 按主键查询方法
        /// <summary>
        /// 按主键查询方法
        /// </summary>
        /// <param name="bar_gr_name_show_item_id">bar_gr_name_show_item_id 编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int bar_gr_name_show_item_id)
        {
            // The id is appended as digits, so 15 gives where bar_gr_name_show_item_id = 15; an
            // unknown id yields no rows.
            string strSQL = @"select  bar_gr_name_show_item_id , bar_gr_id , bar_gr_show_item_id , create_by , modify_by , use_state_id , place , memo , create_time , modify_time from cx_bar_gr_name_show_item where bar_gr_name_show_item_id = " + bar_gr_name_show_item_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        #endregion
    }
}

/*
 * Manages cx_bar_rule_type rows, the rule types that cx_bar_gr_type rows point to through
 * bar_rule_type_id. Each row holds a name, memo, key, place and the can_del, is_show and
 * is_defalt_show integers. Insert, UpDate and Delete call the matching ins_, upd_ and del_
 * procedures, read the output p_flag, and pass any code other than "0" to the shared ErrorBF to
 * fill errString. Reads go through QueryBF against the view v_cx_bar_rule_type. UpDatePlace writes
 * place and modify_by directly and returns whether exactly one row changed.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Cx_bar_rule_typeBF
    {
        /// <summary>
        /// Used for the procedure calls and UpDatePlace, each of which opens and closes it around
        /// its single statement.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Created once and reused by every write that gets a code other than "0".
        /// </summary>
        ErrorBF errBF;
        /// <summary>
        /// Serves GetAll and GetDateByID only.
        /// </summary>
        QueryBF query;
        public Cx_bar_rule_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        #region 插入方法
        /// <summary>
        /// 插入方法
        /// </summary>
        /// <param name="bean">Cx_bar_rule_typeBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Insert(CheckUpBE.Cx_bar_rule_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Insert sends no id and no place; place is written only by UpDate and UpDatePlace.
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_create_by", bean.Create_by, DbType.Int32);
            thisOraParam.Add("p_bar_rule_type_name", bean.Bar_rule_type_name, DbType.String);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            thisOraParam.Add("p_key", bean.Key, DbType.String);
            thisOraParam.Add("p_can_del", bean.Can_del, DbType.Int32);
            thisOraParam.Add("p_is_show", bean.Is_show, DbType.Int32);
            thisOraParam.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            // The Output direction and 100-character size must be in place before execution for
            // the result code to come back.
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_bar_rule_type", thisOraParam);
            // Read after the call and before Close; only the exact text "0" skips the error
            // lookup.
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // errString is changed only here. On success it keeps the value the caller
                // assigned, which a ref parameter requires before the call.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region 更新方法
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <param name="bean">Cx_bar_rule_typeBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void UpDate(CheckUpBE.Cx_bar_rule_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Found by Bar_rule_type_id; the whole editable row, including place, is sent as the
            // bean holds it.
            thisOraParam.Add("p_bar_rule_type_id", bean.Bar_rule_type_id, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            thisOraParam.Add("p_bar_rule_type_name", bean.Bar_rule_type_name, DbType.String);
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
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_bar_rule_type", thisOraParam);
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
        /// <param name="bean">Cx_bar_rule_typeBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Delete(CheckUpBE.Cx_bar_rule_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Delete sends only the id, and its outcome, including any refusal, comes back only as
            // p_flag.
            thisOraParam.Add("p_bar_rule_type_id", bean.Bar_rule_type_id, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_bar_rule_type", thisOraParam);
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
            // The view adds pym and the state and user name columns, which are only read here and
            // have no write parameters.
            string strSQL = "select  bar_rule_type_id , use_state_id , create_by , modify_by , bar_rule_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_cx_bar_rule_type";

            return query.GetTable(strSQL);
        }
        #endregion

        #region 按主键查询方法
        /// <summary>
        /// 按主键查询方法
        /// </summary>
        /// <param name="bar_rule_type_id">bar_rule_type_id 编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int bar_rule_type_id)
        {
            // The id is appended as digits, so 8 gives where bar_rule_type_id = 8.
            string strSQL = @"select  bar_rule_type_id , use_state_id , create_by , modify_by , bar_rule_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_cx_bar_rule_type where bar_rule_type_id = " + bar_rule_type_id;
            return query.GetTable(strSQL);
        }
        #endregion

        #region 拖拽移动升降序
        /// <summary>
        /// Changes one rule type's position. For example, id 2, place 5 and workID 11 build update
        /// cx_bar_rule_type set place = 5, modify_by = 11 where bar_rule_type_id = 2.
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            string sql = "update cx_bar_rule_type set place = " + place + ", modify_by = " + workID + " where bar_rule_type_id  = " + id;
            oda.Open();
            int tf = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Returns true only when exactly one row was updated; zero rows, as for an unknown id,
            // give false.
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

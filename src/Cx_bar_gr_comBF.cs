/*
 * Keeps links between a bar_gr_id and a com_id in the cx_bar_gr_com table on Oracle. Writes go
 * through the stored procedures ins_, upd_ and del_cx_bar_gr_com, and each one reports back
 * through an output string p_flag. Any value other than "0" is passed with workID to
 * ErrorBF.GetErrStrByCode, which fills the caller's errString. Reads build SQL text and return the
 * first DataTable, either from the shared OracleDataAccess or through QueryBF against the view
 * v_cx_bar_gr_com. insOrDelCom sits on top and picks Insert or Delete from a one-character state.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Cx_bar_gr_comBF
    {
        /// <summary>
        /// One data-access object per instance, reused by every method; each write opens it just
        /// before the procedure call and closes it after reading p_flag.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Used only by GetComByBarGrID, which reads the view through it.
        /// </summary>
        QueryBF query;
        /// <summary>
        /// Shared error translator for Insert and Delete; UpDate declares its own local ErrorBF of
        /// the same name instead.
        /// </summary>
        ErrorBF errBF;
        public Cx_bar_gr_comBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }

        #region 插入方法
        /// <summary>
        /// 插入方法
        /// </summary>
        /// <param name="bean">Cx_bar_gr_comBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Insert(CheckUpBE.Cx_bar_gr_comBE bean, ref string errString, int workID)
        {
            // Starts as "0", the value the code treats as success, but it is only the initial
            // value of the output parameter and is overwritten by what is read back after the
            // call.
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Insert passes only the two link ids and the creator; place, memo and use_state_id
            // are not sent to ins_cx_bar_gr_com.
            thisOraParam.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            thisOraParam.Add("p_com_id", bean.Com_id, DbType.Int32);
            thisOraParam.Add("p_create_by", bean.Create_by, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            // The Output direction and a 100-character size must be set before ExecuteNonQuery so
            // the procedure can write its result code into this parameter.
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_bar_gr_com", thisOraParam);
            // Read after the call and before Close, while the parameter holds the procedure's
            // reply.
            flag = thisOraParam["p_flag"].Value.ToString();
            oda.Close();
            // On "0", errString is left as the caller passed it. Because it is a ref parameter,
            // the caller must assign it before calling.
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
        /// <param name="bean">Cx_bar_gr_comBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void UpDate(CheckUpBE.Cx_bar_gr_comBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // The row is found by Bar_gr_com_id, and the link ids, modifier, state, place and memo
            // are all rewritten in one procedure call.
            thisOraParam.Add("p_bar_gr_com_id", bean.Bar_gr_com_id, DbType.Int32);
            thisOraParam.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            thisOraParam.Add("p_com_id", bean.Com_id, DbType.Int32);
            thisOraParam.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            thisOraParam.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            thisOraParam.Add("p_place", bean.Place, DbType.Int32);
            thisOraParam.Add("p_memo", bean.Memo, DbType.String);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_bar_gr_com", thisOraParam);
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
        /// <param name="bean">Cx_bar_gr_comBE 实体层</param>
        /// <returns>返回错误代码</returns>
        public void Delete(CheckUpBE.Cx_bar_gr_comBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection thisOraParam = new QueryParameterCollection();
            // Matches on the bar_gr_id and com_id pair rather than on Bar_gr_com_id, so
            // insOrDelCom can remove a link knowing only the two ids it was given.
            thisOraParam.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            thisOraParam.Add("p_com_id", bean.Com_id, DbType.Int32);
            thisOraParam.Add("p_flag", flag, DbType.String);
            thisOraParam["p_flag"].Direction = ParameterDirection.Output;
            thisOraParam["p_flag"].Size = 100;

            oda.Open();
            int effectRows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_bar_gr_com", thisOraParam);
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
            string strSQL = "select  bar_gr_com_id , bar_gr_id , com_id , create_by , modify_by , use_state_id , place , memo , create_time , modify_time from cx_bar_gr_com";
            DataSet ds = new DataSet();

            // The empty DataSet created above is replaced by the one ExecuteDataset returns;
            // Tables[0] holds the single select's rows.
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        #endregion

        #region 按主键查询方法
        /// <summary>
        /// 按主键查询方法
        /// </summary>
        /// <param name="bar_gr_com_id">bar_gr_com_id 编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int bar_gr_com_id)
        {
            // The int id is appended as digits, so an id of 42 gives where bar_gr_com_id = 42.
            string strSQL = @"select  bar_gr_com_id , bar_gr_id , com_id , create_by , modify_by , use_state_id , place , memo , create_time , modify_time from cx_bar_gr_com where bar_gr_com_id = " + bar_gr_com_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        #endregion

        #region 条码段适用项目查询
        /// <summary>
        /// 条码段适用项目查询
        /// </summary>
        /// <param name="barGrID">条码段id</param>
        /// <returns></returns>
        public DataTable GetComByBarGrID(int barGrID)
        {
            // The view adds bar_gr_name and com_name beside the ids; barGrID 7 lists every com
            // linked to bar group 7.
            string strSQL = "select  bar_gr_id ,bar_gr_name, com_id,com_name  from v_cx_bar_gr_com where bar_gr_id = " + barGrID;
            return query.GetTable(strSQL);
        }
        #endregion

        #region 条码段添加新适用项目方法
        /// <summary>
        /// 条码段添加新适用项目方法
        /// </summary>
        /// <param name="barGrID"></param>
        /// <param name="comID"></param>
        /// <param name="workID"></param>
        /// <param name="state">+为插入，-为删除</param>
        /// <param name="errString"></param>
        public void insOrDelCom(int barGrID, int comID,string state, int workID, ref string errString)
        {
            CheckUpBE.Cx_bar_gr_comBE bean = new CheckUpBE.Cx_bar_gr_comBE();
            bean.Bar_gr_id = barGrID;
            bean.Com_id = comID;
            // workID becomes Create_by; Delete ignores it because del_cx_bar_gr_com receives only
            // the two ids.
            bean.Create_by = workID;
            // Only "+" and "-" do anything. Any other state, null included, matches no case and
            // returns without touching the database or errString.
            switch(state)
            {
                case "+":
                    Insert(bean,ref errString, workID);
                    break;
                case "-":
                    Delete(bean, ref errString, workID);
                    break;
            }
        }
        #endregion
    }
}

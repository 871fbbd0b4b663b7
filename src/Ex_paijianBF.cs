/*
 * Keeps scheduling records, each holding a date range, a total count, a group name, up to ten
 * excluded dates and a memo. Insert, UpDate and Delete call stored procedures that report through
 * the output p_flag, and ErrorBF turns any non-"0" code into errString. Insert also reads back the
 * new record id through p_newId. Reads go through QueryBF, either against v_ex_paijian or against
 * EX_PAIJIAN directly for the lookup by start date.
 */
using System;
using System.Data;
using CheckUpBE;
using Common;
using Websharp.Data;

namespace CheckUpBF
{
    public class Ex_paijianBF
    {
        //数据库工具类
        OracleDataAccess oda;
        /// <summary>
        /// Runs the SELECTs for GetAll, GetDateByID and GetIDByDate.
        /// </summary>
        QueryBF query;

        //异常处理
        ErrorBF errBF;

        /// <summary>
        /// One ErrorBF instance is created here and reused by every write call.
        /// </summary>
        public Ex_paijianBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }

        /// <summary>
        /// 添加政策排检
        /// </summary>
        /// <param name="bean">政策排检BE</param>
        /// <param name="errString">异常信息</param>
        public int Insert(Ex_paijianBE bean, ref string errString)
        {
            string flag = "0";
            // Only meant to be replaced by the procedure's output; it stays 0 in the collection
            // until then.
            int newId = 0;
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_start_date", bean.Start_date, System.Data.DbType.DateTime);
            parms.Add("p_end_date", bean.End_date, System.Data.DbType.DateTime);
            parms.Add("p_total", bean.Total, System.Data.DbType.Int32);
            parms.Add("p_group_name", bean.Group_name, System.Data.DbType.String);
            // The ten excluded dates go as separate DateTime parameters, p_not_include1 to
            // p_not_include10, in that order.
            parms.Add("p_not_include1", bean.Not_include1, System.Data.DbType.DateTime);
            parms.Add("p_not_include2", bean.Not_include2, System.Data.DbType.DateTime);
            parms.Add("p_not_include3", bean.Not_include3, System.Data.DbType.DateTime);
            parms.Add("p_not_include4", bean.Not_include4, System.Data.DbType.DateTime);
            parms.Add("p_not_include5", bean.Not_include5, System.Data.DbType.DateTime);
            parms.Add("p_not_include6", bean.Not_include6, System.Data.DbType.DateTime);
            parms.Add("p_not_include7", bean.Not_include7, System.Data.DbType.DateTime);
            parms.Add("p_not_include8", bean.Not_include8, System.Data.DbType.DateTime);
            parms.Add("p_not_include9", bean.Not_include9, System.Data.DbType.DateTime);
            parms.Add("p_not_include10", bean.Not_include10, System.Data.DbType.DateTime);

            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);
            parms.Add("p_create_by_id", bean.Create_by_id, System.Data.DbType.Int32);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            // p_newId is output as well, so the procedure returns the id of the row it created.
            parms.Add("p_newId", newId, System.Data.DbType.Int32);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_newId"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            parms["p_newId"].Size = 100;

            oda.Open();
            int ir = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_ex_paijian", parms);
            flag = parms["p_flag"].Value.ToString();
            // Convert.ToInt32 throws if the procedure leaves p_newId as DBNull, and in that case
            // the flag check below is never reached.
            newId =Convert.ToInt32(parms["p_newId"].Value);
            oda.Close();

            if (flag != "0")
            {
                // Insert takes no worker id, so the error text is looked up with the fixed value
                // 5; the id is returned whether or not errString was filled.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, 5);
            }
            return newId;
        }

        /// <summary>
        /// 修改政策排检信息
        /// </summary>
        /// <param name="bean">政策排检BE</param>
        /// <param name="errString">异常信息</param>
        public void UpDate(Ex_paijianBE bean, ref string errString, int workID)
        {
            // Sends the same fields as Insert plus p_pj_id to pick the row and p_modify_by_id in
            // place of the creator. Errors are again looked up with the fixed 5 rather than
            // workID.
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_pj_id", bean.Pj_id, System.Data.DbType.Int32);
            parms.Add("p_start_date", bean.Start_date, System.Data.DbType.DateTime);
            parms.Add("p_end_date", bean.End_date, System.Data.DbType.DateTime);
            parms.Add("p_total", bean.Total, System.Data.DbType.Int32);
            parms.Add("p_group_name", bean.Group_name, System.Data.DbType.String);
            parms.Add("p_not_include1", bean.Not_include1, System.Data.DbType.DateTime);
            parms.Add("p_not_include2", bean.Not_include2, System.Data.DbType.DateTime);
            parms.Add("p_not_include3", bean.Not_include3, System.Data.DbType.DateTime);
            parms.Add("p_not_include4", bean.Not_include4, System.Data.DbType.DateTime);
            parms.Add("p_not_include5", bean.Not_include5, System.Data.DbType.DateTime);
            parms.Add("p_not_include6", bean.Not_include6, System.Data.DbType.DateTime);
            parms.Add("p_not_include7", bean.Not_include7, System.Data.DbType.DateTime);
            parms.Add("p_not_include8", bean.Not_include8, System.Data.DbType.DateTime);
            parms.Add("p_not_include9", bean.Not_include9, System.Data.DbType.DateTime);
            parms.Add("p_not_include10", bean.Not_include10, System.Data.DbType.DateTime);

            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);
            parms.Add("p_modify_by_id", bean.Modify_by_id, System.Data.DbType.Int32);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;

            oda.Open();
            int ir = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_ex_paijian", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, 5);
            }
        }

        /// <summary>
        /// 删除政策排检信息
        /// </summary>
        /// <param name="pjid">政策排检ID</param>
        /// <param name="errString">异常信息</param>
        public void Delete(int pjid, ref string errString, int workID)
        {
            // Only the id and the output flag are sent; unlike Insert and UpDate, the error lookup
            // here uses the caller's workID.
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_pj_id", pjid, System.Data.DbType.Int32);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;

            oda.Open();
            int ir = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_ex_paijian_and_detail", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 查询政策排检及其全部信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Renames not1 to not10 into display columns and lists the highest PJ_ID first.
            string sqlstr = "select PJ_ID as 排检号, start_date as 开始日期,end_date as 结束日期,group_name as 团体名称,total as 总人数,not1 as 不包含1,not2 as 不包含2, not3 as 不包含3 ,not4 as 不包含4,not5 as 不包含5,not6 as 不包含6,not7 as 不包含7,not8 as 不包含8,not9 as 不包含9,not10 as 不包含10 from v_ex_paijian order by PJ_ID desc";
            DataTable dt = query.GetTable(sqlstr);
            return dt;
        }
        /// <summary>
        ///根据ID搜索政策排检法表的相关信息
        /// </summary>
        /// <param name="pj_id">政策排检ID</param>
        /// <returns></returns>
        public DataTable GetDateByID(int pj_id)
        {

            // All view columns for one id; an unknown id gives an empty table.
            string sqlstr = "select * from v_ex_paijian where pj_id = " + pj_id;
            DataTable dt = query.GetTable(sqlstr);

            return dt;
        }

        /// <summary>
        /// 根据开始时间获取排检号
        /// </summary>
        /// <param name="dateStart"></param>
        /// <returns></returns>
        public int GetIDByDate(string dateStart)
        {
            // dateStart must be text in yyyy-MM-dd form for to_date. Null becomes an empty string,
            // and single quotes are doubled so they stay inside the literal.
            string sqlstr = "select t.pj_id from EX_PAIJIAN t "
                    + "where START_DATE  = to_date('" + (dateStart ?? "").Replace("'", "''") + "','yyyy-MM-dd')";
            DataTable dt = query.GetTable(sqlstr);
            // If several records start that day, only the first returned row's id is used; -1
            // signals no match, so callers must test for it.
            if (dt.Rows.Count > 0)
            {
                return Convert.ToInt32(dt.Rows[0]["PJ_ID"].ToString());
            }
            else
            {
                return -1;
            }
        }
    }
}

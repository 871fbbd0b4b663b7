/*
 * Reads and writes combined-check data in Oracle: a main table ZJ_JOINMAINCHECK and a detail table
 * ZJ_JOINMAINCHECK_DETAIL, linked by JOINMAINCHECK_ID. The read methods build SQL text and return
 * the first table of the result. Most write methods call stored procedures that report status
 * through an output p_flag, where "0" means success. InsOrUpdate_Main returns the main id that
 * Ins_Detail, del_Detail and Del_MainAndDetail take as their key. It returns 0 on failure and
 * fills errString.
 */
using System;
using System.Linq;
using System.Data;

namespace CheckUpBF
{
    public class ZJ_JoinMainCheckBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public ZJ_JoinMainCheckBF()
        {
            this.oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 根据检查科室和检查结果获取医嘱名称和医嘱内容
        /// </summary>
        /// <param name="p_ksId">检查科室id</param>
        /// <param name="p_CheckResult">检查结果</param>
        /// <returns></returns>
        public DataTable GetAdviceNameByKsIdAndCheckResult(int p_ksId, string p_CheckResult)
        {
            // p_ksId is an int, so formatting puts only digits into the text: 12 gives
            // GetAdvceByKsNameIDAndAdiveName(12 ,:p_CheckResult, 2,null). The check result goes in
            // as the bind variable :p_CheckResult. Selecting from dual yields one row whose two
            // columns are the results of the two database functions.
            string sql = string.Format(@" select 
                             GetAdvceByKsNameIDAndAdiveName({0} ,:p_CheckResult, 2,null) , 
                              GetAdvceByKsNameIDAndContent({1}, :p_CheckResult,2,null)
                             from dual ", p_ksId, p_ksId);
            Websharp.Data.QueryParameterCollection paralist = new Websharp.Data.QueryParameterCollection();
            paralist.Add("p_CheckResult", p_CheckResult, DbType.String);
            // Column 0 holds the first function's result and column 1 holds the second's, in
            // select order.
            return oda.ExecuteDataset(CommandType.Text, sql, paralist).Tables[0];
        }



        /// <summary>
        /// 获取组合检查的主表
        /// </summary>
        /// <returns></returns>
        public DataTable GetJoinMainCheckList()
        {
            string sql = " select * from ZJ_JOINMAINCHECK  ";
            return oda.ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 组合检查的从表
        /// </summary>
        /// <returns></returns>
        public DataTable GetJoinMainCheckDetailList(int main_id)
        {
            // Only rows whose JOINMAINCHECK_ID equals main_id are returned. A main id with no
            // detail rows yields an empty table, not an error.
            string sql = string.Format(@" select ITEM_ID,ITEM_NAME,KSID,KSNAME,ITEM_STATE,ITEM_STATECN from ZJ_JOINMAINCHECK_DETAIL where JOINMAINCHECK_ID={0} ", main_id);
            return oda.ExecuteDataset(sql).Tables[0];
        }


        /// <summary>
        /// 获取组合检察（主表和从表）
        /// </summary>
        /// <returns></returns>
        public DataTable GetMainAndDetail()
        {
            // The inner join drops any main record that has no detail rows. It repeats each main
            // record's columns once per detail row, so a main record with three items appears on
            // three rows. itemStateCN joins item_name and item_statecn with Oracle's || operator,
            // which treats a null side as empty.
            string sql = @" select 
                            t.joinmaincheck_id,t.joinmaincheck_name,t.join_mode,t.singleitemid,t.ksid,t.ksname,t.singleitemid,nvl(t.singleitemname,'')singleitemname ,t.check_result,
                            d.item_id,d.item_name,d.item_state,d.item_statecn,d.item_name||d.item_statecn as itemStateCN
                            from zj_joinmaincheck  t 
                            inner join zj_joinmaincheck_detail d on t.Joinmaincheck_Id = d.Joinmaincheck_Id ";

            return oda.ExecuteDataset(sql).Tables[0];

        }

        /// <summary>
        /// 新增或修改主表
        /// </summary>
        /// <param name="p_advice_type_id"></param>
        /// <param name="p_create_by"></param>
        /// <param name="p_use_state_id"></param>
        /// <param name="p_item_id"></param>
        /// <param name="p_familiar_check_result"></param>
        /// <param name="p_advicename"></param>
        /// <param name="p_advice"></param>
        /// <param name="p_memo"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public int InsOrUpdate_Main(int p_advice_type_id, int p_create_by, int p_use_state_id, int p_item_id, string p_familiar_check_result,
            string p_advicename, string p_advice, string p_memo, string p_key, ref string errString, int workID, int p_joinmaincheck_id, string p_joinmaincheck_name, int p_JOIN_MODE, int p_SINGLEITEMID, string strSignItemName, string strKsName)
        {
            // Stays 0 unless the procedure reports success, so a return of 0 tells the caller to
            // read errString.
            int mainId = 0;
            string flag = "0";
            Websharp.Data.QueryParameterCollection paralist = new Websharp.Data.QueryParameterCollection();
            paralist.Add("p_joinmaincheck_id", p_joinmaincheck_id, DbType.Int32);
            paralist.Add("p_joinmaincheck_name", p_joinmaincheck_name, DbType.String);
            paralist.Add("p_JOIN_MODE", p_JOIN_MODE, DbType.Int32);
            paralist.Add("p_SINGLEITEMID", p_SINGLEITEMID, DbType.Int32);
            paralist.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            paralist.Add("p_create_by", workID, DbType.Int32);
            paralist.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            paralist.Add("p_item_id", p_item_id, DbType.Int32);
            paralist.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            paralist.Add("p_advicename", p_advicename, DbType.String);
            paralist.Add("p_advice", p_advice, DbType.String);
            paralist.Add("p_SINGLEITEMNAME", strSignItemName, DbType.String);
            paralist.Add("p_KSNAME", strKsName, DbType.String);
            paralist.Add("p_memo", p_memo, DbType.String);
            paralist.Add("p_key", p_key, DbType.String);
            // Output status of insOrUpdate_zj_m_adviceAndJoin. "0" means success; any other text
            // is an error code that goes to the logging procedure below.
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;

            paralist.Add("p_mainId", flag, DbType.Int32);
            paralist["p_mainId"].Direction = ParameterDirection.Output;
            paralist["p_mainId"].Size = 100;

            oda.Open();
            // p_flag is read right after execution and decides which branch runs below.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "insOrUpdate_zj_m_adviceAndJoin", paralist);
            flag = paralist["p_flag"].Value.ToString();
            oda.Close();
            // 错误处理  返回参数
            if (flag != "0")
            {
                //插日志
                Websharp.Data.QueryParameterCollection paralist2 = new Websharp.Data.QueryParameterCollection();
                // On failure, c_error_get_string_and_ins_log receives the flag as the error code,
                // together with workID. The text it returns in p_error_String replaces the
                // caller's errString through the ref parameter, and mainId stays 0.
                paralist2.Add("p_error_code", flag, DbType.String);
                paralist2.Add("p_error_String", errString, DbType.String);
                paralist2.Add("p_worker_id", workID, DbType.Int32);
                paralist2["p_error_String"].Direction = ParameterDirection.Output;
                paralist2["p_error_String"].Size = 300;
                // The connection was closed after the main procedure, so this call opens it again
                // and closes it afterwards.
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paralist2);
                oda.Close();
                errString = paralist2["p_error_String"].Value.ToString();

            }
            else
            {
                // The new or updated id is read from p_mainId only on success. For example, flag
                // "0" with p_mainId 57 returns 57.
                mainId =Convert.ToInt32(paralist["p_mainId"].Value);

            }
            return mainId;
        }

        /// <summary>
        /// 删除主表和从表
        /// </summary>
        /// <param name="p_main_id">主表id</param>
        public string Del_MainAndDetail(int p_main_id)
        {
            // Returns an empty string on success. On failure it returns the raw p_flag code, not a
            // looked-up message as InsOrUpdate_Main does.
            string errString = string.Empty;
            string flag = "0";
            Websharp.Data.QueryParameterCollection paralist = new Websharp.Data.QueryParameterCollection();
            paralist.Add("p_joinmaincheck_id", p_main_id, DbType.Int32);
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_m_adviceAndJoin", paralist);
            flag = paralist["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = flag.ToString();
            }
            return errString;
        }

        /// <summary>
        /// 新增组合检查的项目
        /// </summary>
        /// <returns></returns>
        public string Ins_Detail(int p_main_id, int p_item_id, string p_itemname, int p_ksid, string p_ksname, string p_item_state, string p_item_statecn)
        {
            // Follows the same contract as Del_MainAndDetail: an empty string when
            // ins_zj_m_adviceAndJoinDetail sets flag "0", otherwise the flag text unchanged.
            string errString = string.Empty;
            string flag = "0";
            Websharp.Data.QueryParameterCollection paralist = new Websharp.Data.QueryParameterCollection();
            // p_main_id links the new row to its main record, for example the id that
            // InsOrUpdate_Main returned.
            paralist.Add("p_joinmaincheck_id", p_main_id, DbType.Int32);
            paralist.Add("p_itemid", p_item_id, DbType.Int32);
            paralist.Add("p_itemname", p_itemname, DbType.String);
            paralist.Add("p_ksid", p_ksid, DbType.Int32);
            paralist.Add("p_ksname", p_ksname, DbType.String);
            paralist.Add("p_item_state", p_item_state, DbType.String);
            paralist.Add("p_item_statecn", p_item_statecn, DbType.String);
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_m_adviceAndJoinDetail", paralist);
            flag = paralist["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = flag.ToString();
            }
            return errString;

        }


        /// <summary>
        /// 删除组合检查的项目
        /// </summary>
        /// <returns></returns>
        public string del_Detail(int p_main_id)
        {
            // This writer runs plain SQL instead of a stored procedure and reports failure through
            // the caught exception's message.
            string errString = string.Empty;

            // Removes every detail row of the given main id. A main id with no details deletes
            // nothing and still returns an empty string.
            string sql = string.Format(@" delete from ZJ_JOINMAINCHECK_DETAIL t where t.JOINMAINCHECK_ID = {0} ", p_main_id);

            // Opens the connection only when it is closed. The finally block below closes it
            // whether the delete succeeds or throws.
            if (oda.IsClosed == true)
            {
                oda.Open();
            }
            try
            {

                oda.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                errString = ex.Message;
            }
            finally
            {
                oda.Close();
            }

            return errString;

        }
    }
}

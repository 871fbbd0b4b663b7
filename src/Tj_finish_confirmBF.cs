/*
 * Records and cancels checkup finish confirmations and lists who is still waiting, already
 * confirmed or ready for main check. Confirm, CancelConfirm and GetCanMainCheckBracode call stored
 * procedures through the shared OracleDataAccess and read an output parameter after the call; the
 * confirm pair throws when the returned p_flag is not "0". Three list queries append a
 * caller-given where fragment to a view select, and GetCheckFinishConfiromDataTable then runs one
 * LISTAGG query per row to fill the pending-department and pending-item columns.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;
using Common;

namespace CheckUpBF
{
    public class Tj_finish_confirmBF
    {
        /// <summary>
        /// Shared data-access object; the stored-procedure methods open it before the call and
        /// close it after.
        /// </summary>
        private OracleDataAccess oda = null;
        private QueryBF queryBF = null;
        public Tj_finish_confirmBF()
        {
            this.oda = new OracleDataAccess();
            queryBF = new QueryBF();
        }
        /// <summary>
        /// 体检核实
        /// </summary>
        /// <param name="bean"></param>
        public void Confirm(Tj_finish_confirmBE bean)
        {
            // Sent as "0" but replaced by the procedure's output value.
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_reg_id", bean.Reg_id, DbType.Int32);          
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);        
            parameters.Add("p_wjks", bean.Wjks, DbType.String);      
            parameters.Add("p_wjxm", bean.Wjxm, DbType.String);
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            // Size gives the output string room for up to 100 characters.
            parameters["p_flag"].Size = 100;

            this.oda.Open();

            int rowsaffected = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tj_finish_confirm", parameters);
            // Read after the call and before Close; a DBNull output becomes an empty string, which
            // is not "0" and so throws below.
            flag = parameters["p_flag"].Value.ToString();

            this.oda.Close();
            // Any flag other than "0" counts as failure and surfaces as a plain Exception.
            if (flag != "0")
                throw new Exception("保存体检确认失败！");
        }

        /// <summary>
        /// 取消体检核实
        /// </summary>
        /// <param name="Tj_finish_confirm_id"></param>
        public void CancelConfirm(int Tj_finish_confirm_id)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tj_finish_confirm_id", Tj_finish_confirm_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            this.oda.Open();

            int rowsaffected = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, 
                "del_tj_finish_confirm", parameters);
            // Same output-flag contract as Confirm: "0" means success.
            flag = parameters["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
                throw new Exception("取消体检确认失败！");
        }
        /// <summary>
        /// 判断项目是否在自动小结队列中
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public bool Reg_idIsInMAIN_CHECK_CACHE(int regID)
        {
            // True when at least one TJ_MAIN_CHECK_CACHE row with cache_type 1 exists for the
            // reg_id.
            string sql = string.Format(@"select  t.reg_id from TJ_MAIN_CHECK_CACHE  t where t.reg_id={0} and t.cache_type=1", regID);
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);

            if (dataSet.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
        #region 查询语句

        /// <summary>
        /// 得到所有体检核实记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Every confirmation row, unfiltered.
            string sql = @"select  TJ_FINISH_CONFIRM_ID , REG_ID , BARCODE , CONFIRM_DATE , CREATE_BY , WJKS , WJXM from tj_finish_confirm";
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return dataSet.Tables[0];
        }
        /// <summary>
        /// 通过ID得到需体检核实登记的人员
        /// </summary>
        /// <param name="tj_finish_confirm_id">体检体检核实ID</param>
        /// <returns></returns>
        public DataTable GetDateByID(int tj_finish_confirm_id)
        {
            string sql = @"select  TJ_FINISH_CONFIRM_ID , REG_ID , BARCODE , CONFIRM_DATE , CREATE_BY , WJKS , WJXM from tj_finish_confirm where TJ_FINISH_CONFIRM_ID = " + tj_finish_confirm_id;
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return dataSet.Tables[0];
        }
        /// <summary>
        /// 通过regid得到体检核实登记的人员
        /// </summary>
        /// <param name="reg_id">登记ID</param>
        /// <returns></returns>
        public DataTable GetDateByRegid(int reg_id)
        {
            // Same columns as GetDateByID without BARCODE; an unknown reg_id gives an empty table.
            string sql = @"select  TJ_FINISH_CONFIRM_ID , REG_ID ,  CONFIRM_DATE , CREATE_BY , WJKS , WJXM from tj_finish_confirm where REG_ID = " + reg_id;
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return dataSet.Tables[0];
        }
        /// <summary>
        /// 得到体检核实登记体检还没有核实人员
        /// </summary>
        /// <returns></returns>
        public DataTable GetCheckFinishConfiromDataTable(string whereSql)
        {
            // whereSql is appended after 'where 1=1', so it must be empty or start with a keyword
            // such as 'and'.
            string sql = "select * from V_TJ_CHECKIN_ZJ t where 1=1  " + whereSql;
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = new DataTable();

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                // One extra query per row, so n rows make n more round trips.
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    // The inner select groups each department's unchecked items (is_checked null
                    // or 0) into a ';' list and a 'ksname:state' label from GetKsCheckState; the
                    // outer select joins departments with ',' in kswindow_place order. Items of
                    // companies in tj_notShowTipComList and items in tj_notCheckItemSameChecked
                    // are left out. Example: department A with items x, y and B with z give djxm
                    // 'x;y,z' and djks 'A:sA,B:sB', where sA and sB are the states.
                    dt = new QueryBF().GetTable(string.Format(@" select reg_id,LISTAGG(item, ',') WITHIN GROUP(ORDER BY  reg_id,kswindow_place ) as djxm,LISTAGG(ksnametate, ',') WITHIN GROUP(ORDER BY  reg_id,kswindow_place ) djks
                                                                    from ( select reg_id, ksname, ksname || ':' || GetKsCheckState(reg_id, ksnameid) ksnametate,
                                                                            LISTAGG(v_tj_check_items.item_name, ';') WITHIN GROUP(ORDER BY reg_id, ksnameid, v_tj_check_items.place) as item, kswindow_place
                                                                          from v_tj_check_items 
                                                                           inner join xm_item_node_type item_node_type on v_tj_check_items.item_id=item_node_type.item_id 
                                                                         where reg_id = {0} and   nvl(is_checked, 0) = 0 and item_node_type.note_meaning_type_id = 1 
                                                                         and nvl(item_node_type.note_meaning_type_id,0)<>11
                                                                         and v_tj_check_items.comid not in (select com_id from tj_notShowTipComList )
                                                                         and v_tj_check_items.item_id not in (select item_id from tj_notCheckItemSameChecked) 
                                                                          group by reg_id, ksname, ksnameid, kswindow_place
                                                                   ) a
                                                                   group by reg_id", dataSet.Tables[0].Rows[i]["reg_id"].ToString()));
                    if (dt.Rows.Count > 0)
                    {
                        // The view's rows must have columns named 待检科室 and 待检项目 for these writes.
                        dataSet.Tables[0].Rows[i]["待检科室"] = dt.Rows[0]["djks"];
                        dataSet.Tables[0].Rows[i]["待检项目"] = dt.Rows[0]["djxm"];
                    }
                    else
                    {
                        // No pending item for this reg_id, so both columns are set to empty
                        // strings.
                        dataSet.Tables[0].Rows[i]["待检科室"] =string.Empty;
                        dataSet.Tables[0].Rows[i]["待检项目"] = string.Empty;
                    }
                }
            }
            return dataSet.Tables[0];
        }
        /// <summary>
        /// 获取已经核实人员
        /// </summary>
        /// <returns></returns>
        public DataTable GetConfirmedDataTable(string whereSql)
        {
            // Same where-fragment rule as GetCheckFinishConfiromDataTable, on the confirmed view;
            // rows come back without extra columns.
            string sql = "select * from v_tj_finist_comfiromed t where 1=1  " + whereSql;
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = new DataTable();

            return dataSet.Tables[0];
        }
        /// <summary>
        /// 得到可以开始小结的条码
        /// </summary>
        /// <param name="p_wherestr"></param>
        /// <param name="p_gettype">1:表示自动，2手动</param>
        /// <returns></returns>
        public string GetCanMainCheckBracode(string p_wherestr, int  p_gettype,int workID)
        {
            string barcode = "";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Every '@' in the fragment becomes ':' before it is passed to the procedure.
            p_wherestr = p_wherestr.Replace("@", ":");
            parameters.Add("p_wherestr", p_wherestr, DbType.String);
            parameters.Add("p_gettype", p_gettype, DbType.Int32);
            parameters.Add("p_worker_id", workID, DbType.Int32);
            parameters.Add("p_barcode", barcode, DbType.String);
            parameters["p_barcode"].Direction = ParameterDirection.Output;
            parameters["p_barcode"].Size = 100;

            this.oda.Open();
            int rowsaffected = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "GetCanMainCheckBracode", parameters);
            // The procedure's output barcode; a DBNull output becomes an empty string.
            barcode = parameters["p_barcode"].Value.ToString();
            this.oda.Close();

            return barcode;
        }
        /// <summary>
        /// 得到医生未审核的人员
        /// </summary>
        /// <returns></returns>
        public DataTable GetStarMainCheck(string whereSql)
        {
            // Same where-fragment rule as above, on v_Query_Star_MainCheck_doctor.
            string sql = "select * from v_Query_Star_MainCheck_doctor t where 1=1  " + whereSql;
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = new DataTable();
            return dataSet.Tables[0];
        }

        /// <summary>
        /// 得到个人每站体检情况
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public DataTable GetPersonComState(int regid)
        {
            // All rows of one registration from V_TJ_PERSON_MEAL_ZJ_QUERY, in window_place order.
            string sql = string.Format("select * from V_TJ_PERSON_MEAL_ZJ_QUERY t where t.reg_id={0} order by window_place ", regid);
            DataSet dataSet = new DataSet();
            dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = new DataTable();

            return dataSet.Tables[0];
        }
        /// <summary>
        /// 获取待检科室和待检项目
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetWjKsAndWjXm(int reg_id)
        {
            // Builds the same item and 'ksname:state' lists as GetCheckFinishConfiromDataTable,
            // but keeps items whose department (ksnameid) has note_meaning_type_id 1 and applies
            // neither the tj_notShowTipComList nor the tj_notCheckItemSameChecked exclusion. The
            // grouping by reg_id yields one row, or none when nothing is pending.
            DataTable dt= new QueryBF().GetTable(string.Format(@" select reg_id,LISTAGG(item, ',') WITHIN GROUP(ORDER BY  reg_id,kswindow_place ) as djxm,LISTAGG(ksnametate, ',') WITHIN GROUP(ORDER BY  reg_id,kswindow_place ) djks
                                                                    from ( select reg_id, ksname, ksname || ':' || GetKsCheckState(reg_id, ksnameid) ksnametate,
                                                                            LISTAGG(v_tj_check_items.item_name, ';') WITHIN GROUP(ORDER BY reg_id, ksnameid, v_tj_check_items.place) as item, kswindow_place
                                                                          from v_tj_check_items 
                                                                           INNER JOIN  xm_item_node_type  on ksnameid = xm_item_node_type.item_id
                                                                           left join xm_item_node_type item_node_type on v_tj_check_items.item_id=xm_item_node_type.item_id 
                                                                         where reg_id = {0} and   nvl(is_checked, 0) = 0 and xm_item_node_type.note_meaning_type_id = 1 and nvl(item_node_type.note_meaning_type_id,0)<>11
                                                                          group by reg_id, ksname, ksnameid, kswindow_place
                                                                   ) a
                                                                   group by reg_id",reg_id));
            return dt;
        }
        /// <summary>
        /// 核实体检
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public bool IsConfrimed(int reg_id)
        {
            // Counts confirmations for the reg_id.
            string sql = @" select count(reg_id) from tj_finish_confirm where reg_id=" + reg_id;
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
            // True only when the count is exactly 1: 0 gives false, and so does 2 or more.
            return dt.Rows[0][0].ToString().Trim() == "1" ? true : false;
        }
        public bool IsConfrimed(string barcode)
        {
            // The barcode is resolved to its reg_id in a subquery; it is trimmed and bound as
            // :barcode, and a null barcode throws on Trim.
            string sql = @" select count(reg_id) from tj_finish_confirm where reg_id = (select reg_id from tj_regist where barcode=:barcode) ";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("barcode", barcode.Trim(), DbType.String);

            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql, parameters).Tables[0];
            // Same exactly-one rule as the int overload.
            return dt.Rows[0][0].ToString().Trim() == "1" ? true : false;
        }
        #endregion
        
    }
}

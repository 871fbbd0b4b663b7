/*
 * Manages the patient queue for a checkup workflow. Most database operations turn a barcode into a
 * registration id through QueryBF and call an Oracle stored procedure through the shared
 * OracleDataAccess object. That object is opened just before the call, the output p_flag is read,
 * and it is closed again. A negative flag from the w_dispose procedures means failure. On success
 * the caller is usually sent to the department named in a dispose view. Departments flagged as
 * special by IsSpecialDep read from separate "dlw" views and tables. A second group of methods
 * posts JSON to a queue web API, and a few helpers keep a value in local text files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Websharp.Data;
using System.IO;
using System.Windows.Forms;
using CommonHelper;
using CommonAccess;
using LogHelper;
namespace CheckUpBF
{
    public class PaiDuiBF
    {

        /// <summary>
        /// Shared by every stored-procedure call and direct update in this class. Each caller opens
        /// it right before executing and closes it after reading the output parameter, so no
        /// connection stays open between method calls.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Read-only helper for scalar, integer and table queries. Most methods use it for the
        /// barcode to registration id lookup and for the follow-up reads.
        /// </summary>
        QueryBF query;

        public PaiDuiBF() 
        {
            // Creating these helpers opens nothing; a connection is only opened inside the methods
            // that execute commands.
            oda = new OracleDataAccess();
            query = new QueryBF(); 
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Brien becomes O''Brien. A null barcode stays null, and string concatenation then turns
        /// it into an empty literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public bool usePaidui()
        {
            // Queueing is on only when system parameter 20003 holds exactly "1". Any other text,
            // including "1" with spaces around it, returns false.
            string sqlstr = query.GetScalar("select para_values from jb_sys_para_lst where para_id = 20003");
            if (sqlstr=="1")
            {
                return true; 
            }
            return false; 
        }
        /// <summary>
        /// 体检者入队，返回体检者需要去的体检科室
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="workID"></param>
        public string RuDui(string barcode, int workID)
        {
            int regID = query.GetRegIDByBarcode(barcode);
            int flag = 0;
            QueryParameterCollection paras = new QueryParameterCollection();
            // The same three-parameter shape (reg id, worker id, output flag) is used by
            // RuDui_SEVEN, Stop and ReCreateExamCom against different procedures.
            paras.Add("p_reg_id", regID, DbType.Int32);
            paras.Add("p_worker_id", workID, DbType.Int32);
            paras.Add("p_flag", flag, DbType.Int32);
            // Marking p_flag as Output lets the procedure's result code be read back from the
            // collection after ExecuteNonQuery returns.
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_start_queue", paras);
            // The output value must be read after execution and before Close. Everything below
            // branches on its sign.
            flag = Convert.ToInt32(paras["p_flag"].Value);
            oda.Close();
            // A failure comes back as the bare code text, for example "-3". Callers have to tell
            // it apart from a department name by the leading minus sign.
            if (flag < 0)
            {
                return flag.ToString();
            }
            else
            {
                // On success the department the person was just queued into is read from
                // wv_depa_dispose_kh for this registration.
                string strSQL = " select depa_name from wv_depa_dispose_kh  where reg_id= " + regID;
                return query.GetScalar(strSQL);
            }
        }

        /// <summary>
        /// 体检者入队，若可排队科室的项目未完成，则重建需体检项目组合后重新入队
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="workID"></param>
        public void RuDui_SEVEN(string barcode, int workID)
        {
            // Queues the person the same way as RuDui, but reports failures by throwing
            // fendavioException instead of returning text. On success it returns nothing.
            int regID = query.GetRegIDByBarcode(barcode);
            int flag = 0;
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_reg_id", regID, DbType.Int32);
            paras.Add("p_worker_id", workID, DbType.Int32);
            paras.Add("p_flag", flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_start_queue", paras);
            flag = Convert.ToInt32(paras["p_flag"].Value);
            oda.Close();
            if (flag < 0)
            {
                switch (flag)
                {
                    // Code -3 is handled in two checks. First, are there any items for this person
                    // in wv_not_paidui_com? If not, there is nothing to queue for. Second, are any
                    // items still unchecked in wv_not_check_com? If not, everything queueable is
                    // already done.
                    case (-3):
                        string sql1 = string.Format(" select count(reg_id) from wv_not_paidui_com where reg_id ={0} ", regID);
                        int item_count1 = query.GetInt(sql1);
                        if (item_count1 > 0)
                        {
                            string strSQL2 = @" select count(reg_id) from wv_not_check_com where reg_id = " + regID;
                            int intItemCount = query.GetInt(strSQL2);
                            if (intItemCount > 0)
                            {
                                // Rebuilding the exam combination must come before the retry, so
                                // the second wp_start_queue call sees the refreshed item set.
                                ReCreateExamCom(regID, workID);

                                oda.Open();
                                // The same parameter collection is reused, so reg id and worker id
                                // are unchanged and p_flag is overwritten by the second call.
                                oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_start_queue", paras);
                                flag = Convert.ToInt32(paras["p_flag"].Value);
                                oda.Close();
                                if (flag < 0)
                                    throw new fendavioException("入队失败 (" + flag.ToString() + ")");
                            }
                            else
                            {
                                throw new fendavioException("此客户已体检完可排队科室需要检查的项目！");
                            }
                        }
                        else
                        {
                            throw new fendavioException("此客户没有需要排队检查的项目,无需进行排队操作！");
                        }
                        // Reached only when the retry returned a non-negative flag; every other
                        // path in case -3 has already thrown.
                        break;
                    case (-11002):
                        throw new fendavioException("未完成体检项目未设置处理部门或相关部门已排满！");
                    default:
                        throw new fendavioException("入队失败 (" + flag.ToString() + ")");
                }
            }
        }
        /// <summary>
        /// 体检科室处理此体检者完毕，并显示下一科室的方法
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="depaID">科室ID</param>
        /// <param name="workID">操作员编号</param>
        /// <param name="isAllComfinish">排队科室是否全部体检体检完成</param>
        public string FinishKsShowNext(string barcode, int workID, int depaID, bool isAllComfinish)
        {
            // Marks this department as finished for the person and works out where they go next.
            // The returned text is shown as is: an error message, "体检完成" when no next department
            // exists, or the next department with an optional tip.
            int regID = query.GetRegIDByBarcode(barcode);
            int flag = 0;
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_reg_id", regID, DbType.Int32);
            paras.Add("p_depa_id", depaID, DbType.Int32);
            paras.Add("p_worker_id", workID, DbType.Int32);
            paras.Add("p_flag", flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // This procedure also takes the department id, so only that department's part of the
            // queue is closed.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_Finish_Dispose_RegID_DepaID", paras);
            flag = Convert.ToInt32(paras["p_flag"].Value);
            oda.Close();
            if (flag < 0)
            {
                // -23002 gets its own message; every other negative code is embedded in a generic
                // failure text, for example "排队失败(-5)".
                if (flag == -23002)
                {
                    return "未完成体检项目未设置处理部门或相关部门已排满！";
                }
                else
                {
                    return "排队失败(" + flag.ToString() + ")";
                }
            }
            else
            {
                string strSQL = @" select depa_name from wv_depa_dispose_kh  where reg_id= " + regID;
                string next_dep_depa_name = query.GetScalar(strSQL);
                // An empty name from the view means no department is left for this registration,
                // so completion is reported instead of a next stop.
                if (next_dep_depa_name == "")
                {
                    return "体检完成";
                }
                else
                {
                    string str1 = string.Empty;
                    // A system parameter decides whether GetSpecailTip's positions in special
                    // departments are appended after the department name.
                    bool isEnableTip = new Query_sys_para_lstBF().IsEnableSpacailTip();
                    if (isEnableTip)
                    {
                        str1 = "请您去下一体检科室：" + next_dep_depa_name + GetSpecailTip(regID);
                    }
                    else
                    {
                        str1 = "请您去下一体检科室：" + next_dep_depa_name;
                    }
                    return str1;
                }
            }
        }
        /// <summary>
        /// 调度屏幕，指定体检者完成所有项目的处理
        /// </summary>
        /// <param name="depaID"></param>
        /// <param name="regID"></param>
        public bool AlterKhPaiduiState3(int depaID, int regID)
        {
            // Unlike the w_dispose wrappers, success here is only an output of exactly "0" after
            // trimming. Any other value, positive or negative, returns false.
            string p_flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_reg_id", regID, DbType.Int32);
            paras.Add("p_depa_id", depaID, DbType.Int32);
            // The string "0" is bound with DbType.Int32; only the direction matters for the
            // result.
            paras.Add("p_flag", p_flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // Runs the "state3" update for this registration and department; the caller passes a
            // registration id directly, not a barcode.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "UPD_W_Dispose_num_lst_state3", paras);
            p_flag = paras["p_flag"].Value.ToString().Trim();
            oda.Close();
            if (p_flag.Equals("0"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 调度屏幕，并保存处理科室及处理医生
        /// </summary>
        /// <param name="depaID"></param>
        /// <param name="regID"></param>
        /// <param name="ksName"></param>
        public bool AlterKhPaiduiState2(int depaID, int regID, string ksName)
        {
            // Same pattern as AlterKhPaiduiState3, with an extra department name parameter passed
            // to the "state4" procedure.
            string p_flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_reg_id", regID, DbType.Int32);
            paras.Add("p_depa_id", depaID, DbType.Int32);
            paras.Add("p_ksname", ksName, DbType.String);
            paras.Add("p_flag", p_flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // Only an output of "0" counts as success, as in AlterKhPaiduiState3.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "UPD_W_Dispose_num_lst_state4", paras);
            p_flag = paras["p_flag"].Value.ToString().Trim();
            oda.Close();
            if (p_flag.Equals("0"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// 强制停止体检者的所有排队
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="workID"></param>
        public string Stop(string barcode, int workID)
        {
            // Suspends every queue entry for the barcode's registration. An empty string means
            // success and a fixed message means a negative flag, so callers test for emptiness.
            int regID = query.GetRegIDByBarcode(barcode);
            int flag = 0;
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_reg_id", regID, DbType.Int32);
            paras.Add("p_worker_id", workID, DbType.Int32);
            paras.Add("p_flag", flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_suspend_all_by_reg_id", paras);
            flag = Convert.ToInt32(paras["p_flag"].Value);
            oda.Close();
            if (flag < 0)
            {
                return "终止排队失败";
            }
            return "";
        }
        /// <summary>
        /// 在接受餐之前调用此方法，暂停科室的数据，返回false则说明科室还没有体检项目，暂停失败
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="dep_id"></param>
        /// <returns></returns>
        public bool PauseDepByRegID(string barcode, int dep_id)
        {
            // Sets state 2 on the person's meal rows whose com_id belongs to this department in
            // w_department_power. An unknown barcode makes the subquery empty, so no rows match
            // and false is returned. So does a department with no items for this person.
            string sql = @"update tj_person_meal t set t.use_state_id = 2 where  reg_id = (select reg_id from tj_regist where barcode = '" + EscapeSql(barcode) + "' )   and com_id in( select com_id from w_department_power t where depa_id = "+dep_id+")";
            oda.Open();
            // The affected row count is the only signal: one or more updated rows returns true.
            int intUpdate = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (intUpdate > 0) return true; else return false;
        }
        /// <summary>
        /// 在排队机上恢复暂停的体检者，前倒有体检项目的科室，将暂停的数据恢复
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool RecoverDepByRegID(string barcode)
        {
            // Undoes PauseDepByRegID for every department at once. Only rows in state 2 go back to
            // 1, and false means nothing was paused.
            string sql = @"update tj_person_meal t set t.use_state_id = 1 where  reg_id = (select reg_id from tj_regist where barcode = '" + EscapeSql(barcode) + "' ) and use_state_id = 2";
            oda.Open();
            int intUpdate = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (intUpdate > 0) return true; else return false;
        }
        /// <summary>
        /// 初始化系统中的今天数据，清除遗留数据
        /// </summary>
        /// <param name="workID"></param>
        public void ChuShiHua(int workID)
        {
            int flag = 0;
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_worker_id", workID, DbType.Int32);
            paras.Add("p_flag", flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // Runs the daily initialisation procedure. Only the worker id is passed, and a
            // negative flag is turned into an exception.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_init_today_data", paras);
            flag = Convert.ToInt32(paras["p_flag"].Value);
            oda.Close();
            if (flag < 0)
                throw new fendavioException("初始化失败");
        }
        /// <summary>
        /// 获取当前体检者的排队状态，以数据表形式返回
        /// </summary>
        /// <returns></returns>
        public DataTable GetPaiduiState()
        {
            // Columns are aliased to display headers, so grids and callers look them up by these
            // names. A null group_id is shown as 散户; otherwise the full group name comes from a
            // database function.
            string strSQL = @"select DEPA_NAME as 部门, NAME as 姓名, SEX_NAME as 性别, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,GetChildGroupNameByReg_Id(reg_id) as 子团体, DISPOSE_NUM as 排队号,  START_WAIT_TIME as 开始排队时间 , BARCODE as 体检号,DEPA_ID as 部门ID  from wv_depa_dispose_kh_union  ";
            return query.GetTable(strSQL);
        }
        public DataTable GetPaiduiStateByBarcode(string barcode)
        {
            // Same column set as GetPaiduiState, limited to rows whose barcode matches.
            string strSQL = @"select DEPA_NAME as 部门, NAME as 姓名, SEX_NAME as 性别, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,GetChildGroupNameByReg_Id(reg_id) as 子团体, DISPOSE_NUM as 排队号,  START_WAIT_TIME as 开始排队时间 , BARCODE as 体检号,DEPA_ID as 部门ID  from wv_depa_dispose_kh_union  where barcode = '" + EscapeSql(barcode) + "' ";
            return query.GetTable(strSQL);
        }
        /// <summary>
        /// 排队效验，根据体检者预约编码，来查找排队体检号号，（1个体检者，同一时间只存在1个体检号）
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public DataTable GetPaiduiInfoByBarCode(string barCode)
        {
            // Adds the queue status column statName to the usual set, filtered by barcode.
            string strSQL = string.Format(@" select DEPA_NAME as 部门, NAME as 姓名, SEX_NAME as 性别, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,GetChildGroupNameByReg_Id(reg_id) as 子团体,GetChildGroupNameByReg_Id(reg_id) as 子团体, DISPOSE_NUM as 排队号,  START_WAIT_TIME as 开始排队时间 , BARCODE as 体检号,DEPA_ID as 部门ID, statName as 排队状态  from wv_depa_dispose_kh_union  where barcode = '{0}' ", EscapeSql(barCode));
            return query.GetTable(strSQL);
        }
        /// <summary>
        /// 根据科室编号，得到科室的排队状态
        /// </summary>
        /// <param name="depaID"></param>
        /// <returns></returns>
        public DataTable GetPaiduiStateByDepaID(int depaID)
        {
            // Rows come back in waiting order, earliest START_WAIT_TIME first.
            string strSQL = @"select DEPA_NAME as 部门, NAME as 姓名, SEX_NAME as 性别, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,GetChildGroupNameByReg_Id(reg_id) as 子团体, DISPOSE_NUM as 排队号,  START_WAIT_TIME as 开始排队时间 , BARCODE as 体检号,DEPA_ID as 部门ID  from wv_depa_dispose_kh_union  where depa_id = " + depaID + " order by START_WAIT_TIME";
            return query.GetTable(strSQL);
        }
        /// <summary>
        /// 得到科室某位体检者的信息
        /// </summary>
        /// <param name="depaID"></param>
        /// <param name="DISPOSE_NUM"></param>
        /// <returns></returns>
        public DataTable GetPaiduiStateByDepaIDAndRegID(int depaID, int DISPOSE_NUM)
        {
            string strSQL = string.Empty;
            // Special departments are read from the dlw view and all others from the fendavio
            // view; the same split is used by isPaiDui and GetPleaseInRegList, so both must agree
            // on which view a department uses.
            if (IsSpecialDep(depaID))
            {
                // The filter is department plus queue number (DISPOSE_NUM). REG_ID is returned in
                // place of the department id column so the caller can act on that registration.
                strSQL = @"select DEPA_NAME as 部门, NAME as 姓名, SEX_NAME as 性别, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,GetChildGroupNameByReg_Id(reg_id) as 子团体, DISPOSE_NUM as 排队号,  START_WAIT_TIME as 开始排队时间 , BARCODE as 体检号,REG_ID  from wv_depa_dispose_kh_dlw where depa_id = " + depaID + " and DISPOSE_NUM =" + DISPOSE_NUM + " order by START_WAIT_TIME";
            }
            else
            {
                strSQL = @"select DEPA_NAME as 部门, NAME as 姓名, SEX_NAME as 性别, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,GetChildGroupNameByReg_Id(reg_id) as 子团体, DISPOSE_NUM as 排队号,  START_WAIT_TIME as 开始排队时间 , BARCODE as 体检号,REG_ID  from wv_depa_dispose_kh_fendavio where depa_id = " + depaID + " and DISPOSE_NUM =" + DISPOSE_NUM + " order by START_WAIT_TIME";
            }
            return query.GetTable(strSQL);
        }
        /// <summary>
        /// 科室排队按人名显示排队状态
        /// </summary>
        /// <param name="depaID"></param>
        public DataTable GetPaiduiStateNameByDepaID(int depaID)
        {
            // Sorted by status descending, then Key, then start time, so higher status values are
            // listed before people still waiting.
            string strSQL = @"select REG_ID as 编号,DEPA_NAME as 部门, BARCODE as 预约编号,NAME as 姓名, SEX_NAME as 性别,  DISPOSE_NUM as 排队号,  statName as 排队状态  from wv_depa_dispose_kh_union  where depa_id = " + depaID + " order by status desc, Key,START_WAIT_TIME";

            return query.GetTable(strSQL);
        }

        /// <summary>
        /// 科室非排队状态时,二次叫号.
        /// </summary>
        /// <param name="depaID"></param>
        /// <returns></returns>
        public DataTable GetPaiduiSencondStateNameByDepaID(int depaID)
        {
            // Returns raw view columns (no display aliases) for one department in waiting order.
            string strSQL = @"select *  from wv_depa_dispose_kh_union  where depa_id = " + depaID + " order by START_WAIT_TIME";
            
            
            // Only the department id is logged, not the SQL text.
            LogHelper.LogerHelper.InfoLog("\r\n排队循环的sql："+depaID);
            return query.GetTable(strSQL);
        }

        /// <summary>
        /// 体检者对应的条码是否正在排队
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public bool isPaiDui(string barCode)
        {
            // Looks only at the fendavio view, so a person queued in a special department is not
            // found by this overload. Any row at all means true.
            DataTable dt = query.GetTable("select * from wv_depa_dispose_kh_fendavio where BarCode = '" + EscapeSql(barCode) + "'");
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            else
                return true;
        }
        public bool isPaiDui(string barCode, int dep_id)
        {
            DataTable dt = null;
            // Picks the view the same way as GetPleaseInRegList, so both agree on where a
            // department's queue lives.
            if (IsSpecialDep(dep_id))
            {
                dt = query.GetTable("select * from  wv_depa_dispose_kh_dlw where BarCode = '" + EscapeSql(barCode) + "'");
            }
            else
            {
                dt = query.GetTable("select * from wv_depa_dispose_kh_fendavio where BarCode = '" + EscapeSql(barCode) + "'");
            }
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// 体检者是否正在排队
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public bool isPaiDui(int regID)
        {
            // Checks the queue table directly by registration id instead of going through a view
            // by barcode.
            DataTable dt = query.GetTable("select * from w_dispose_num_lst  where reg_id = " + regID);
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            else
                return true;
        }
        public bool isPaiDui(int regID, int dep_id)
        {
            DataTable dt = null;
            // Special departments keep their entries in w_special_dispose_num_lst, the others in
            // w_dispose_num_lst.
            if (IsSpecialDep(dep_id))
            {
                dt = query.GetTable("select * from w_special_dispose_num_lst  where reg_id = " + regID);
            }
            else
            {
                dt = query.GetTable("select * from w_dispose_num_lst  where reg_id = " + regID);
            }
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            else
                return true;
        }

        public bool WriteTxtFile2(string yjInfo)
        {
            try
            {
                // A relative path, so DepaID.txt is created or overwritten in the process's
                // current directory, not necessarily the program folder. Any exception yields
                // false.
                StreamWriter sw = new StreamWriter("DepaID.txt");
                sw.Write(yjInfo);
                sw.Close();//此处关闭对象并释放相关资源
                sw.Dispose();//此处关闭对象占用的所有资源
                return true;
            }
            catch
            {
                return false;
            }
        }
        public string ReadTxtFile2()
        {
            try
            {
                // Reads the same relative DepaID.txt. A missing file and an empty file both come
                // back as "".
                StreamReader sr = File.OpenText("DepaID.txt");
                string str = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                return str;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 写预约文件到程序目录下的llr.txt
        /// </summary>
        /// <param name="yjInfo">预约体检号</param>
        public bool WriteTxtFile(string yjInfo)
        {
            // Unlike DepaID.txt, this file always lives next to the executable
            // (Application.StartupPath).
            String path = Application.StartupPath;
            string filePath = path + "\\fendavio.txt";
            try
            {
                FileStream fs;
                // Both branches end with an empty file ready for writing: CreateNew when it is
                // absent, Create, which truncates, when it exists.
                if (!File.Exists(filePath))
                {
                    //如果文件不存在，则创建
                    fs = new FileStream(filePath, FileMode.CreateNew);//创建新文本文件
                }
                else
                {
                    //如果文件存在，则覆盖
                    fs = new FileStream(filePath, FileMode.Create);//创建新文本文件
                }

                StreamWriter sw = new StreamWriter(fs);
                sw.Write(yjInfo);

                // Closing the writer also closes the underlying FileStream, so the following
                // fs.Close has no further effect.
                sw.Close();//此处关闭对象并释放相关资源
                fs.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 读程序目录下的预约文件llr.txt
        /// </summary>
        public string ReadTxtFile()
        {
            String path = Application.StartupPath;
            string filePath = path + "\\fendavio.txt";
            try
            {
                // A missing file is not an error: it falls through to the final return of "".
                if (File.Exists(filePath))
                {
                    FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    StreamReader sr = new StreamReader(fs);
                    String content = sr.ReadToEnd();
                    sr.Close();
                    return content;
                }
            }
            catch
            {
                return "";
            }
            return "";
        }
        /// <summary>
        /// 更新科室需排项目
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="workID"></param>
        public void ReCreateExamCom(int regID, int workID)
        {
            int flag = 0;
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_reg_id", regID, DbType.Int32);
            paras.Add("p_worker_id", workID, DbType.Int32);
            paras.Add("p_flag", flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // Rebuilds the set of exam items the queue works from. RuDui_SEVEN calls it between
            // two wp_start_queue calls, and a negative flag throws with the code attached.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_ReCreateDisposeExamCom", paras);
            flag = Convert.ToInt32(paras["p_flag"].Value);
            oda.Close();
            if (flag < 0)
                throw new fendavioException("重建需体检项目组合失败：" + flag.ToString());
        }
        /// <summary>
        /// 获取有人排队的科室
        /// </summary>
        /// <returns></returns>
        public DataTable GetDepaHasPaidui()
        {
            // Grouped from the live queue view, so only departments with at least one row appear,
            // each with its count of registrations.
            string sql = "select depa_id,depa_name as 部门名称, count(reg_id) as 排队人数 from wv_depa_dispose_kh_union  group by depa_id,depa_name";
            QueryBF qbf = new QueryBF();
            return qbf.GetTable(sql);
        }
        /// <summary>
        /// 判断用参检必选体检项目是否都检查了。
        /// </summary>
        /// <returns></returns>
        public bool IsPrepMealAllChecked(string barcode)
        {
            // The meal department id comes from a database function, and the person's queue entry
            // is looked up by registration id.
            int prepMealDepaID = query.GetInt("select Get_YongCanShi_DepaID() from dual");
            int regID = query.GetInt(@"select reg_id from tj_regist where barcode = '" + EscapeSql(barcode) + "'");
            // The -1 check below relies on GetInt reporting a missing row as -1.
            int dispose_id = query.GetInt("select dispose_id from w_dispose_num_lst where reg_id =  " + regID);
            //如果体检者没有排队号，则返回true
            if (dispose_id == -1)
            {
                return true;
            }
            // Counts required departments still open for this queue entry relative to the meal
            // department. Only a count of zero allows the call, so a count of 2 returns false.
            int dep_count = query.GetInt("select w_dispose.get_prep_depa_count(" + dispose_id + ", " + prepMealDepaID + ") from dual");
            //如果没有参检必选体检项目,则返回true，允许叫号。
            if (dep_count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 全系统排队机指定排队科室
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="TargetDepaID"></param>
        /// <param name="workID"></param>
        /// <returns></returns>
        public string ReQueue3(string barcode, int TargetDepaID, int workID)
        {
            // Moves the person's existing queue entry, found by dispose_id, to the given target
            // department.
            int regID = query.GetRegIDByBarcode(barcode);
            int flag = 0;
            QueryParameterCollection paras = new QueryParameterCollection();

            // The procedure is keyed by dispose_id, not reg_id, so the entry is read from
            // w_dispose_num_lst first.
            int dispose_id = query.GetInt("select dispose_id from w_dispose_num_lst where reg_id =  " + regID);
            paras.Add("p_dispose_id", dispose_id, DbType.Int32);
            paras.Add("p_target_depa_id", TargetDepaID, DbType.Int32);
            paras.Add("p_worker_id", workID, DbType.Int32);
            paras.Add("p_flag", flag, DbType.Int32);
            paras["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_dispose.wp_re_queue3", paras);
            flag = Convert.ToInt32(paras["p_flag"].Value);
            oda.Close();
            if (flag < 0)
            {
                return "指定排队失败(" + flag.ToString() + ")";
            }
            else
            {
                // Builds the same next-department text as FinishKsShowNext. Here an empty
                // department name is not turned into a completion message.
                string strSQL = @" select depa_name from wv_depa_dispose_kh  where reg_id= " + regID;
                string next_dep_depa_name = query.GetScalar(strSQL);
                string str1 = string.Empty;
                bool isEnableTip = new Query_sys_para_lstBF().IsEnableSpacailTip();
                if (isEnableTip)
                {
                    str1 = "请您去下一体检科室：" + next_dep_depa_name + GetSpecailTip(regID);
                }
                else
                {
                    str1 = "请您去下一体检科室：" + next_dep_depa_name;
                }
                return str1;
            }    
        }


        /// <summary>
        /// 获得体检者尚未检查的科室信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetNotCheckedDepa(string barcode)
        {
            int regID = query.GetRegIDByBarcode(barcode);
            // distinct collapses several unchecked items in one department into a single row per
            // department.
            string strSQL = "select distinct depa_id,depa_name from wv_notcheckdepa_fendavio where " +
                "  reg_id = " + regID;
            return query.GetTable(strSQL);
        }

        public bool IsFinishedDepaCom(int depaID, string barcode)
        {
            int regID = query.GetRegIDByBarcode(barcode);
            // Counts this person's unchecked items that belong to the department. Zero means
            // finished, and so does a barcode with no unchecked items.
            string strSQL = "select count(com_id) from wv_not_check_com where reg_id = " + regID +
                " and com_id in(select com_id from w_department_power where depa_id = " + depaID + ")";
            int count = query.GetInt(strSQL);
            if (count > 0)
            {
                return false;
            }
            else
                return true;
        }

        public List<int> GetPleaseInRegList(int dep_id, string state)
        {
            string sql = string.Empty;
            if (IsSpecialDep(dep_id))
            {
                // Returns registration ids in waiting order for one department and status name.
                // The result is an empty list when nothing matches.
                sql = string.Format(@"  select REG_ID from wv_depa_dispose_kh_dlw  where 1 = 1 and DEPA_ID ={0} and statName = '{1}' order by  START_WAIT_TIME  ", dep_id, EscapeSql(state));
            }
            else
            {
                sql = string.Format(@"  select REG_ID from wv_depa_dispose_kh_fendavio where 1 = 1 and DEPA_ID ={0} and statName = '{1}' order by  START_WAIT_TIME  ", dep_id, EscapeSql(state));
            }
            DataTable dt = query.GetTable(sql);
            List<int> list = new List<int>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                list.Add(Convert.ToInt32(dt.Rows[i]["REG_ID"]));
            }
            return list;
        }
        public bool IsSpecialDep(int dep_id)
        {
            bool b = false;
            // nvl turns a null flag into 0, so a department only counts as special when is_special
            // is greater than zero.
            string sql = string.Format(@" select nvl(t.is_special,0) is_special from jb_department_lst t where t.depa_id={0} ", dep_id);
            DataTable dt = query.GetTable(sql);
            // A missing department row, or a value that does not convert to an integer, leaves the
            // result false. The conversion error is swallowed.
            if (dt.Rows.Count!=0)
            {
                try
                {
                    int i = Convert.ToInt32(dt.Rows[0][0]);
                    if (i > 0)
                    {
                        b = true;
                    }
                }
                catch
                {
                }
            }
            return b;
        }

        public DataTable GetPaiduiStateNameByDepaID_Specail(int depaID)
        {
            // Same columns and ordering as GetPaiduiStateNameByDepaID, read from the
            // special-department view.
            string strSQL = @"select REG_ID as 编号,DEPA_NAME as 部门, BARCODE as 预约编号,NAME as 姓名, SEX_NAME as 性别,  DISPOSE_NUM as 排队号,  statName as 排队状态  from wv_depa_dispose_kh_dlw where depa_id = " + depaID + " order by status desc, Key,START_WAIT_TIME";
            return query.GetTable(strSQL);
        }
        public string GetSpecailTip(int reg_id)
        {
            string tip = string.Empty;
            // Rows with Status below 9 are included, one per special department this registration
            // is queued in.
            string sql = string.Format(" select w.DEPA_NAME,w.DISPOSE_NUM from wv_special_depa_dispose_kh w where w.Status<9 and reg_id={0} ", reg_id);
            DataTable dt = query.GetTable(sql);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row adds "name排在第N位" followed by 、. Rows A/3 and B/5 give "A排在第3位、B排在第5位、"
                // before trimming.
                tip += dt.Rows[i][0].ToString() + "排在第" + dt.Rows[i][1].ToString() + "位";
                tip += "、";
            }
            if (tip.Trim() != string.Empty)
            {
                // Drops the trailing 、 and wraps the text, giving " (A排在第3位、B排在第5位) ". With no
                // rows an empty string is returned.
                tip = tip.Remove(tip.Length - 1);
                tip = " (" + tip + ") ";
            }
            return tip;
        }
        public string GetSpecailTip_CC(int reg_id)
        {
            string tip = string.Empty;
            // Only the department name of the first matching row is used.
            string sql = string.Format(" select w.DEPA_NAME,w.queue_num from wv_special_depa_dispose_kh w where w.Status<9 and reg_id={0} ", reg_id);
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                tip += dt.Rows[0][0].ToString() + " ";
            }
            if (tip.Trim() != string.Empty)
            {
                // Removes the single space appended above, so one department A gives " (A) ".
                tip = tip.Remove(tip.Length - 1);
                tip = " (" + tip + ") ";
            }
            return tip;
        }
        
        #region "API"
        /// <summary>
        /// 从1001点击以后过站、加入科室排队
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="strBarcode"></param>
        /// <returns></returns>
        public CheckUpBE.pdResult JoinApi(string strWebApiIp, string strBarcode)
        {
            // Every API method follows this pattern. The host (and port, if given) is put into an
            // http URL. The request object is serialised to JSON and posted through
            // WebApiHelper.HttpApi. If the reply contains "错误" it is treated as a helper-level
            // error and wrapped as success false with code "-200"; otherwise it is deserialised
            // into the result type.
            CheckUpBE.pdResult resultObj = new CheckUpBE.pdResult();
            string url = string.Format(@"http://{0}/api/v1/queue/joindepartment", strWebApiIp);
            CheckUpBE.pdRequest pdqRequestObj = new CheckUpBE.pdRequest();
            pdqRequestObj.barcode = strBarcode;
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(pdqRequestObj);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            // This is a plain substring test, so any reply containing "错误", even well-formed JSON,
            // takes this branch with the raw text as the message.
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult));
                return resultObj;
            }
        }
        /// <summary>
        /// 从体检项目点击“保存并去下一个科室”过站、加入科室排队
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="pdReqeustNextObj"></param>
        /// <returns></returns>
        public CheckUpBE.pdResult SaveAndGotoNextKs(string strWebApiIp, CheckUpBE.pdReqeustNext pdReqeustNextObj)
        {
            // The caller builds the full request object; this method only serialises it and posts
            // it to the nextdepartment endpoint.
            CheckUpBE.pdResult resultObj = new CheckUpBE.pdResult();
            string url = string.Format(@"http://{0}/api/v1/queue/nextdepartment", strWebApiIp);
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(pdReqeustNextObj);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult));
                return resultObj;
            }
        }
        /// <summary>
        /// 排队中:调度屏幕，指定体检者完成所有项目的处理
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="pdBarcodeDepaObj"></param>
        /// <returns></returns>
        public CheckUpBE.pdResult AlterKhPaiduiState3Api(string strWebApiIp,CheckUpBE.pdBarcodeDepa pdBarcodeDepaObj)
        {
            CheckUpBE.pdResult resultObj = new CheckUpBE.pdResult();
            // Posts barcode and department to the enterdepartment endpoint with the same error
            // wrapping as JoinApi.
            string url = string.Format(@"http://{0}/api/v1/queue/enterdepartment", strWebApiIp);
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(pdBarcodeDepaObj);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult));
                return resultObj;
            }
        }
        /// <summary>
        /// 获取体检者终端屏幕显示信息
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="strBarcode"></param>
        /// <returns></returns>
        public CheckUpBE.pdResult getmessageApi(string strWebApiIp,string strBarcode)
        {
            CheckUpBE.pdResult resultObj = new CheckUpBE.pdResult();
            CheckUpBE.pdRequest pdqRequestObj = new CheckUpBE.pdRequest();
            pdqRequestObj.barcode = strBarcode;
            // Sends only the barcode, wrapped in pdRequest, and returns the display message the
            // service builds for that person.
            string url = string.Format(@"http://{0}/api/v1/queue/getmessage", strWebApiIp);
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(pdqRequestObj);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult));
                return resultObj;
            }
        }
        ///  <summary>
        /// 叫下一个
        ///  </summary>
        ///  <param name="strWebApiIp"></param>
        ///  <param name="callnextBE"></param>
        ///  <returns></returns> 
        public CheckUpBE.pdResult CallNext_API(string strWebApiIp, CheckUpBE.callnextBE callnextBE)
        {
            CheckUpBE.pdResult resultObj = new CheckUpBE.pdResult();
            // The caller's callnextBE object is serialised as is and posted to the callnext
            // endpoint.
            string url = string.Format(@"http://{0}/api/v1/queue/callnext", strWebApiIp);
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(callnextBE);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult));
                return resultObj;
            }
        }
        /// <summary>
        ///  获取科室列表
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <returns></returns>
        public CheckUpBE.pdResultList GetAllNamesAndID_API(string strWebApiIp)
        {
            CheckUpBE.pdResultList resultObj = new CheckUpBE.pdResultList();
            string url = string.Format(@"http://{0}/api/v1/queue/getdepartmentlist", strWebApiIp);
            // No request body is sent; the reply is converted into a list result type instead of
            // pdResult.
            string strResult = WebApiHelper.HttpApi(url, string.Empty, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResultList)(new JsonDataConvert()).JsonToClass(strResult, typeof(CheckUpBE.pdResultList));
                return resultObj;
            }
        }
        /// <summary>
        /// 判断是否排队中
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="pdBarcodeDepaObj"></param>
        /// <returns></returns>
        public CheckUpBE.pdResult2 isPaiDui_API(string strWebApiIp, CheckUpBE.pdBarcodeDepa pdBarcodeDepaObj)
        {
            CheckUpBE.pdResult2 resultObj = new CheckUpBE.pdResult2();
            // Shares the isqueue endpoint with IsqueueApi, but sends barcode plus department and
            // reads the reply as pdResult2.
            string url = string.Format(@"http://{0}/api/v1/queue/isqueue", strWebApiIp);
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(pdBarcodeDepaObj);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult2)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult2));
                return resultObj;
            }
        }
        /// <summary>
        /// 获取科室状态
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="dep_id"></param>
        /// <returns></returns>
        public CheckUpBE.pdResultState GetDepartmentPdState_API(string strWebApiIp,int dep_id)
        {
            CheckUpBE.pdResultState resultObj = new CheckUpBE.pdResultState();
            string url = string.Format(@"http://{0}/api/v1/queue/getqueuelist", strWebApiIp);
            // The JSON body is built by hand with the id as a bare number: department 5 gives {
            // "depa_id": 5}.
            string data = "{ \"depa_id\": " + dep_id + "}";
            string strResult = WebApiHelper.HttpApi(url, data, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResultState)(new JsonDataConvert()).JsonToClass(strResult, typeof(CheckUpBE.pdResultState));
                return resultObj;
            }
        }
        /// <summary>
        /// 是否排队中：在1001点击以后，防止重新过站
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="strBarcode"></param>
        /// <returns></returns>
        public CheckUpBE.pdResult IsqueueApi(string strWebApiIp, string strBarcode)
        {
            CheckUpBE.pdResult resultObj = new CheckUpBE.pdResult();
            // Sends only the barcode to isqueue and reads the reply as pdResult, unlike
            // isPaiDui_API.
            string url = string.Format(@"http://{0}/api/v1/queue/isqueue", strWebApiIp);
            CheckUpBE.pdRequest pdqRequestObj = new CheckUpBE.pdRequest();
            pdqRequestObj.barcode = strBarcode;
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(pdqRequestObj);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult));
                return resultObj;
            }
        }
        /// <summary>
        /// 终止、封禁:强制停止体检者的所有排队
        /// </summary>
        /// <param name="strWebApiIp"></param>
        /// <param name="strBarcode"></param>
        /// <returns></returns>
        public CheckUpBE.pdResult StopqueueApi(string strWebApiIp, string strBarcode)
        {
            CheckUpBE.pdResult resultObj = new CheckUpBE.pdResult();
            // API counterpart of Stop: posts the barcode to stopqueue, and errors are wrapped the
            // same way as in the other API calls.
            string url = string.Format(@"http://{0}/api/v1/queue/stopqueue", strWebApiIp);
            CheckUpBE.pdRequest pdqRequestObj = new CheckUpBE.pdRequest();
            pdqRequestObj.barcode = strBarcode;
            JsonDataConvert objConvert = new JsonDataConvert();
            string strJsonDataString = objConvert.ClassToJson(pdqRequestObj);
            string strResult = WebApiHelper.HttpApi(url, strJsonDataString, "post");
            if (strResult.Contains("错误"))
            {
                resultObj.success = false;
                resultObj.code = "-200";
                resultObj.message = strResult;
                return resultObj;
            }
            else
            {
                resultObj = (CheckUpBE.pdResult)objConvert.JsonToClass(strResult, typeof(CheckUpBE.pdResult));
                return resultObj;
            }
        }

        #endregion
    }
}

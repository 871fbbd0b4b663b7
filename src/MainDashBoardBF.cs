/*
 * Serves a main dashboard by running Oracle SQL that counts, lists or sums registrations,
 * check-ins, supplements, reports and department workloads for one day or a date range, and by
 * reading and saving a worker's workstation settings through stored procedures. Every method works
 * through the single OracleDataAccess object made in the constructor. The single-day count methods
 * open it when IsClosed is true and close it after their query. Several list and range methods
 * query without opening or closing it, so they run in whatever state the previous call left. Day
 * filters compare to_char(column,'yyyy-MM-dd') with the caller's string, while range filters build
 * to_date bounds from 00:00:00 on the start day to 23:59:59 on the end day. A few results are
 * reshaped in memory by merging, padding or grouping rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Websharp;
using Websharp.Data;
using System.Data;
using LogHelper;
using CheckUpInterFace;
using CommonAccess;

namespace CheckUpBF
{
    /// <summary>
    /// 主界面获取数据业务逻辑类
    /// </summary>
    public class MainDashBoardBF
    {
        /// <summary>
        /// The one database access object shared by every method of an instance, so all calls on
        /// the same instance share its open or closed state.
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// Creates the access object but does not open it. Some methods open it on demand when
        /// IsClosed is true; others call it as it stands.
        /// </summary>
        public MainDashBoardBF()
        { 
            oda = new OracleDataAccess();  
        
        }

        /// <summary>
        /// Returns the worker's role rows from the role view whose parent control is either of the
        /// two named parents, leaving out the row for the real-time list control itself. Worker_id
        /// is an int, so concatenating it puts only digits into the SQL. The connection is opened
        /// if closed but not closed afterwards, so it stays open for the next call.
        /// </summary>
        public DataTable GetRolesByWorker_IdForWorkDashBoard(int Worker_id)
        {
            string sql = @" select  WORKER_ID ,  NAME_ON_CTRL , CTRL_NAME , WORKER_NAME , REAL_NAME , DEPA_NAME from v_worker_fun_group__role "
                + " where(FATHER_NAME = 'barWorkStationSet' or FATHER_NAME = 'cheRealTimeDataList') and CTRL_Name!= 'cheRealTimeDataList'"
                + "  and worker_id =  " + Worker_id;
            DataTable dt = null;

            if (oda.IsClosed)
            {
                oda.Open();
            }
            dt = oda.ExecuteDataset(sql).Tables[0];

            return dt;
        }

        /// <summary>
        /// 获取工作台设置项
        /// </summary>
        /// <param name="Worker_id"></param>
        /// <returns></returns>
        public string GetWorkStaion_SetList(int Worker_id)
        {
            // Stays empty when the worker has no jb_WorkStation row, so callers get an empty
            // string rather than null for a worker with nothing saved.
            string strWorkStaion_SetList = string.Empty;

            //获取已设置的工作站源数据
            string sql = string.Format(@" select WorksetRoles from jb_WorkStation where worker_id={0} ", Worker_id);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
            // Only the first row's first column is used, and any further rows for the worker are
            // ignored. A DBNull cell also becomes an empty string through ToString.
            if (dt.Rows.Count != 0)
            {
                strWorkStaion_SetList = dt.Rows[0][0].ToString();
            }

            return strWorkStaion_SetList;
        }

        /// <summary>
        /// 保存工作台设置项
        /// </summary>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="strWorkSetRoles"></param>
        public void Insert_WorkStation(ref string errString, int workID, string strWorkSetRoles)
        {
            // This is the starting value of the output parameter. The procedure overwrites it, and
            // the method treats "0" as success.
            string p_flag = "0";

            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("p_worker_id", workID, DbType.Int32);
            dic.Add("p_worksetroles", strWorkSetRoles, DbType.String);
            dic.Add("p_flag", p_flag, DbType.String);

            // An output string parameter needs a fixed Size so a buffer exists for the value the
            // procedure returns. Without the Output direction the flag could not be read back
            // after the call.
            dic["p_flag"].Direction = ParameterDirection.Output;
            dic["p_flag"].Size = 100;

            // The connection is opened here without the IsClosed check the query methods use. It
            // is closed again right after the output flag has been read.
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_workstation", dic);

            // The flag is read as text. Any value other than "0", for example "3", takes the error
            // path below.
            p_flag = dic["p_flag"].Value.ToString();
            oda.Close();

            // On failure, a second procedure gets the flag as the error code and the worker id,
            // and its p_error_String output replaces errString. The caller's ref string therefore
            // changes only when saving failed and stays as passed in on success.
            if (p_flag != "0")
            {
                QueryParameterCollection dicErr = new QueryParameterCollection();
                dicErr.Add("p_error_code", p_flag, DbType.String);
                dicErr.Add("p_error_String", errString, DbType.String);
                dicErr.Add("p_worker_id", workID, DbType.Int32);

                // The parameter is marked output only, so the text errString held on entry is not
                // sent to the procedure. The returned message, up to the size of 300 set here, is
                // what the caller receives.
                dicErr["p_error_String"].Direction = ParameterDirection.Output;
                dicErr["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", dicErr);
                oda.Close();

                errString = dicErr["p_error_String"].Value.ToString();

            }

        }

        /// <summary>
        /// Uses the same view and worker filter as GetRolesByWorker_IdForWorkDashBoard, but the
        /// second parent name differs and no control is excluded. Only CTRL_NAME is returned, as
        /// one string per row. An empty list means the worker has no matching roles. The connection
        /// is left open.
        /// </summary>
        public List<string> GetRolesByWorker_IdForWorkDashBoard_List(int Worker_id)
        {
            string sql = @" select  WORKER_ID ,  NAME_ON_CTRL , CTRL_NAME , WORKER_NAME , REAL_NAME , DEPA_NAME from v_worker_fun_group__role "
                + " where(FATHER_NAME = 'barWorkStationSet' or FATHER_NAME = 'cheRealTimeData') "
                + "and worker_id =  " + Worker_id;
            DataTable dt = null;

            if (oda.IsClosed)
            {
                oda.Open();
            }
            dt = oda.ExecuteDataset(sql).Tables[0];

            List<string> lstRoles = new List<string>();
            // Rows keep the order the database returns, since the SQL has no order by. Repeated
            // CTRL_NAME values are kept as separate entries.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                lstRoles.Add(dt.Rows[i]["CTRL_NAME"].ToString());
            }
            return lstRoles;
        }

        /// <summary>
        /// 获取签到总人数
        /// </summary>
        public int GetCheckBeforeNumber(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts registrations in check state 22 or 23 whose create_time falls on
            // realTimeDate. to_char produces a zero-padded yyyy-MM-dd string, so the caller's date
            // must use exactly that form, or nothing matches and the count is 0.
            string sql = string.Format(" select count(reg_id) as checkBeforeCount from tj_regist where check_state_id in(22,23) and to_char(create_time,'yyyy-MM-dd') ='{0}' ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Every single-day count closes the connection after its query, so the next method
            // that checks IsClosed reopens it.
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetCheckBeforeNumber中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                // The count is logged twice: once as the raw cell text and once after parsing it
                // to int.
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetCheckBeforeNumber返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetCheckBeforeNumber返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            // An aggregate count with no group by always yields exactly one row, so Rows[0][0]
            // exists even on a day with no matches and then holds 0. The cell is turned into text
            // and parsed back into an int.
            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取体检中人数
        /// </summary>
        /// <returns></returns>
        public int GetCheckingNumber(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // The connection opened here is closed after the count query below.
            if (oda.IsClosed)
            {
                oda.Open();
            }
            string strAgeFilter = string.Empty;
            string sqlAge = @" select Para_values from jb_sys_para_lst where para_id=22000 ";
            DataTable dtAgeSet = oda.ExecuteDataset(sqlAge).Tables[0];

            // Counts registrations created on the day whose guide state is not 2 and whose check
            // state is one of the listed ids. A registration with a null guide_b_state_id also
            // drops out, because comparing null with != is never true in SQL.
            string sql = string.Format(" select count(reg_id) as checkingCount from tj_regist where guide_b_state_id!=2  and check_state_id in (3,27,28,32,33,34,35,36,37,44,46,47,50,51,52,54) and to_char(create_time,'yyyy-MM-dd') = '{0}'  ", SqlEscape(realTimeDate));
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetCheckingNumber中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetCheckingNumber返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetCheckingNumber返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取已体检人数
        /// </summary>
        public int GetCheckedNumber(string realTimeDate)
        {
            // Delegates to GetGuidelist1, so the checked count comes from guide state and state-21
            // time records rather than from the check-in table that GetGuidelist2 reads.
            return GetGuidelist1(realTimeDate);
        }

        /// <summary>
        /// 通过指引单获取已体检人数
        /// </summary>
        /// <returns></returns>
        public int GetGuidelist1(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts registrations with guide state 2 that have at least one tj_reg_time record in
            // state 21 dated realTimeDate. Because of the in subquery, a registration with several
            // such records is still counted once.
            string sql = string.Format(" select count(reg_id) from tj_regist where guide_b_state_id =2 and reg_id in(select reg_id from tj_reg_time where check_state_id=21 and to_char(time,'yyyy-MM-dd') = '{0}') ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGuidelist1中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGuidelist1返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGuidelist1返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }
        /// <summary>
        /// 通过签到来计算已体检人数
        /// </summary>
        /// <returns></returns>
        public int GetGuidelist2(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts every tj_check_in row dated realTimeDate. The SQL matches GetJoinNum2 apart
            // from whitespace, so both methods return the same number for the same day.
            string sql = string.Format(" select count(*) as checkinCount from tj_check_in where to_char(check_in_date,'yyyy-MM-dd') = '{0}'  ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGuidelist2中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGuidelist2返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGuidelist2返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取补检人数
        /// </summary>
        public int GetsupplyNum1(string realTimeDate)
        {
            DataSet ds = new DataSet();

            // Counts supplement rows on the day whose state text equals '去体检'. GetsupplyNum2
            // counts the same view and day without that filter, so this result never exceeds it
            // for the same date.
            string sql = string.Format(" select  count(supply_id) as supplyCount from v_ex_supply  where supply_state_cha='去体检' and to_char(supply_time,'yyyy-MM-dd') = '{0}'  ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法 GetsupplyNum1中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法 GetsupplyNum1返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法 GetsupplyNum1返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// Counts every supplement row whose supply_time falls on realTimeDate, whatever its state.
        /// Together with GetsupplyNum1 it gives a filtered and an unfiltered figure for the same
        /// day.
        /// </summary>
        public int GetsupplyNum2(string realTimeDate)
        {
            DataSet ds = new DataSet();
            string sql = string.Format(" select count(supply_id) as supplyAllCount  from v_ex_supply where to_char(supply_time, 'yyyy-MM-dd') = '{0}'  ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法 GetsupplyNum2中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法 GetsupplyNum2返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法 GetsupplyNum2返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取参加人数
        /// </summary>
        public int GetJoinNum1(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // count(distinct reg_id) makes a registration with several state-1 rows on the same
            // day count once. For example, three rows for one reg_id and one row for another give
            // 2.
            string sql = string.Format(" select count(distinct reg_id) as joinNum from v_hand where HAND_STATE = 1  and to_char(hand_time,'yyyy-MM-dd') = '{0}'   ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetJoinNum1中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetJoinNum1返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetJoinNum1返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// Counts check-in rows dated realTimeDate, one per row rather than per registration, so a
        /// registration checked in twice that day counts twice. GetRegisterNum returns this figure,
        /// and GetGuidelist2 runs the same SQL.
        /// </summary>
        public int GetJoinNum2(string realTimeDate)
        {
            DataSet ds = new DataSet();
            string sql = string.Format(" select count(*) as checkinCount from tj_check_in where to_char(check_in_date,'yyyy-MM-dd') = '{0}'   ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetJoinNum2中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetJoinNum2返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetJoinNum2返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 专门完成签到总人数统计
        /// </summary>
        public int GetRegisterNum(string realTimeDate)
        {
            // Returns exactly what GetJoinNum2 returns, so any change to that query changes this
            // statistic too.
            return GetJoinNum2(realTimeDate);
        }

        /// <summary>
        /// 作废指引单
        /// </summary>
        /// <returns></returns>
        public int GetNullifyGuideNum(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts registrations with guide state 3 that have a tj_reg_time record in state 50
            // on the day. The in subquery keeps each registration to a single count.
            string sql = string.Format(" select count(reg_id) from tj_regist where guide_b_state_id =3 and reg_id in(select reg_id from tj_reg_time where check_state_id=50 and to_char(time,'yyyy-MM-dd') = '{0}')  ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetNullifyGuideNum中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetNullifyGuideNum返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetNullifyGuideNum返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 申请补单
        /// </summary>
        /// <returns></returns>
        public int GetrepairNumNew(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // count(reg_id) skips rows whose reg_id is null, so a supplement request created that
            // day without a registration id is not counted.
            string sql = string.Format(" select count(reg_id) as NewAddCount from ex_supply where to_char(create_time,'yyyy-MM-dd') = '{0}'  ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetrepairNumNew中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetrepairNumNew返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetrepairNumNew返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取主检人数         
        /// </summary>
        public int GetmainCheckedNum(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts main-check view rows created on the day, leaving out main check state 5. Rows
            // with a null main_check_state_id also drop out, because a != comparison with null is
            // not true in SQL.
            string sql = string.Format(" select count(reg_id) as mainCheckedCount from ZYL_V_ZJ_MAIN_CHECK where main_check_state_id !=5 and to_char(create_time,'yyyy-MM-dd') = '{0}'  ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetmainCheckedNum中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetmainCheckedNum返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetmainCheckedNum返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());

        }

        /// <summary>
        /// 获取报告打印数量
        /// </summary>
        /// <returns></returns>
        public int GetreportPrintNum(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts distinct registrations with a state-55 time record on the day. A registration
            // with two such records that day adds one, not two.
            string sql = string.Format(" select  count(distinct reg_id) as printedcount from tj_reg_time where check_state_id=55 and to_char(time,'yyyy-MM-dd') = '{0}' ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportPrintNum中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportPrintNum返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportPrintNum返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取报告入库数量
        /// </summary>
        /// <param name="realTimeDate"></param>
        /// <returns></returns>
        public int GetreportInNum(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts storage rows whose in_time falls on the day. A row with a null in_time gives
            // null from to_char and is never matched.
            string sql = string.Format(" select count(reg_id) as InNum from tj_report_storage where to_char(in_time,'yyyy-MM-dd') = '{0}' ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportInNum中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportInNum返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportInNum返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取报告出库数量
        /// </summary>
        /// <param name="realTimeDate"></param>
        /// <returns></returns>
        public int GetreportOutNum(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // Counts the same storage table as GetreportInNum but by out_time. A row stored and
            // taken out on the same day therefore shows in both counts.
            string sql = string.Format(" select count(reg_id)  as OutNum from tj_report_storage where to_char(out_time, 'yyyy-MM-dd') = '{0}' ", SqlEscape(realTimeDate));
            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();

            if (ds == null)
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportOutNum中的ds为null\r\n", DateTime.Now.ToString()));
            }
            else
            {
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportOutNum返回的值1为：{1}\r\n", DateTime.Now.ToString(), ds.Tables[0].Rows[0][0].ToString()));
                LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetreportOutNum返回的值2为：{1}\r\n", DateTime.Now.ToString(), Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString())));
            }

            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取数据_今日科室工作量
        /// </summary>
        /// <returns></returns>
        public DataTable GetWorkData_Today(string realTimeDate)
        {
            DataSet ds = new DataSet();
            // The inner query groups the department view by department, charge item and price,
            // counting distinct registrations per item and multiplying that count by the price.
            // The outer query sums those figures per department and orders by personCount, highest
            // first. For example, one item priced 50 done for 4 people plus another priced 30 for
            // 2 people gives personCount 6 and money 260. One person with two items therefore
            // counts twice in a department's total.
            string sql = @" select distinct ksnameid,ksname,sum（personCount） as personCount,sum(money) as money from(
  select ksnameid, com_id, ksname, com_name as 体检收费项目,com_pay_price 项目收费价格, count(distinct(reg_id)) as personCount,com_pay_price* count(distinct(reg_id)) as money  from v_fendavio_tj_check_items_ksgzl where 1 = 1
  and to_char(modify_time,'yyyy-MM-dd') = '" + SqlEscape(realTimeDate) + "' group by ksnameid,ksname,com_id,com_name,com_pay_price) group by ksnameid,ksname  order by personCount desc ";

            if (oda.IsClosed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            // A filled DataSet keeps its rows after the connection is closed, so the table can be
            // returned after Close.
            return ds.Tables[0];

        }

        /// <summary>
        /// 获取体检团体的ID列表
        /// </summary>
        /// <returns></returns>
        private string GetGroupIds()
        {
            // Builds a comma-separated list of top-level group ids (father = 0), leaving out group
            // 7303, for use inside an SQL in (...) list. For rows 5, 8 and 12, the loop produces
            // "5,8,12," and the trailing comma is then cut to give "5,8,12".
            string strGroupId = string.Empty;
            string sql = " select group_id from tt_groups where father = 0 and group_id<>7303 ";
            DataTable dtGroupId = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];
            for (int i = 0; i < dtGroupId.Rows.Count; i++)
            {
                strGroupId += dtGroupId.Rows[i][0].ToString();
                strGroupId += ",";
            }
            // The check avoids calling Remove(-1) on an empty string, which would throw when no
            // group rows exist.
            if (!string.IsNullOrEmpty(strGroupId))
            {
                strGroupId = strGroupId.Remove(strGroupId.Length - 1);
            }
            return strGroupId;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays a single SQL string literal; for
            // example, "a'b" becomes "a''b". A null input returns null, which concatenation and
            // string.Format turn into an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取数据_今日团体情况
        /// </summary>
        /// <param name="realTimeDate"></param>
        /// <returns></returns>
        public DataTable GetGroupData_Today(string realTimeDate)
        {
            // Turns the day into an inclusive window from 00:00:00 to 23:59:59 on create_time. The
            // window is passed on as a ready-made "and (...)" text fragment, so QueryGroup
            // receives condition text rather than dates.
            string strBeginTime = SqlEscape(realTimeDate);
            string startTime = strBeginTime;
            string endTime = strBeginTime;
            startTime += " 00:00:00";
            endTime += " 23:59:59";
            string timeCondition = "and (create_time >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss'))";

            string strGroupIds = GetGroupIds();
            GroupPayQueryBF dalGroupPayQuery = new GroupPayQueryBF();
            //查询某些团体的收费明细
            DataTable source = dalGroupPayQuery.QueryGroup(strGroupIds, timeCondition, false);

            // 人数列设置为int类型
            DataTable dt = source.Clone();
            // Clone copies the columns without any rows, and that is what allows DataType to be
            // changed, since a column's type can only be switched while the table holds no data.
            // Every column whose name contains 人数 becomes int, including the three head-count
            // columns filled below.
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.Contains("人数"))
                {
                    col.DataType = typeof(int);
                }
            }
            // Only the thirteen named columns are copied, so any other column the source has is
            // left unset in the copy. The head counts pass through StaticTool.ToInt so they fit
            // the int columns set above.
            foreach (DataRow row in source.Rows)
            {
                DataRow row1 = dt.NewRow();
                row1["groupID"] = row["groupID"];
                row1["团体名称"] = row["团体名称"];
                row1["团体级别"] = row["团体级别"];
                row1["应收金额"] = row["应收金额"];
                row1["实收金额"] = row["实收金额"];
                row1["未缴金额"] = row["未缴金额"];
                row1["是否完成缴费"] = row["是否完成缴费"];
                row1["应检总人数"] = StaticTool.ToInt(row["应检总人数"]);
                row1["已检总人数"] = StaticTool.ToInt(row["已检总人数"]);
                row1["未检总人数"] = StaticTool.ToInt(row["未检总人数"]);
                row1["是否完成体检"] = row["是否完成体检"];
                row1["团体联系方式"] = row["团体联系方式"];
                row1["备注"] = row["备注"];

                dt.Rows.Add(row1);
            }

            // 排序
            dt.DefaultView.Sort = "已检总人数 desc";
            // Sorting on the int column orders numerically, whereas as text "9" would sort above
            // "10". ToTable materialises the sorted view as a new table in that order.
            dt = dt.DefaultView.ToTable();
            return dt;
        }

        /// <summary>
        /// 获取数据_今日团体情况_第二版未检查的数量提取SQl修改
        /// </summary>
        /// <param name="realTimeDate"></param>
        /// <returns></returns>
        public DataTable GetGroupData_Today2(string realTimeDate)
        {
            // The first query counts each group's registrations on the day and adds YesCount and
            // NoCount as zero placeholders. The second query counts that day's check-ins per group
            // by joining the client, registration and check-in tables. Group 7303 is left out of
            // both.
            string sql = string.Format(@" select group_id, V_CLIENT_BASE_INFO_group_name as group_name, count(reg_id) as AllCount,0 as YesCount,0 as NoCount from V_TT_GR_BATCH_REGIST_CLIENT_YL  where group_id<>7303 and to_char(regtime,'yyyy-MM-dd') = '{0}' group by group_id,V_CLIENT_BASE_INFO_group_name  ", SqlEscape(realTimeDate));
            string sql2 = string.Format(@" select group_id, group_name, count(ccode) as YesCount from V_CLIENT_BASE_INFO_YL c inner join tj_regist r on c.cid=r.cid inner join tj_check_in  t on r.reg_id=t.reg_id  where group_id<>7303 and to_char(t.check_in_date,'yyyy-MM-dd') = '{0}' group by group_id,group_name ", SqlEscape(realTimeDate));

            LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGroupData_Today2中的sql1：{1}\r\n", DateTime.Now.ToString(), sql.ToString()));
            // Both queries run without an IsClosed check or a Close, so they use the connection in
            // the state the previous call left.
            DataTable source = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];

            LogerHelper.InfoLog(string.Format("\r\n{0} 主界面方法GetGroupData_Today2中的sql2：{1}\r\n", DateTime.Now.ToString(), sql2.ToString()));
            DataTable dtYesCount = oda.ExecuteDataset(CommandType.Text, sql2).Tables[0];
            LogerHelper.InfoLog(string.Format("\r\n主界面方法GetGroupData_Today2中的sql1和sql2执行完毕\r\n"));
            // Matches the two results with a nested loop on group_id compared as text, stopping at
            // the first match. For a group with AllCount 10 and YesCount 7, the row becomes
            // YesCount 7 and NoCount 3. A group with no check-ins keeps both placeholders at 0,
            // and a check-in group absent from the first query is dropped.
            for (int i = 0; i < source.Rows.Count; i++)
            {
                for (int j = 0; j < dtYesCount.Rows.Count; j++)
                {
                    if (source.Rows[i]["group_id"].ToString() == dtYesCount.Rows[j]["group_id"].ToString())
                    {
                        source.Rows[i]["YesCount"] = dtYesCount.Rows[j]["YesCount"];
                        LogerHelper.InfoLog(string.Format("\r\n主界面方法GetGroupData_Today2中的未到人数1:{0} and {1} \r\n", source.Rows[i]["AllCount"].ToString(), dtYesCount.Rows[j]["YesCount"].ToString()));
                        source.Rows[i]["NoCount"] = StaticTool.ToInt(source.Rows[i]["AllCount"]) - StaticTool.ToInt(dtYesCount.Rows[j]["YesCount"]);
                        LogerHelper.InfoLog(string.Format("\r\n主界面方法GetGroupData_Today2中的未到人数2\r\n"));
                        break;
                    }
                }
            }
            return source;


        }

        /// <summary>
        /// 近期 签到时间内
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataTable GetNearCheckedNum(String startDate, string endDate)
        {
            DataSet ds = new DataSet();
            // Groups check-ins by day within the inclusive range. Comparing yyyy-MM-dd strings
            // with >= and <= works because the zero-padded form sorts in the same order as the
            // dates.
            string sql = "  select count(reg_id) as counts, to_char(check_in_date, 'yyyy-MM-dd') as checkindate from tj_check_in " +
                         " where to_char(check_in_date, 'yyyy-MM-dd') >= '" + SqlEscape(startDate) + "' " +
                         " and to_char(check_in_date,'yyyy-MM-dd') <= '" + SqlEscape(endDate) + "' " +
                         " group by to_char(check_in_date, 'yyyy-MM-dd') " +
                         " order by checkindate ";
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];

            // 对数据进行补遗
            DateTime date1 = StaticTool.ToDataTime(startDate);
            // Both bounds are parsed back into DateTime to build one output row per calendar day.
            // Days without check-ins therefore appear with a count of 0 instead of being missing.
            DateTime date2 = StaticTool.ToDataTime(endDate);

            DataTable dt3 = new DataTable();
            dt3.Columns.Add("checkDate", typeof(string));
            dt3.Columns.Add("checkCount", typeof(int));
            // 日期相减获取天数
            TimeSpan t = date2.Subtract(date1).Duration();
            // Duration makes the span non-negative and Days keeps only whole days. Equal start and
            // end dates give 0 days and one row, and a start three days before the end gives four
            // rows. Rows always count forward from date1.
            int days = t.Days;
            DataRow row2 = null;
            for (int i = 0; i <= days; i++)
            {
                row2 = dt3.NewRow();
                row2["checkDate"] = date1.AddDays(i).ToString("yyyy-MM-dd");
                row2["checkCount"] = 0;
                dt3.Rows.Add(row2);
            }

            // Fills each generated day from the query result by matching the formatted date text,
            // and the first match wins. Query dates outside the generated days are ignored.
            for (int i = 0; i < dt3.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (dt3.Rows[i]["checkDate"].ToString() == dt.Rows[j]["checkindate"].ToString())
                    {
                        dt3.Rows[i]["checkCount"] = dt.Rows[j]["counts"];
                        break;
                    }
                }
            }

            return dt3;

        }

        /// <summary>
        /// 获取报告领取情况
        /// </summary>
        /// <returns></returns>
        public DataTable GetReportOutByGroup(string realTimeDate)
        {
            // The result has one row per group, holding the reports collected on realTimeDate and
            // the reports still uncollected, whatever their date.
            DataTable dtNew = new DataTable();
            dtNew.Columns.Add("团体名称", typeof(string));
            dtNew.Columns.Add("今日领取数", typeof(int));
            dtNew.Columns.Add("剩余未领数", typeof(int));

            // Group 7303 and rows without a BatchId are excluded. The ordering only decides the
            // row order within each group.
            string sql = " select 团体ID,团体名称,报表状态ID,领取时间  from V_TJ_REPORT_STORAGE_OUT where 团体ID<>7303 and BatchId is not null order by 团体ID,报表状态ID ";
            DataTable dtSource = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];

            // Groups the rows in memory by group id. Field<decimal> requires the id column to hold
            // decimal values. Each group copies its rows into its own DataTable for the filters
            // below, and the group's name is taken from its first row.
            var results = from t in dtSource.AsEnumerable()
                          group t by t.Field<decimal>("团体ID") into g
                          select new
                          {
                              GroupID = g.Key,
                              GroupName = g.First().Field<string>("团体名称"),
                              AllCount = g.Count(),
                              ToDataTable = g.CopyToDataTable()
                          };

            DataRow row;
            DataView dv;
            int yesCount;
            DataView dv2;
            int nowCount;
            foreach (var g in results)
            {
                //遍历每个团体的数据
                //导出团体ID
                int groupId = StaticTool.ToInt(g.GroupID);
                //导出团体名称
                string groupName = g.GroupName;
                //导出总人数
                int AllCount = g.AllCount;
                // 根据表结构条件导出已领取总人数
                dv = g.ToDataTable.AsEnumerable().Where(w => StaticTool.ToInt(w["报表状态ID"]) == 3 && StaticTool.ToDataTime(w["领取时间"]).ToString("yyyy-MM-dd") == realTimeDate).AsDataView();
                // A report counts as collected today when its status id is 3 and its collection
                // time, formatted as yyyy-MM-dd, equals realTimeDate exactly, so the caller must
                // pass that same form. The remaining count takes every row whose status is not 3,
                // whatever its date. For example, rows in statuses 3, 3 and 1, with one of the 3s
                // collected today, give 1 and 1.
                yesCount = dv.ToTable().Rows.Count;
                dv2 = g.ToDataTable.AsEnumerable().Where(w => StaticTool.ToInt(w["报表状态ID"]) != 3).AsDataView();
                nowCount = dv2.ToTable().Rows.Count;
                row = dtNew.NewRow();
                row["团体名称"] = groupName;
                row["今日领取数"] = yesCount;
                row["剩余未领数"] = nowCount;

                dtNew.Rows.Add(row);

            }
            // Sorted by today's collections, highest first, and copied into a new table so the
            // returned rows follow that order.
            dtNew.DefaultView.Sort = "今日领取数 desc ";
            dtNew = dtNew.DefaultView.ToTable();
            return dtNew;

        }

        /// <summary>
        /// 获取科室工作数据
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="ksidList"></param>
        /// <returns></returns>
        public DataTable GetKsListAndWorkNum(string strDate, string ksidList)
        {
            // ksidList must not be null, since Trim is called on it. A blank or whitespace value
            // means all departments. Otherwise it is placed verbatim inside in (...), so it must
            // already be a comma-separated id list such as "3,7". Each department's figure is its
            // number of distinct registrations with a modification on strDate.
            string strEmpty = string.Empty;
            if (ksidList.Trim() == string.Empty)
            {
                strEmpty = " select distinct ksnameid,ksname,count(distinct(reg_id)) as personCount " +
                            " from v_ksListAndWorkNum where 1 = 1 " +
                            " and to_char(modify_time,'yyyy-MM-dd') = '" + SqlEscape(strDate.Trim()) + "'  group by ksnameid,ksname ";
            }
            else
            {
                strEmpty = " select distinct ksnameid,ksname,count(distinct(reg_id)) as personCount " +
                            " from v_ksListAndWorkNum where 1 = 1 " +
                            " and to_char(modify_time,'yyyy-MM-dd') = '" + SqlEscape(strDate.Trim()) + "'  and ksnameid in (" + ksidList + ") " +
                            " group by ksnameid,ksname ";
            }
            return oda.ExecuteDataset(CommandType.Text, strEmpty).Tables[0];

        }

        /// <summary>
        /// 获取个检收入看板排行列表
        /// </summary>
        /// <param name="strDateStart"></param> 
        /// <param name="strDateEnd"></param> 
        /// <returns></returns>
        public DataTable GetPersonBoard(string strDateStart, string strDateEnd, string strTradeList)
        {
            // Both branches count distinct registrations without a group name per trade type and
            // sum book_discont_price. They cover registrations with a payment modified between
            // 00:00:00 on the start day and 23:59:59 on the end day. A non-blank strTradeList adds
            // a verbatim in (...) filter on trade_type_id, and it must not be null because Trim is
            // called on it.
            string strEmpty = string.Empty;
            if (strTradeList.Trim() != string.Empty)
            {
                strEmpty = " select tj_trade_type.trade_type_id,tj_trade_type.trade_type_name, count(distinct(tt.reg_id)) as 体检人次, " +
                            " sum(tt.book_discont_price) as 金额 " +
                            " from V_FENDAVIO_REG_CLIENT_check_state tt " +
                            " inner join tj_trade_type on tt.trade_type_id = tj_trade_type.trade_type_id " +
                            " where tt.regin_groupName is null " +
                            " and tt.reg_id  in (select reg_id from sf_check_pay where modify_time >= to_date('" + SqlEscape(strDateStart) + " 00:00:00', 'yyyy-MM-dd hh24:mi:ss') " +
                            " and modify_time <= to_date('" + SqlEscape(strDateEnd) + " 23:59:59', 'yyyy-MM-dd hh24:mi:ss')) " +
                            " and tj_trade_type.trade_type_id in (" + strTradeList + ") " +
                            " group by tj_trade_type.trade_type_id,tj_trade_type.trade_type_name";
            }
            else
            {
                strEmpty = " select tj_trade_type.trade_type_id,tj_trade_type.trade_type_name, count(distinct(tt.reg_id)) as 体检人次, " +
                                        " sum(tt.book_discont_price) as 金额 " +
                                        " from V_FENDAVIO_REG_CLIENT_check_state tt " +
                                        " inner join tj_trade_type on tt.trade_type_id = tj_trade_type.trade_type_id " +
                                        " where tt.regin_groupName is null " +
                                        " and tt.reg_id  in (select reg_id from sf_check_pay where modify_time >= to_date('" + SqlEscape(strDateStart) + " 00:00:00', 'yyyy-MM-dd hh24:mi:ss') " +
                                        " and modify_time <= to_date('" + SqlEscape(strDateEnd) + " 23:59:59', 'yyyy-MM-dd hh24:mi:ss')) " +
                                        " group by tj_trade_type.trade_type_id,tj_trade_type.trade_type_name";
            }
            return oda.ExecuteDataset(CommandType.Text, strEmpty).Tables[0];
        }

        /// <summary>
        /// 获取团检收入看板排行列表
        /// </summary>
        /// <param name="strDateStart"></param> 
        /// <param name="strDateEnd"></param> 
        /// <returns></returns>
        public DataTable GetGroupBoard(string strDateStart, string strDateEnd, string strGroupList)
        {
            // Works like GetPersonBoard but for registrations that do have a group name, grouped
            // by group id and name. strGroupList behaves like strTradeList: blank means all
            // groups, otherwise it is a verbatim comma-separated id list, and null is not allowed
            // because of Trim.
            string strEmpty = string.Empty;
            if (strGroupList.Trim() != string.Empty)
            {
                strEmpty = " select tt.regin_groupid as 团体Id, nvl(tt.regin_groupName,null) as 团体名称, count(distinct(tt.reg_id)) as 体检人次, " +
                            " sum(tt.book_discont_price) as 金额 " +
                            " from V_FENDAVIO_REG_CLIENT_check_state tt " +
                            " where tt.regin_groupName is not null " +
                            " and tt.reg_id  in (select reg_id from sf_check_pay where modify_time >= to_date('" + SqlEscape(strDateStart) + " 00:00:00', 'yyyy-MM-dd hh24:mi:ss') " +
                            " and modify_time <= to_date('" + SqlEscape(strDateEnd) + " 23:59:59', 'yyyy-MM-dd hh24:mi:ss')) " +
                            " and tt.regin_groupid in (" + strGroupList + ") " +
                            " group by tt.regin_groupid,tt.regin_groupName ";
            }
            else
            {
                strEmpty = " select tt.regin_groupid as 团体Id, nvl(tt.regin_groupName,null) as 团体名称, count(distinct(tt.reg_id)) as 体检人次, " +
                            " sum(tt.book_discont_price) as 金额 " +
                            " from V_FENDAVIO_REG_CLIENT_check_state tt " +
                            " where tt.regin_groupName is not null " +
                            " and tt.reg_id  in (select reg_id from sf_check_pay where modify_time >= to_date('" + SqlEscape(strDateStart) + " 00:00:00', 'yyyy-MM-dd hh24:mi:ss') " +
                            " and modify_time <= to_date('" + SqlEscape(strDateEnd) + " 23:59:59', 'yyyy-MM-dd hh24:mi:ss')) " +
                            " group by tt.regin_groupid,tt.regin_groupName ";
            }
            return oda.ExecuteDataset(CommandType.Text, strEmpty).Tables[0];
        }

        /// <summary>
        /// 获取当日签到体检信息_签到中
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        public DataTable GetTodayCheckInfo_BeforeCheck(string strDate)
        {
            // Combines two sets. The first is registrations in check state 22 or 40 whose
            // arrangement is dated strDate. The second is registrations in state 23 created on
            // strDate that have no check-in on strDate. union drops rows identical in every
            // column, so a registration found by both parts appears once. In each status
            // subselect, rownum = 1 limits the counted check-in rows to one before count runs, so
            // decode only sees 0 or 1 and maps them to the two status texts.
            string strEmpty = " select tj_regist.barcode as 预约单号,kh_client.name as 姓名,jb_sex_lst.sex_name as 性别,tj_regist.reg_age as 登记时年龄,"
                           + " kh_client_info.identity_card as 身份证号,get_mobile_by_cid(kh_client.cid) as 手机"
                           + " ,tj_check_state.check_state_name as 体检状态"
                           + " ,( select decode(count(reg_id),0,'未签到',1,'已签到')  from tj_check_in t where t.reg_id = tj_regist.reg_id and rownum=1) as 签到状态"
                           + " ,(select k.guide_back_state_name from tj_guide_b_state k where k.guide_back_state_id = tj_regist.guide_b_state_id and rownum=1) as 指引单状态"
                           + " from tj_regist inner join kh_client on tj_regist.cid = kh_client.cid"
                           + " inner join jb_sex_lst on jb_sex_lst.sex_id = kh_client.sex_id"
                           + " inner join kh_client_info on kh_client_info.cid = kh_client.cid"
                           + " inner join tj_check_state on tj_check_state.check_state_id=tj_regist.check_state_id"
                           + " inner join tj_arrange on tj_arrange.arrange_id = tj_regist.arrange_id"
                           + " where 1=1 and (tj_regist.check_state_id=22 or tj_regist.check_state_id=40)"
                           + " and to_char(tj_arrange.state_time,'yyyy-MM-dd') = '" + SqlEscape(strDate) + "' "
                           + " union"
                           + " select tj_regist.barcode as 预约单号,kh_client.name as 姓名,jb_sex_lst.sex_name as 性别,tj_regist.reg_age as 登记时年龄,"
                           + " kh_client_info.identity_card as 身份证号,get_mobile_by_cid(kh_client.cid) as 手机"
                           + " ,tj_check_state.check_state_name as 体检状态"
                           + " ,( select decode(count(reg_id),0,'未签到',1,'已签到')  from tj_check_in t where t.reg_id = tj_regist.reg_id and rownum=1) as 签到状态"
                           + " ,(select k.guide_back_state_name from tj_guide_b_state k where k.guide_back_state_id = tj_regist.guide_b_state_id and rownum=1) as 指引单状态"
                           + " from tj_regist inner join kh_client on tj_regist.cid = kh_client.cid"
                           + " inner join jb_sex_lst on jb_sex_lst.sex_id = kh_client.sex_id"
                           + " inner join kh_client_info on kh_client_info.cid = kh_client.cid"
                           + " inner join tj_check_state on tj_check_state.check_state_id=tj_regist.check_state_id"
                           + " where 1=1"
                           + " and tj_regist.check_state_id=23 "
                           + " and to_char(tj_regist.create_time,'yyyy-MM-dd') = '" + SqlEscape(strDate) + "' "
                           + @" and tj_regist.reg_id not in 
                                (select reg_id from tj_check_in a where  to_char(a.check_in_date,'yyyy-MM-dd') = '" + SqlEscape(strDate) + "' ) ";
            return oda.ExecuteDataset(CommandType.Text, strEmpty).Tables[0];
        }

        /// <summary>
        /// 获取当日签到体检信息_未签到
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        public DataTable GetTodayCheckInfo_NotCheck(string strDate)
        {
            // Reads a fixed column list from a prepared view, keeping rows whose 签到时间 falls on
            // strDate. A row with a null 签到时间 never matches.
            string strEmpty = " select 预约单号,姓名,性别,登记时年龄,身份证号,手机,体检状态,签到状态,指引单状态 from v_TodayNotCheckInfo where 1=1";
            strEmpty += " and  to_char(签到时间,'yyyy-MM-dd') ='" + SqlEscape(strDate) + "'  ";
            return oda.ExecuteDataset(CommandType.Text, strEmpty).Tables[0];
        }
        /// <summary>
        /// Returns the same columns with the same day filter as GetTodayCheckInfo_NotCheck, read
        /// from v_TodayCheckingInfo instead.
        /// </summary>
        public DataTable GetTodayCheckInfo_Checking(string strDate)
        {
            string strEmpty = " select 预约单号,姓名,性别,登记时年龄,身份证号,手机,体检状态,签到状态,指引单状态 from v_TodayCheckingInfo where 1=1 ";
            strEmpty += " and  to_char(签到时间,'yyyy-MM-dd') ='" + SqlEscape(strDate) + "'  ";
            return oda.ExecuteDataset(CommandType.Text, strEmpty).Tables[0];
        }
        /// <summary>
        /// Returns the same columns with the same day filter as GetTodayCheckInfo_NotCheck, read
        /// from v_TodayCheckedInfo instead.
        /// </summary>
        public DataTable GetTodayCheckInfo_Checked(string strDate)
        {
            string strEmpty = " select 预约单号,姓名,性别,登记时年龄,身份证号,手机,体检状态,签到状态,指引单状态 from v_TodayCheckedInfo where 1=1 ";
            strEmpty += " and  to_char(签到时间,'yyyy-MM-dd') ='" + SqlEscape(strDate) + "'  ";
            return oda.ExecuteDataset(CommandType.Text, strEmpty).Tables[0];
        }

        /// <summary>
        /// 根据条件获取团体信息
        /// </summary>
        /// <param name="sqlcondtion"></param>
        /// <returns></returns>
        public System.Data.DataTable GetGroupListByCondtion(string sqlcondtion)
        {
            // sqlcondtion is appended verbatim after where 1=1, so it must begin with and, as in "
            // and t.x = 1". An empty or null condition returns every row of the view.
            string sql = " select * from v_groupdoashborad_1 t where 1=1 " + sqlcondtion;
            return oda.ExecuteDataset(sql).Tables[0];

        }

        /// <summary>
        /// 获取团体签到人数
        /// </summary>
        /// <param name="strDate_Start"></param>
        /// <param name="strDate_End"></param>
        /// <returns></returns>
        public int GetCheckInCount_Group(string strDate_Start, string strDate_End)
        {
            // Counts check-ins inside the inclusive day range whose reg_id appears in
            // tt_gr_batchl_reg. Because of the inner join, a reg_id listed several times there is
            // counted once per listing. The aggregate always returns one row, so Rows[0][0] is
            // present for StaticTool.ToInt.
            string sql = " select distinct(count(t.reg_id)) as checkInCount from tj_check_in t "
                        + " inner join tt_gr_batchl_reg tt on t.reg_id = tt.reg_id"
                        + " where 1=1"
                        + " and t.check_in_date >= to_date('" + SqlEscape(strDate_Start) + " 00:00:00', 'yyyy-MM-dd hh24:mi:ss')"
                        + " and t.check_in_date <= to_date('" + SqlEscape(strDate_End) + " 23:59:59', 'yyyy-MM-dd hh24:mi:ss') ";
            return StaticTool.ToInt(oda.ExecuteDataset(sql).Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// 获取个检签到人数
        /// </summary>
        /// <param name="strDate_Start"></param>
        /// <param name="strDate_End"></param>
        /// <returns></returns>
        public int GetCheckInCount(string strDate_Start, string strDate_End)
        {
            // Counts every check-in row between 00:00:00 on the start day and 23:59:59 on the end
            // day, with no group filter. It therefore covers the rows GetCheckInCount_Group
            // counts.
            string sql = " select distinct(count(t.reg_id)) as checkinCount from tj_check_in t"
                        + " where 1=1"
                        + " and t.check_in_date>=to_date('" + SqlEscape(strDate_Start) + " 00:00:00','yyyy-MM-dd hh24:mi:ss')"
                        + " and t.check_in_date<=to_date('" + SqlEscape(strDate_End) + " 23:59:59','yyyy-MM-dd hh24:mi:ss') ";
            return StaticTool.ToInt(oda.ExecuteDataset(sql).Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// 获取预约总数
        /// </summary>
        /// <param name="strDate_Start"></param>
        /// <param name="strDate_End"></param>
        /// <returns></returns>
        public int GetBookingCount_Up(string strDate_Start, string strDate_End)
        {
            // Counts registrations with reg_source 1 and a non-null interfacs_no whose arrangement
            // state_time lies in the inclusive window.
            string sql = @"select count(reg_id) as bookingCount_Up from tj_regist t inner join tj_arrange ta
                            on t.arrange_id=ta.arrange_id where 1=1
                            and t.reg_source=1 and t.interfacs_no is not null
                            and ta.state_time>=to_date('" + SqlEscape(strDate_Start) + " 00:00:00','yyyy-MM-dd hh24:mi:ss')"
                            + " and ta.state_time<=to_date('" + SqlEscape(strDate_End) + " 23:59:59','yyyy-MM-dd hh24:mi:ss') ";
            return StaticTool.ToInt(oda.ExecuteDataset(sql).Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// 获取第三方预约总数
        /// </summary>
        /// <param name="strDate_Start"></param>
        /// <param name="strDate_End"></param>
        /// <returns></returns>
        public int GetBookingCount_Down(string strDate_Start, string strDate_End)
        {
            // Counts registrations whose reg_source is 0 or null, with nvl turning null into 0, in
            // the same arrangement window. Registrations with reg_source 1 and a null
            // interfacs_no, or with any other reg_source value, are counted by neither this method
            // nor GetBookingCount_Up.
            string sql = @"select count(reg_id) as bookingCount_Up from tj_regist t inner join tj_arrange ta
                            on t.arrange_id=ta.arrange_id where 1=1
                            and nvl(t.reg_source,0)=0
                            and ta.state_time>=to_date('" + SqlEscape(strDate_Start) + " 00:00:00','yyyy-MM-dd hh24:mi:ss')"
                            + " and ta.state_time<=to_date('" + SqlEscape(strDate_End) + " 23:59:59','yyyy-MM-dd hh24:mi:ss') ";

            return StaticTool.ToInt(oda.ExecuteDataset(sql).Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// 获取套餐，团体信息，用于核算
        /// </summary>
        /// <returns></returns>
        public DataTable GetMoney_Data(string strDate_Start, string strDate_End)
        {
            // Reads accounting rows whose 签到时间 lies in the inclusive window. A null 收费价格 is
            // returned as 0, so callers can sum the column directly.
            string sql = @" select 类型,总团体,团体,套餐名称,nvl(收费价格,0) as 收费价格,登记ID,收费类型 from v_account_all_should_pay_2 t where 1=1 
                            and (签到时间 >= to_date('" + SqlEscape(strDate_Start) + " 00:00:00','yyyy-MM-dd hh24:mi:ss') "
                            + " and 签到时间 <=  to_date('" + SqlEscape(strDate_End) + " 23:59:59','yyyy-MM-dd hh24:mi:ss')) ";
            DataTable dt = null;

            dt = oda.ExecuteDataset(sql).Tables[0];

            return dt;
        }

        /// <summary>
        /// 获取预约套餐数据
        /// </summary>
        /// <param name="strDate_Start"></param>
        /// <param name="strDate_End"></param>
        /// <returns></returns>
        public DataTable GetBookingMeal_Data(string strDate_Start, string strDate_End)
        {
            // Returns one row per registration whose arrangement falls in the window, with its
            // meal name and a group id computed row by row by get_currentGroup_Id in the database.
            string sql = @"  select t.meal_name,t.reg_id,get_currentGroup_Id(t.reg_id) as group_id from tj_regist t inner join  tj_arrange ta
                            on t.arrange_id=ta.arrange_id
                            where 1=1
                            and ta.state_time>=to_date('" + SqlEscape(strDate_Start) + " 00:00:00','yyyy-MM-dd hh24:mi:ss')"
                                + " and ta.state_time<=to_date('" + SqlEscape(strDate_End) + " 23:59:59','yyyy-MM-dd hh24:mi:ss')  ";

            return oda.ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 获取预约科室数据
        /// </summary>
        /// <param name="strDate_Start"></param>
        /// <param name="strDate_End"></param>
        /// <returns></returns>
        public DataTable GetBookingKS_Data(string strDate_Start, string strDate_End)
        {
            // The inner query lists each meal item of the registrations arranged in the window,
            // mapped to a department name by get_ksname_bycomid. The outer query counts distinct
            // registrations per department, so a registration with three items in one department
            // counts once there.
            string sql = @" select count(distinct(reg_id)) as count,ksname from 
                            (
                               select  get_ksname_bycomid(com_id) as ksname,reg_id from v_tj_person_meal where 1=1 
                               and reg_id in
                               (
                                  select t.reg_id from tj_regist t inner join  tj_arrange ta on t.arrange_id=ta.arrange_id where 1=1
                                  and ta.state_time>=to_date('" + SqlEscape(strDate_Start) + " 00:00:00','yyyy-MM-dd hh24:mi:ss')"
                               + " and ta.state_time<=to_date('" + SqlEscape(strDate_End) + " 23:59:59','yyyy-MM-dd hh24:mi:ss') "
                               + @"
                                )
 
                             ) group by ksname ";

            return oda.ExecuteDataset(sql).Tables[0];
        }


        /// <summary>
        /// 获取当年科室工作数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetKsWorkData_NowYear()
        {
            // Custom DateTime formats copy the literal 01-01 digits, so this yields 1 January of
            // the current year by the application's clock. The upper bound is the database's
            // sysdate, so the range runs from the start of that year to the database's current
            // time.
            string now = DateTime.Now.ToString("yyyy-01-01");
            // distinct over reg_id, department and modify_time keeps one row for each
            // registration, department and modification time, leaving any aggregation per
            // department or date to the caller.
            string sql = @" select distinct reg_id, ksnameid,ksname,modify_time  from v_ksListAndWorkNum t where t.modify_time is not null
                             and t.modify_time >=to_date('" + now + " 00:00:00','yyyy-MM-dd hh24:mi:ss')"
                         + " and t.modify_time <=sysdate ";
            return oda.ExecuteDataset(sql).Tables[0];
        }

    }
}

/*
 * Reads and updates how registrations are handed out for first-pass review (初审) and later
 * extraction, and reports work counts per worker and per day. Every method uses the one
 * OracleDataAccess instance created in the constructor. Query methods return the first table of
 * the DataSet. State changes call stored procedures that report through a string output parameter
 * p_flag, where "0" means success. splited_chuShen assigns a registration, Cacel_Split undoes an
 * assignment only while is_extract is not 1, ExtractSplited checks who may extract without
 * changing data, and upd_splited_Extract records the extraction. Caller filter fragments and date
 * strings are spliced into SQL text, and worker lists are first reduced to integers by ToIdList.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data.OracleClient;
using System.Data;

namespace CheckUpBF
{
    public class ZJ_SplitBF
    {
        /// <summary>
        /// Shared by every method; the stored-procedure calls open and close it explicitly around
        /// each call, while the query methods call ExecuteDataset without opening it.
        /// </summary>
        private OracleDataAccess oda = null;

        public ZJ_SplitBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'B
        /// becomes O''B; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Normalises a comma-separated worker id list for IN clauses: empty entries are dropped,
        /// each entry is trimmed of spaces and single quotes and parsed with int.Parse, so "'12', 7
        /// ,," becomes "12,7". A non-numeric entry throws FormatException, and null yields an empty
        /// string.
        /// </summary>
        private static string ToIdList(string workList)
        {
            if (workList == null)
            {
                return string.Empty;
            }

            return string.Join(",", workList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => int.Parse(s.Trim().Trim('\'').Trim()).ToString()).ToArray());
        }

        /// <summary>
        /// 获取未被分配的初审数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetChuShen_NotSplit(string sqlCondtion)
        {
            // sqlCondtion is appended as-is after the always-true "where 1=1", so callers pass
            // either an empty string or text starting with " and ..."; rows come earliest
            // confirmation first.
            string sqlStr = " select t.* from v_chuShen_notSplit t where 1=1 " + sqlCondtion + " order by t.确认时间,体检日期 ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        public DataTable GetChuShenWorkerList()
        {
            // Workers are chosen by which control on FrmCheckMain their role grants; this list
            // uses simpleButton5, while the fu-shen list below uses btnSave.
            string sqlStr = " select  WORKER_ID , REAL_NAME, getpym(real_name) as pym from v_worker_fun_group__role where FATHER_NAME ='FrmCheckMain' and Ctrl_name='simpleButton5' ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        public DataTable GetFuShenWorkerList()
        {
            string sqlStr = " select  WORKER_ID , REAL_NAME ,getpym(real_name) as pym from v_worker_fun_group__role where FATHER_NAME ='FrmCheckMain' and Ctrl_name='btnSave' ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        public DataTable GetMainCheckWorkerList()
        {
            // Covers both controls; distinct collapses the duplicate rows of a worker who holds
            // both grants, so each such worker appears once.
            string sqlStr = " select distinct  WORKER_ID , REAL_NAME ,getpym(real_name) as pym from v_worker_fun_group__role where FATHER_NAME ='FrmCheckMain' and Ctrl_name in ('simpleButton5','btnSave') ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        public DataTable GetMainCheckWorkerList2()
        {
            // Same filter as GetMainCheckWorkerList, with WORKER_Name added to the selected
            // columns.
            string sqlStr = @" select distinct  WORKER_ID ,WORKER_Name, REAL_NAME ,getpym(real_name) as pym from v_worker_fun_group__role where FATHER_NAME ='FrmCheckMain' and Ctrl_name in ('simpleButton5','btnSave') ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        /// <summary>
        /// 进行分发
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="create_by"></param>
        /// <param name="split_by"></param>
        /// <param name="split_to"></param>
        /// <returns></returns>
        public string splited_chuShen(int reg_id, int create_by, int split_by,int split_to)
        {
            // Initial value for the output parameter; the procedure overwrites it, and anything
            // other than "0" afterwards is treated as failure.
            string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            ps.Add("p_REG_ID", reg_id, DbType.Int32);
            ps.Add("p_CREATE_BY", create_by, DbType.Int32);
            ps.Add("p_split_by", split_by, DbType.Int32);
            ps.Add("p_split_to", split_to, DbType.Int32);

            ps.Add("p_flag", flag, DbType.String);
            // p_flag is written by the procedure; Size reserves room for up to 100 characters of
            // the returned flag.
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;
            oda.Open();
            int returnValue = oda.ExecuteNonQuery(CommandType.StoredProcedure, "TJ_FINISH_CONFIRM_split", ps);
            // Read only after execution, when the provider has copied the procedure's output back
            // into the parameter.
            flag = ps["p_flag"].Value.ToString();
            oda.Close();

            string errString = string.Empty;

            // An empty string tells the caller the assignment succeeded; the procedure's flag
            // value itself is not passed on.
            if (flag != "0")
            {
                 errString = "分配操作失败,请联系管理员！";
            }

            return errString;
        }

        /// <summary>
        /// 已分配没有提取的数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetChuShen_Splited(string sqlCondtion)
        {
            // Same appended-condition contract as GetChuShen_NotSplit; rows are ordered by
            // assignment time.
            string sqlStr = " select * from v_chushen_splited t where 1=1 " + sqlCondtion + " order by t.分配时间 ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        /// <summary>
        /// 取消分配功能
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="workId"></param>
        /// <returns></returns>
        public string Cacel_Split(int reg_id, int workId)
        {
            string errInfo = string.Empty;

            // Cancelling is refused once the row has been extracted, so extraction state is
            // checked first; a tj_finish_confirm row for reg_id is expected, since Rows[0] is read
            // without a count check.
            string sqlForExtract = string.Format(" select t.is_extract from tj_finish_confirm t where t.reg_id={0} ", reg_id);

            DataTable dt = oda.ExecuteDataset(sqlForExtract).Tables[0];
            // Only the exact text "1" after trimming blocks the cancel; a null or 0 is_extract
            // falls through to the procedure.
            if (dt.Rows[0]["is_extract"].ToString().Trim() == "1") {
                errInfo = "此记录已经提取，不能再取消分配";
            } else {

                string flag = "0";
                QueryParameterCollection ps = new QueryParameterCollection();

                ps.Add("p_REG_ID", reg_id, DbType.Int32);
                // The caller's worker id is passed as p_CREATE_BY.
                ps.Add("p_CREATE_BY", workId, DbType.Int32);
                ps.Add("p_flag", flag, DbType.String);
                ps["p_flag"].Direction = ParameterDirection.Output;
                ps["p_flag"].Size = 100;
                oda.Open();
                int returnValue = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_CacelZJSplit", ps);
                flag = ps["p_flag"].Value.ToString();
                oda.Close();

                if (flag != "0")
                {
                    errInfo = "分配操作失败,请联系管理员！";
                }
            }

            return errInfo;
        }

        /// <summary>
        /// Returns an empty string when workId may extract reg_id, otherwise a message; no data is
        /// changed here, and the extraction itself is recorded by upd_splited_Extract.
        /// </summary>
        public string ExtractSplited(int reg_id, int workId)
        {
            string upperMsg = string.Empty;

            #region 获取是否开启了强制提取

            // Gates both branches below; while true, a missing confirm row or a row assigned to
            // someone else blocks extraction.
            bool isForceExtract = true;

            #endregion

            #region 强制开启后 不能提取别人分配的单子

            string sqlStr = string.Format(@" select t.tj_finish_confirm_id, t.is_splited, t.split_by,  t.split_to from tj_finish_confirm t where t.reg_id = {0} ", reg_id);
            DataSet ds = oda.ExecuteDataset(sqlStr);

            // No confirm row means the registration was never assigned, which blocks it under
            // forced assignment.
            if (ds.Tables[0].Rows.Count == 0)
            {
                if (isForceExtract)
                {
                    upperMsg = "系统开启了强制分配，此预约单号没有分配给你，不能操作！";
                    return upperMsg;
                }

            }
            else
            {
                if (isForceExtract)
                {
                    // Compared as text: split_to is trimmed and checked against workId.ToString(),
                    // so a null split_to becomes empty and never matches.
                    if (ds.Tables[0].Rows[0]["split_to"].ToString().Trim() != workId.ToString())
                    {
                        upperMsg = "系统开启了强制分配，此预约单号没有分配给你，不能操作！";
                        return upperMsg;
                    }
                }
            }

            #endregion

            return upperMsg;
        }

        /// <summary>
        /// 获取确认后的分配信息 
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <returns></returns>
        public DataTable GetConfrimSplitedInfo(int reg_Id)
        {
            // The inner join drops the row when split_to has no match in jb_worker_lst, e.g. an
            // unassigned registration, so an empty table can mean either no confirm row or no
            // assignee.
            string sqlStr = string.Format(@" select t.tj_finish_confirm_id, t.is_splited, t.split_by,  t.split_to,worker.real_name from tj_finish_confirm t 
                             inner join jb_worker_lst worker on worker.worker_id = t.split_to
                             where t.reg_id = {0} ", reg_Id);
       
            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        /// <summary>
        /// 更改提取信息
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="create_by"></param>
        /// <returns></returns>
        public string upd_splited_Extract(int reg_id, int create_by)
        {
            // Same output-flag protocol as splited_chuShen: "0" yields an empty string, anything
            // else the error text.
            string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            ps.Add("p_REG_ID", reg_id, DbType.Int32);
            ps.Add("p_CREATE_BY", create_by, DbType.Int32);
            ps.Add("p_flag", flag, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;
            oda.Open();
            int returnValue = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_SplitExtractInfo", ps);
            flag = ps["p_flag"].Value.ToString();
            oda.Close();

            string errString = string.Empty;

            if (flag != "0")
            {
                errString = "更改主检分配提取信息失败,请联系管理员！";
            }

            return errString;
        }

        /// <summary>
        /// 获取今天总分配数据
        /// </summary>
        /// <returns></returns>
        public string GetSplitedCountByToday()
        {
            // Comparing formatted day strings against sysdate counts rows split on the database
            // server's current calendar day, whatever the time of day.
            string sqlStr = " select count(reg_id) from tj_finish_confirm t where t.is_splited=1 and  to_char(t.split_date,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            // count() always returns one row, so Rows[0][0] exists and reads "0" when nothing
            // matches.
            return ds.Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// 获取今日已初审数据
        /// </summary>
        /// <returns></returns>
        public string GetSplitedChuShenedByToday()
        {
            // Counts registrations split today that already have a zj_main_check row with
            // chushen_by set; unlike GetSplitedCountByToday, is_splited is not tested here.
            string sqlStr = @" select count(reg_id) from tj_finish_confirm t where  to_char(t.split_date,'yyyy-MM-dd')=to_char(sysdate,'yyyy-MM-dd')
                            and t.reg_id in (select reg_id from  zj_main_check a where a.chushen_by is not null ) ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0].Rows[0][0].ToString();
        }

        public string GetChuShenedByToday()
        {
            // Filtered by the review record's own create_time, not by split date, so reviews of
            // registrations split on earlier days are included.
            string sqlStr = @" select count(reg_id) from  zj_main_check a where a.chushen_by is not null and to_char(a.create_time,'yyyy-MM-dd')=to_char(sysdate,'yyyy-MM-dd') ";


            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// 今日已分配未完成数据
        /// </summary>
        /// <returns></returns>
        public string GetSplitedNotChuShendCount()
        {
            // Today's splits whose reg_id has no reviewed zj_main_check row, i.e. assigned but not
            // yet through first-pass review.
            string sqlStr = @" select count(reg_id) from tj_finish_confirm t where t.is_splited=1 
                            and  to_char(t.split_date,'yyyy-MM-dd')=to_char(sysdate,'yyyy-MM-dd')
                            and t.reg_id not in
                            (select reg_id from zj_main_check a where a.chushen_by is not null) ";

            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0].Rows[0][0].ToString();

        }

        public DataTable GetSplitedCountWithChuShenOrNot()
        {
            // nvl folds a null is_extract into 0, giving one row per is_extract value over all
            // split rows, with no date limit.
            string sqlStr = @" select nvl(t.is_extract,0) as is_extract, count(reg_id) as count from tj_finish_confirm t where t.is_splited=1 
                    group by nvl(t.is_extract,0) ";
            DataSet ds = oda.ExecuteDataset(sqlStr);

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取主检分配通知工作情况
        /// </summary>
        /// <param name="strDate_Start"></param>
        /// <param name="strDate_End"></param>
        public DataTable GetZhuJianWorkNum(string strDate_Start, string strDate_End, string workList)
        {
            // Dates are expected as yyyy-MM-dd text; each query widens them to whole days,
            // 00:00:00 on the start and 23:59:59 on the end.
            string safeStart = EscapeSql(strDate_Start);
            string safeEnd = EscapeSql(strDate_End);
            // The normalised list is reused in all four IN clauses below.
            workList = ToIdList(workList);

            //1、获取分配的初始化表
            string sqlStr = @" select  0 as 序号, t.worker_id as 医生编号,t.worker_name as 主检医生用户名,t.real_name as 主检医生姓名
                            ,0 as 分配初审数量
                            ,0 as 完成初审数量
                            ,0 as 分配复审数量
                            ,0 as 完成复审数量
                            from jb_worker_lst t where t.worker_id in (" + workList + ")";

            // Base table: one row per listed worker with the counts at 0, so workers with no
            // activity in the range still appear.
            DataTable beDt = oda.ExecuteDataset(sqlStr).Tables[0];

            //2、分配初审后的数量
            sqlStr = @" select  t.split_to,count(reg_id) as SplitCount from tj_finish_confirm t where 1=1
                        and t.split_date >= to_date('" + safeStart + @" 00:00:00','yyyy-MM-dd hh24:mi:ss')
                        and t.split_date <= to_date('" + safeEnd + @" 23:59:59','yyyy-MM-dd hh24:mi:ss')
                        and t.split_to in (" + workList + ") group by t.split_to ";

            // Assignments in the range counted per split_to, giving one row per worker.
            DataTable split_dt = oda.ExecuteDataset(sqlStr).Tables[0];

            //3、已完成初审的数量
            sqlStr = @" select t.chushen_by,count(reg_id) as chuShenCount from zj_main_check t where 1=1
                        and t.create_time >= to_date('" + safeStart + @" 00:00:00','yyyy-MM-dd hh24:mi:ss')
                        and t.create_time <= to_date('" + safeEnd + @" 23:59:59','yyyy-MM-dd hh24:mi:ss')
                        and t.chushen_by in (" + workList + ") group by t.chushen_by ";

            // Finished first-pass reviews counted per chushen_by over create_time.
            DataTable chushen_dt = oda.ExecuteDataset(sqlStr).Tables[0];


            //3、已完成复审的数量
            sqlStr = @" select t.modify_by,count(reg_id) as ZhongShenCount from zj_main_check t where 1=1
                        and t.mc_date >= to_date('" + safeStart + @" 00:00:00','yyyy-MM-dd hh24:mi:ss')
                        and t.mc_date <= to_date('" + safeEnd + @" 23:59:59','yyyy-MM-dd hh24:mi:ss')
                        and t.modify_by in (" + workList + ") group by t.modify_by ";

            // Finished second-pass reviews counted per modify_by over mc_date; these fill 完成复审数量.
            DataTable zhongshen_dt = oda.ExecuteDataset(sqlStr).Tables[0];


            //4、整合在一起
            for (int i = 0; i < beDt.Rows.Count; i++)
            {
                // Worker ids are matched as trimmed text against each aggregate's key; each
                // aggregate has one row per worker, so the loops stop at the first match.
                string workId = beDt.Rows[i]["医生编号"].ToString().Trim();

                for (int j = 0; j < split_dt.Rows.Count; j++)
                {
                    string split_to = split_dt.Rows[j]["split_to"].ToString().Trim();

                    if (workId == split_to)
                    {
                        // DataRow column lookup falls back to a case-insensitive match, so
                        // splitCount finds the SplitCount alias however the database cased it.
                        beDt.Rows[i]["分配初审数量"] = split_dt.Rows[j]["splitCount"];
                        break;
                    }
                }

                for (int j = 0; j < chushen_dt.Rows.Count; j++)
                {
                    string chushen_by = chushen_dt.Rows[j]["chushen_by"].ToString().Trim();
                    if (workId == chushen_by)
                    {
                        beDt.Rows[i]["完成初审数量"] = chushen_dt.Rows[j]["chushenCount"];
                        break;
                    }
                }


                for (int j = 0; j < zhongshen_dt.Rows.Count; j++)
                {
                    string zhongshen_by = zhongshen_dt.Rows[j]["modify_by"].ToString().Trim();
                    if (workId == zhongshen_by)
                    {
                        beDt.Rows[i]["完成复审数量"] = zhongshen_dt.Rows[j]["zhongshenCount"];
                        break;
                    }
                }
            }



            //5、排序输出
            DataView objDataView = beDt.DefaultView;
            // Descending by finished first-pass count, ties by finished second-pass count; ToTable
            // copies the rows in that view order into a new table.
            objDataView.Sort = "完成初审数量 desc,完成复审数量 desc";

            DataTable newDt = objDataView.ToTable();


            return newDt;
        }

        /// <summary>
        /// 产看对应日期的分配，初审，复审数量
        /// </summary>
        public DataTable GetWorKNumByWorkIdAndDate(string strDateStart, string strDateEnd, int workId, string workName)
        {
            //生成日期表开始
            DateTime dtStart = Convert.ToDateTime(strDateStart.Trim() + " 00:00:00");
            // Both bounds are parsed at midnight so span.Days is the whole-day difference;
            // Convert.ToDateTime throws on text it cannot parse.
            DateTime dtEnd = Convert.ToDateTime(strDateEnd.Trim() + " 00:00:00");

            TimeSpan span = dtEnd.Subtract(dtStart);

            string sqlDateStart = EscapeSql(strDateStart);
            string sqlDateEnd = EscapeSql(strDateEnd);

            // Start and end three days apart give 3, producing 4 rows; an end before the start
            // gives a negative value and an empty table.
            int days = span.Days;

            DataTable newDt = new DataTable();

            newDt.Columns.Add("日期", typeof(string));
            newDt.Columns.Add("主检医生", typeof(string));
            newDt.Columns.Add("分配初审数量", typeof(int));
            newDt.Columns.Add("完成初审数量", typeof(int));
            newDt.Columns.Add("分配复审数量", typeof(int));
            newDt.Columns.Add("完成复审数量", typeof(int));

            DataRow dr = null;

            // Rows run newest first: i = 0 is the end date and i = days is the start date.
            for (int i = 0; i < days + 1; i++)
            {

                dr = newDt.NewRow();

                // Formatted as yyyy-MM-dd to match the to_char keys the queries return.
                dr["日期"] = dtEnd.AddDays(-i).ToString("yyyy-MM-dd");
                dr["主检医生"] = workName;
                dr["分配初审数量"] = 0;
                dr["完成初审数量"] = 0;
                dr["分配复审数量"] = 0;
                dr["完成复审数量"] = 0;

                newDt.Rows.Add(dr);

            }

            //生成日期表结束
            string sqlStr = string.Format(@" select to_char(split_date,'yyyy-MM-dd') as AccessDate, count(reg_id) as SplitCount from tj_finish_confirm t where 1=1
                            and t.split_date >= to_date('{0} 00:00:00','yyyy-MM-dd hh24:mi:ss')
                            and t.split_date <= to_date('{1} 23:59:59','yyyy-MM-dd hh24:mi:ss')
                            and t.split_to ={2} group by to_char(split_date,'yyyy-MM-dd') ", sqlDateStart, sqlDateEnd, workId);


            // Each aggregate is grouped per formatted day, so a date appears at most once in it;
            // days without activity keep their 0.
            DataTable split_dt = oda.ExecuteDataset(sqlStr).Tables[0];

            //3、已完成初审的数量
            sqlStr = string.Format(@" select to_char(create_time,'yyyy-MM-dd') as AccessDate, count(reg_id) as chuShenCount from zj_main_check t where 1=1
                        and t.create_time >= to_date('{0} 00:00:00','yyyy-MM-dd hh24:mi:ss')
                        and t.create_time <= to_date('{1} 23:59:59','yyyy-MM-dd hh24:mi:ss')
                        and t.chushen_by ={2} group by to_char(create_time,'yyyy-MM-dd') ", sqlDateStart, sqlDateEnd, workId);

            DataTable chushen_dt = oda.ExecuteDataset(sqlStr).Tables[0];


            //3、已完成复审的数量
            sqlStr = string.Format(@" select to_char(mc_date,'yyyy-MM-dd') as AccessDate,count(reg_id) as ZhongShenCount from zj_main_check t where 1=1
                        and t.mc_date >= to_date('{0} 00:00:00','yyyy-MM-dd hh24:mi:ss')
                        and t.mc_date <= to_date('{1} 23:59:59','yyyy-MM-dd hh24:mi:ss')
                        and t.modify_by ={2} group by to_char(mc_date,'yyyy-MM-dd') ", sqlDateStart, sqlDateEnd, workId);

            DataTable zhongshen_dt = oda.ExecuteDataset(sqlStr).Tables[0];

            string tempDate = string.Empty;

            for (int i = 0; i < newDt.Rows.Count; i++)
            {
                tempDate = newDt.Rows[i]["日期"].ToString().Trim();

                // Scans backwards, but with unique date keys any order finds the same row.
                for (int j = split_dt.Rows.Count - 1; j >= 0; j--)
                {
                    string splitDate = split_dt.Rows[j]["accessDate"].ToString().Trim();

                    if (tempDate == splitDate)
                    {
                        newDt.Rows[i]["分配初审数量"] = split_dt.Rows[j]["splitCount"];
                        break;
                    }
                }

                for (int j = chushen_dt.Rows.Count - 1; j >= 0; j--)
                {
                    string chushenDate = chushen_dt.Rows[j]["accessDate"].ToString().Trim();
                    if (tempDate == chushenDate)
                    {
                        newDt.Rows[i]["完成初审数量"] = chushen_dt.Rows[j]["chushenCount"];
                        break;
                    }
                }

                for (int j = zhongshen_dt.Rows.Count - 1; j >= 0; j--)
                {
                    string zhongshenDate = zhongshen_dt.Rows[j]["accessDate"].ToString().Trim();
                    if (tempDate == zhongshenDate)
                    {
                        newDt.Rows[i]["完成复审数量"] = zhongshen_dt.Rows[j]["ZhongShenCount"];
                        break;
                    }
                }

            }


            return newDt;
        }

    }

}

/*
 * Adds per-day detail rows under a scheduling id and reads them back by day, group name, group
 * list or month. Insert calls ins_ex_paijian_detail and translates a non-"0" p_flag through
 * ErrorBF. Each read builds its SQL with the same four aliased columns and runs it on a new
 * QueryBF. The exception is GetMonthByDate, which reads the scheduling header table instead.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 政策排检详情业务类
    /// </summary>
    public class Ex_paijian_detailBF
    {
        //数据库工具类
        OracleDataAccess oda;
        QueryBF query;
        public Ex_paijian_detailBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
        }

        /// <summary>
        /// 添加政策排检详细记录
        /// </summary>
        /// <param name="bean">政策排检详细BE</param>
        /// <param name="errString">异常信息</param>
        public void Insert(Ex_paijian_detailBE bean, ref string errString)
        {
            // Same flag protocol as the other write methods; errors are looked up with the fixed
            // value 5.
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_pj_id", bean.Pj_id, System.Data.DbType.Int32);
            // Day is sent as a String parameter, not a DateTime.
            parms.Add("p_day", bean.Day, System.Data.DbType.String);
            parms.Add("p_group_name", bean.Group_name, System.Data.DbType.String);
            parms.Add("p_num", bean.Num, System.Data.DbType.Int32);
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);
            parms.Add("p_create_by_id",bean.Create_by_id, System.Data.DbType.Int32);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;

            oda.Open();
            int ir = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_ex_paijian_detail", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(flag.ToString(), ref errString, 5);
                
            }
        }


        /// <summary>
        /// 查询政策排检详细及其全部信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Sorted by day, then by pj_id within a day.
            string sqlstr = "select   PJ_ID as 排检号 , DAY  as 日期, GROUP_NAME as 团体名称, NUM as 人数 from ex_paijian_detail order by day ,pj_id ";
            DataTable dt = new QueryBF().GetTable(sqlstr);
            return dt;
        }

        /// <summary>
        /// 根据指定时间获取当天排检详情
        /// </summary>
        /// <param name="day">获取当天</param>
        /// <returns></returns>
        public DataTable GetAllByDay(DateTime day)
        {
            // Both sides are compared as yyyy-MM-dd text, so the time part of day and of the
            // argument is ignored.
            string sqlstr = "select   PJ_ID as 排检号 , DAY  as 日期, GROUP_NAME as 团体名称, NUM as 人数 from ex_paijian_detail where to_char(day,'yyyy-MM-dd') = '" + day.ToString("yyyy-MM-dd") + "' order by day ,pj_id ";
            DataTable dt = new QueryBF().GetTable(sqlstr);
            return dt;
        }

        /// <summary>
        /// 根据团体名称获取排检详情
        /// </summary>
        /// <param name="groupName">团体名称</param>
        /// <returns></returns>
        public DataTable GetAllByDay(string groupName)
        {
            // This overload filters by group name, not by day; null becomes an empty string, and
            // quotes are doubled to keep the literal intact.
            string sqlstr = "select   PJ_ID as 排检号 , DAY  as 日期, GROUP_NAME as 团体名称, NUM as 人数 from ex_paijian_detail where group_name = '" + (groupName ?? "").Replace("'", "''") + "' order by day ,pj_id ";
            DataTable dt = new QueryBF().GetTable(sqlstr);
            return dt;
        }

        /// <summary>
        /// 根据不准确的交接，绑定传输的所有团体进行查询体检记录
        /// </summary>
        /// <param name="groupNames">团体名，各个以'',为隔断</param>
        /// <returns></returns>
        public DataTable GetAllByGroup_jzy(string groupNames)
        {
            // The input is split on ',' and each piece has its quotes doubled before being
            // rejoined. For example, "A','B" becomes in('A','B'), while null or "" becomes in(''),
            // which matches nothing because Oracle treats '' as NULL.
            string[] names = (groupNames ?? "").Split(new string[] { "','" }, StringSplitOptions.None);
            string inList = string.Join("','", names.Select(n => n.Replace("'", "''")).ToArray());
            string sqlstr = "select   PJ_ID as 排检号 , DAY  as 日期, GROUP_NAME as 团体名称, NUM as 人数 from ex_paijian_detail where group_name in('" + inList + "') order by day ,pj_id ";
            DataTable dt = new QueryBF().GetTable(sqlstr);
            return dt;
        }

        /// <summary>
        /// 根据指定时间获取当天该月排检详情
        /// </summary>
        /// <param name="date">获取日期</param>
        /// <returns></returns>
        public DataTable GetMonth(DateTime date)
        {
            // The first seven characters of yyyy-MM-dd give yyyy-MM, which is matched against
            // to_char(day,'yyyy-MM'), latest day first.
            string strDate = date.ToString("yyyy-MM-dd").Substring(0, 7);
            string sqlstr = "select   PJ_ID as 排检号 , DAY  as 日期, GROUP_NAME as 团体名称, NUM as 人数 from ex_paijian_detail where to_char(day,'yyyy-MM') = '" + strDate + "' order by day desc,pj_id ";
            DataTable dt = new QueryBF().GetTable(sqlstr);
            return dt;
        }

        /// <summary>
        /// 根据指定时间获取当天该月排检详情
        /// </summary>
        /// <param name="date">获取日期</param>
        /// <returns></returns>
        public DataTable GetMonthByDate(DateTime date)
        {
            // Uses the same month key, but reads start_date and total from ex_paijian, so it lists
            // the scheduling records that start in that month rather than detail rows.
            string strDate = date.ToString("yyyy-MM-dd").Substring(0, 7);
            string sqlstr = "select   PJ_ID as 排检号 , start_date  as 日期, GROUP_NAME as 团体名称, total as 人数 from ex_paijian where to_char(start_date,'yyyy-MM') = '" + strDate + "' order by start_date desc,pj_id ";
            DataTable dt = new QueryBF().GetTable(sqlstr);
            return dt;
        }
    }
}

/*
 * Manages per-day booking rows in TJ_BOOKING_SCHEDULES, keyed by batch and check date, each with a
 * booked count and a day state. The two readers load one batch's rows and then fill in the Chinese
 * weekday name, a yyyy-MM-dd date text, and the count booked by other batches on the same day.
 * That last value comes from GetDayday_booked_countByCheckDateAndNoInbatchID, which issues one
 * extra query per row. Inserts take the date either as a DateTime or as yyyy-mm-dd text, and
 * DelByBatchID removes all rows of a batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 预约排班计划表
    /// </summary>
    public class Tj_Booking_SchedulesBF
    {
        private QueryBF queryBf;

        public Tj_Booking_SchedulesBF()
        {
            queryBf = new QueryBF();
        }
        public void GetData(int groupID, int batchID)
        {
            QueryBF query = new QueryBF();
            query.GetTable("");

        }

        /// <summary>
        /// 根据批次Id获取排班数据表
        /// </summary>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public DataTable GetDataBybatchID(int batchID)
        {
            DataTable dt = new DataTable();
            QueryBF query = new QueryBF();
            // CHECKWEEK and DAY_BOOKED_COUNT are selected as empty placeholders so the loop below
            // has columns to write into.
            dt = query.GetTable("select t.gr_batch_id," + "''" + " AS CHECKWEEK,t.check_date as CHECKDATE,t.booked_count AS BOOKING_COUNT, '' as DAY_BOOKED_COUNT,DAY_STATE from TJ_BOOKING_SCHEDULES t where t.gr_batch_id = " + batchID);
            foreach (DataRow dr in dt.Rows)
            {

                // The weekday must be taken before the next line replaces CHECKDATE with its text
                // form. The zh-cn culture makes "dddd" give the Chinese day name.
                dr["CHECKWEEK"] = Convert.ToDateTime(dr["CHECKDATE"]).ToString("dddd", new System.Globalization.CultureInfo("zh-cn"));
                dr["CHECKDATE"] = Convert.ToDateTime(dr["CHECKDATE"]).ToString("yyyy-MM-dd");
                // Sums the bookings on this day made by every batch except this one, so the row's
                // own BOOKING_COUNT is not included.
                dr["DAY_BOOKED_COUNT"] = GetDayday_booked_countByCheckDateAndNoInbatchID(Convert.ToInt32(dr["gr_batch_id"]), Convert.ToDateTime(dr["CHECKDATE"]));
            }
            return dt;
        }

        /// <summary>
        /// 根据批次Id获取排班数据表
        /// </summary>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public List<Tj_Booking_SchedulesBE> GetListBybatchID(int batchID)
        {
            DataTable dt = new DataTable();
            QueryBF query = new QueryBF();
            dt = query.GetTable("select t.gr_batch_id," + "''" + " AS CHECKWEEK,t.check_date as CHECKDATE,t.booked_count AS BOOKING_COUNT, '' as DAY_BOOKED_COUNT,DAY_STATE from TJ_BOOKING_SCHEDULES t where t.gr_batch_id = " + batchID);
            List<Tj_Booking_SchedulesBE> lstDay = new List<Tj_Booking_SchedulesBE>();
            Tj_Booking_SchedulesBE be;
            foreach (DataRow dr in dt.Rows)
            {
                be = new Tj_Booking_SchedulesBE();
                be.gr_batch_id = Convert.ToInt32(dr["gr_batch_id"]);
                be.CHECKWEEK = Convert.ToDateTime(dr["CHECKDATE"]).ToString("dddd", new System.Globalization.CultureInfo("zh-cn"));
                be.CHECKDATE = Convert.ToDateTime(dr["CHECKDATE"]).ToString("yyyy-MM-dd");
                // Convert.ToInt32 throws on a database null, so a row with no BOOKED_COUNT or
                // DAY_STATE stops the whole load.
                be.BOOKING_COUNT = Convert.ToInt32(dr["BOOKING_COUNT"]);
                be.DAY_BOOKED_COUNT = GetDayday_booked_countByCheckDateAndNoInbatchID(Convert.ToInt32(dr["gr_batch_id"]), Convert.ToDateTime(dr["CHECKDATE"]));
                be.DAY_STATE = Convert.ToInt32(dr["DAY_STATE"]);
                lstDay.Add(be);
            }
            // Sorting the yyyy-MM-dd text gives date order, because zero-padded year, month and
            // day compare character by character from the largest unit down to the smallest.
            List<Tj_Booking_SchedulesBE> lstNew= lstDay.OrderBy(a => a.CHECKDATE).ToList();
            return lstNew;
        }

        /// <summary>
        /// 根据指定日期获取木有计算该批次的计划数
        /// </summary>
        /// <returns></returns>
        public int GetDayday_booked_countByCheckDateAndNoInbatchID(int batchID, DateTime checkDate)
        {
            QueryBF query = new QueryBF();
            // to_date of the day text yields midnight, so only rows stored at exactly midnight of
            // that day match, and nvl turns a sum over no rows into 0. For example, if batch 5 has
            // 30 and batch 7 has 20 on one day, asking for batch 5 returns 20.
            return query.GetInt("select nvl(sum(b.booked_count),0) from TJ_BOOKING_SCHEDULES b where b.check_date =to_date('" + checkDate.ToString("yyyy-MM-dd") + "', 'yyyy-mm-dd')  and b.gr_batch_id <> " + batchID);
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="batchID"></param>
        /// <param name="checkDate"></param>
        /// <param name="count"></param>
        public void Insert(int groupID, int batchID, DateTime checkDate, int count)
        {
            QueryBF query = new QueryBF();
            // Only the day part of checkDate reaches the database, and this insert leaves
            // DAY_STATE unset.
            query.execSql("insert into TJ_BOOKING_SCHEDULES (TJ_BOOKING_SCHEDULES_ID, TT_GROUPS_ID, GR_BATCH_ID, CHECK_DATE, BOOKED_COUNT) values(SEQ_TJ_BOOKING_SCHEDULES.Nextval, " + groupID + ", " + batchID + ", to_date('" + checkDate.ToString("yyyy-MM-dd") + "', 'yyyy-mm-dd'), " + count + ")");
        }

        /// <summary>
        /// 新增（含日状态）
        /// </summary>
        /// <param name="batchID"></param>
        /// <param name="checkDate"></param>
        /// <param name="count"></param>
        public void Insert(int batchID, string checkDate, int count,int day_state)
        {
            QueryBF query = new QueryBF();
            // checkDate must already be yyyy-mm-dd text for to_date to accept it. Its quotes are
            // doubled before embedding, and this insert stores no group ID.
            query.execSql("insert into TJ_BOOKING_SCHEDULES (TJ_BOOKING_SCHEDULES_ID,  GR_BATCH_ID, CHECK_DATE, BOOKED_COUNT,DAY_STATE) values(SEQ_TJ_BOOKING_SCHEDULES.Nextval,   " + batchID + ", to_date('" + (checkDate == null ? null : checkDate.Replace("'", "''")) + "', 'yyyy-mm-dd'), " + count + ","+day_state+")");
        }

      

        public void GetData(int groupID, int batchID, string startDate, string endDate)
        {

        }

        /// <summary>
        /// 根据批次ID 删除对应记录
        /// </summary>
        /// <param name="batchID"></param>
        public void DelByBatchID(int batchID)
        {
            // Removes every schedule row of the batch; a batch with no rows is left unchanged.
            new QueryBF().execSql("delete tj_booking_schedules t where t.gr_batch_id= " + batchID);
           
        }

      
    }

    /// <summary>
    /// Row shape returned by GetListBybatchID, with CHECKWEEK and CHECKDATE held as display text
    /// rather than dates.
    /// </summary>
    public class Tj_Booking_SchedulesBE
    {
        public Tj_Booking_SchedulesBE()
        {
        }
        public Int32 gr_batch_id { get; set; }
        public String CHECKWEEK { get; set; }
        public String CHECKDATE { get; set; }
        public Int32 BOOKING_COUNT { get; set; }
        public Int32 DAY_BOOKED_COUNT { get; set; }
        public Int32 DAY_STATE { get; set; }
    }
}

/*
 * Builds a four-column string table of how many people are registered per day, per date range or
 * per time slot, counted with count(*) from v_tj_regist_tj_arrange. The day and range rows are
 * compared against a capacity from Query_sys_para_lstBF.Get_QTCS_CheckNumber. The constructor
 * creates the columns once. Each public Get method then clears the rows of that same table, adds
 * its rows and returns the table object itself. A later call on the same instance therefore
 * empties and refills a table that a caller may still hold.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using CommonAccess;



namespace CheckUpBF
{
    public class Tj_regist_tj_arrangeBF
    {
        /// <summary>
        /// Shared result table: its columns are fixed by GetTmpTjArrangeDataTableColumn, its rows
        /// are rebuilt on each public call, and every value is stored as a string.
        /// </summary>
        DataTable dtTjArrange = null;
        OracleDataAccess oda = null;

        public Tj_regist_tj_arrangeBF()
        {
            dtTjArrange = new DataTable();
            // The columns must exist before any AddNew method writes rows by column name.
            GetTmpTjArrangeDataTableColumn();
            oda = new OracleDataAccess();

        }

        /// <summary>
        /// 根據安排時間類型返回DataTable
        /// </summary>
        /// <param name="arrange">一周内、十天、十五天</param>
        /// <returns></returns>
        public DataTable GetTjArrangeByArrange(string arrange)
        {
            // arrange must exactly equal one of the three Chinese labels for one week, ten days or
            // fifteen days; any other value leaves the table empty, though the capacity is still
            // read.
            string maxCheckNumber;
            DataTable dtTjArrangeResult = null;

            dtTjArrange.Rows.Clear();
            // One capacity value is used for every row, so each day's spare count is measured
            // against the same maximum.
            maxCheckNumber = new Query_sys_para_lstBF().Get_QTCS_CheckNumber();

            if (arrange.Equals("一周内"))
            {
                // Day offsets start at 1 from the database date, so the one-week list covers the
                // next seven days and leaves out today.
                AddNewDtTjArrangeRow(1, maxCheckNumber);
                AddNewDtTjArrangeRow(2, maxCheckNumber);
                AddNewDtTjArrangeRow(3, maxCheckNumber);
                AddNewDtTjArrangeRow(4, maxCheckNumber);
                AddNewDtTjArrangeRow(5, maxCheckNumber);
                AddNewDtTjArrangeRow(6, maxCheckNumber);
                AddNewDtTjArrangeRow(7, maxCheckNumber);
            }

            if (arrange.Equals("十天"))
            {
                AddNewDtTjArrangeRow(1, maxCheckNumber);
                AddNewDtTjArrangeRow(2, maxCheckNumber);
                AddNewDtTjArrangeRow(3, maxCheckNumber);
                AddNewDtTjArrangeRow(4, maxCheckNumber);
                AddNewDtTjArrangeRow(5, maxCheckNumber);
                AddNewDtTjArrangeRow(6, maxCheckNumber);
                AddNewDtTjArrangeRow(7, maxCheckNumber);
                AddNewDtTjArrangeRow(8, maxCheckNumber);
                AddNewDtTjArrangeRow(9, maxCheckNumber);
                AddNewDtTjArrangeRow(10, maxCheckNumber);
            }
            if (arrange.Equals("十五天"))
            {
                AddNewDtTjArrangeRow(1, maxCheckNumber);
                AddNewDtTjArrangeRow(2, maxCheckNumber);
                AddNewDtTjArrangeRow(3, maxCheckNumber);
                AddNewDtTjArrangeRow(4, maxCheckNumber);
                AddNewDtTjArrangeRow(5, maxCheckNumber);
                AddNewDtTjArrangeRow(6, maxCheckNumber);
                AddNewDtTjArrangeRow(7, maxCheckNumber);
                AddNewDtTjArrangeRow(8, maxCheckNumber);
                AddNewDtTjArrangeRow(9, maxCheckNumber);
                AddNewDtTjArrangeRow(10, maxCheckNumber);
                AddNewDtTjArrangeRow(11, maxCheckNumber);
                AddNewDtTjArrangeRow(12, maxCheckNumber);
                AddNewDtTjArrangeRow(13, maxCheckNumber);
                AddNewDtTjArrangeRow(14, maxCheckNumber);
                AddNewDtTjArrangeRow(15, maxCheckNumber);
            }

            dtTjArrangeResult = dtTjArrange;
            return dtTjArrangeResult;
        }

        /// <summary>
        /// Counts registrations whose STATE_TIME falls on the day dayNumber days after the
        /// database's current date, comparing both sides as yyyy-mm-dd text, and appends one row.
        /// Example: capacity "50" and a count of "12" give SparePerson "38"; a count above the
        /// capacity gives a negative spare value.
        /// </summary>
        private void AddNewDtTjArrangeRow(int dayNumber, string maxCheckNumber)
        {
            string currentDateTime = GetCurrentDateTime(dayNumber, "yyyy-mm-dd");
            string sql = "select count(*) from v_tj_regist_tj_arrange t where to_char(STATE_TIME,'yyyy-mm-dd') = :date_time";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("date_time", currentDateTime, DbType.String);
            oda.Open();
            String currentCheckNumber = oda.ExecuteScalar(CommandType.Text, sql, param).ToString();
            oda.Close();
            DataRow rows = dtTjArrange.NewRow();
            rows["TjArrangeDateTime"] = currentDateTime;
            rows["TjArrangeCountPerson"] = currentCheckNumber;
            rows["MaxTjPerson"] = maxCheckNumber;
            rows["SparePerson"] = (StaticTool.ToDecimal(maxCheckNumber) - StaticTool.ToDecimal(currentCheckNumber)).ToString();
            dtTjArrange.Rows.Add(rows);
        }

        /// <summary>
        /// Date-string overload of the day row: dateTime must already be in yyyy-mm-dd form to
        /// equal to_char of STATE_TIME.
        /// </summary>
        private void AddNewDtTjArrangeRow(string dateTime, string maxCheckNumber)
        {
            string sql = "select count(*) from v_tj_regist_tj_arrange t where to_char(STATE_TIME,'yyyy-mm-dd') = :date_time";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("date_time", dateTime, DbType.String);
            oda.Open();
            String currentCheckNumber = oda.ExecuteScalar(CommandType.Text, sql, param).ToString();
            oda.Close();
            DataRow rows = dtTjArrange.NewRow();
            rows["TjArrangeDateTime"] = dateTime;
            rows["TjArrangeCountPerson"] = currentCheckNumber;
            rows["MaxTjPerson"] = maxCheckNumber;
            rows["SparePerson"] = (StaticTool.ToDecimal(maxCheckNumber) - StaticTool.ToDecimal(currentCheckNumber)).ToString();
            dtTjArrange.Rows.Add(rows);
        }

        /// <summary>
        /// Produces a single row that covers the whole range and is labelled with the start date,
        /// not one row per day.
        /// </summary>
        public DataTable GetTjArrangeByDataTime(string startDateTime, string endDateTime)
        {
            string maxCheckNumber;
            DataTable dtTjArrangeResult = null;

            dtTjArrange.Rows.Clear();
            maxCheckNumber = new Query_sys_para_lstBF().Get_QTCS_CheckNumber();

            AddNewDtTjArrangeRow(startDateTime, endDateTime,maxCheckNumber);

            dtTjArrangeResult = dtTjArrange;
            return dtTjArrangeResult;
        }

        /// <summary>
        /// Counts registrations that start at or after startDateTime and end at or before
        /// endDateTime. Both strings must parse with Convert.ToDateTime and fit Oracle's
        /// 'yyyy-MM-dd hh24:mi:ss' mask. The label comes from ToShortDateString, so its format
        /// follows the current culture.
        /// </summary>
        private void AddNewDtTjArrangeRow(string startDateTime, string endDateTime, string maxCheckNumber)
        {
            string dateTime = Convert.ToDateTime(startDateTime).ToShortDateString();
            string sql = "select count(*) from v_tj_regist_tj_arrange t where STATE_TIME >= to_date(:start_time,'yyyy-MM-dd hh24:mi:ss') and END_TIME <= to_date(:end_time,'yyyy-MM-dd hh24:mi:ss')";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("start_time", startDateTime, DbType.String);
            param.Add("end_time", endDateTime, DbType.String);
            oda.Open();
            String currentCheckNumber = oda.ExecuteScalar(CommandType.Text, sql, param).ToString();
            oda.Close();
            DataRow rows = dtTjArrange.NewRow();
            rows["TjArrangeDateTime"] = dateTime;
            rows["TjArrangeCountPerson"] = currentCheckNumber;
            rows["MaxTjPerson"] = maxCheckNumber;
            rows["SparePerson"] = (StaticTool.ToDecimal(maxCheckNumber) - StaticTool.ToDecimal(currentCheckNumber)).ToString();
            dtTjArrange.Rows.Add(rows);
        }
        /// <summary>
        /// Adds one row per row of timeDT. Each row's start_time and end_time times of day are
        /// appended after a space to startDateTime and endDateTime, so an empty timeDT gives an
        /// empty table. Unlike the day methods, this one takes no capacity.
        /// </summary>
        public DataTable GetTjDetailArrangeByDataTime(string startDateTime, string endDateTime,DataTable timeDT)
        {
           
            DataTable dtTjArrangeResult = null;

            dtTjArrange.Rows.Clear();

            for (int i = 0; i < timeDT.Rows.Count; i++)
            {
              string  start_time = startDateTime + " " +  timeDT.Rows[i]["start_time"].ToString().Trim();
              string  end_time = endDateTime+ " " +  timeDT.Rows[i]["end_time"].ToString().Trim();
              AddNewDtTjDetailArrangeRow(start_time, end_time);

            }

            dtTjArrangeResult = dtTjArrange;
            return dtTjArrangeResult;
        }

        private void AddNewDtTjDetailArrangeRow(string startDateTime, string endDateTime)
        {
            DateTime DateTime_start = Convert.ToDateTime(startDateTime);
            DateTime DateTime_end = Convert.ToDateTime(endDateTime);
            // Hours and minutes are not zero-padded, so a slot from 08:00 to 09:30 is labelled
            // 8:0-9:30.
            string temp_time = DateTime_start.Hour.ToString() + ":" + DateTime_start.Minute.ToString() + "-" + DateTime_end.Hour.ToString() + ":" + DateTime_end.Minute.ToString();
            string sql = "select count(*) from v_tj_regist_tj_arrange t where STATE_TIME >= to_date(:start_time,'yyyy-MM-dd hh24:mi:ss') and END_TIME <= to_date(:end_time,'yyyy-MM-dd hh24:mi:ss')";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("start_time", startDateTime, DbType.String);
            param.Add("end_time", endDateTime, DbType.String);
            oda.Open();
            String currentCheckNumber = oda.ExecuteScalar(CommandType.Text, sql, param).ToString();
            oda.Close();
            DataRow rows = dtTjArrange.NewRow();
            rows["TjArrangeDateTime"] = temp_time;
            rows["TjArrangeCountPerson"] = currentCheckNumber;
            // Slot rows carry no capacity, so both the maximum and the spare columns stay "0".
            rows["MaxTjPerson"] = "0";
            rows["SparePerson"] = "0";
            dtTjArrange.Rows.Add(rows);
        }

        private void GetTmpTjArrangeDataTableColumn()
        {
            dtTjArrange.Columns.Add("TjArrangeDateTime", typeof(string));
            dtTjArrange.Columns.Add("TjArrangeCountPerson", typeof(string));
            dtTjArrange.Columns.Add("MaxTjPerson", typeof(string));
            dtTjArrange.Columns.Add("SparePerson", typeof(string));
        }

        /// <summary>
        /// Takes the date from the database's sysdate rather than the local clock and always
        /// returns yyyy-mm-dd text; continueDay 0 gives today and 1 gives tomorrow.
        /// </summary>
        public string GetCurrentDateTime(int continueDay, string returnFormat)
        {
            string sql = "select to_char(sysdate + " + continueDay + ",'yyyy-mm-dd') from dual";
            oda.Open();
            string dateTime = (oda.ExecuteScalar(sql)).ToString();
            oda.Close();
            return dateTime;
        }

        private void InsertTjArrange(string startDataTime, string endDataTime)
        {

        }
    }
}

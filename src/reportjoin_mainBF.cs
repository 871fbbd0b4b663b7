/*
 * Manages report header rows in reportjoin_main. Insert creates a row through ins_reportjoin_main
 * and returns its id from an output parameter, and Delete removes one row by id. The queries list
 * the distinct years present, list one creator's headers (optionally limited to some years), and
 * test whether a date range overlaps any stored range. The main_id values here are the ones the
 * reportjoin_detail queries filter on. Each query opens the shared OracleDataAccess when it is
 * closed and closes it in finally.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
	/// Description:	统计上报总表 Biz类
	/// </summary>

    public class reportjoin_mainBF
    {


        /// <summary>
        /// One connection object per instance; each method closes it when done.
        /// </summary>
        private OracleDataAccess oda;


        public reportjoin_mainBF()
        {
            oda = new OracleDataAccess();
        }


        /// <summary>
        /// 添加统计上报总表信息
        /// </summary>
        /// <param name="bean">统计上报总表对象</param>
        public int Insert(reportjoin_mainBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            int mainId = 0;
            parms.Add("p_STATISTICSDATE1", bean.StatisticsDate1, DbType.DateTime);
            parms.Add("p_STATISTICSDATE2", bean.StatisticsDate2, DbType.DateTime);
            parms.Add("p_STATISTICSMONEY", bean.StatisticsMoney, DbType.Double);
            parms.Add("p_OTHERMONEY", bean.OtherMoney, DbType.Double);
            parms.Add("p_JOINMONEY", bean.JoinMoney, DbType.Double);
            parms.Add("p_JOINDATE", bean.JoinDate, DbType.DateTime);
            parms.Add("p_CREATE_BY", bean.Create_By, DbType.Int32);
            parms.Add("p_CREATE_NAME", bean.Create_Name, DbType.String);
            // The "0" string is only a starting value; p_mainId is switched to output below and is
            // read as an Int32 after the call.
            parms.Add("p_mainId", flag, DbType.Int32);
            parms.Add("p_flag", flag, DbType.String);
            parms["p_mainId"].Direction = ParameterDirection.Output;
            parms["p_mainId"].Size = 100;
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_reportjoin_main", parms);
            flag = parms["p_flag"].Value.ToString();
            // The id is read whether or not the flag reports an error, so callers get both the
            // return value and errString to check.
            mainId = Convert.ToInt32(parms["p_mainId"].Value);
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
            return mainId;
        }

        /// <summary>
        /// 删除统计上报总表信息
        /// </summary>
        public bool Delete(int main_id)
        {
            bool IsSuccess = false;
            string strSql = string.Format(" delete from reportjoin_main where main_id={0} ", main_id);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                oda.ExecuteNonQuery(strSql);
                IsSuccess = true;
            }
            catch
            {

            }
            finally
            {
                oda.Close();
            }
            return IsSuccess;
        }

        /// <summary>
        /// 获取时间统计统计年度信息
        /// </summary>
        public List<string> GetYearList(ref string strResult)
        {
            // Reset first, so a message left here comes only from this call.
            strResult = string.Empty;
            List<string> listYear = new List<string>();
            // One four-digit year string per distinct year found in statisticsdate1, in no set
            // order.
            string strSql = @" select distinct(to_char(t.statisticsdate1,'yyyy')) as colYear from reportjoin_main t ";
            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                DataTable dt = oda.ExecuteDataset(strSql).Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    listYear.Add(dt.Rows[i][0].ToString().Trim());
                }
            }
            catch (Exception ex)
            {
                // A failure does not throw: the list holds the years read so far, possibly none,
                // and strResult holds the message.
                strResult = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return listYear;
        }

        /// <summary>
        /// 获取上报主表统计日期部分
        /// </summary>
        public DataTable GetMainListByYear(string strYears,int workId)
        {
            string strSql = string.Empty;
            QueryParameterCollection parms = new QueryParameterCollection();
            // An empty year list means no year filter: every header created by workId is returned.
            if (strYears == string.Empty)
            {
                strSql = string.Format(@" select MAIN_ID,STATISTICSDATE1,STATISTICSDATE2,STATISTICSMONEY,OTHERMONEY,JOINMONEY,JOINDATE,CREATE_BY,CREATE_NAME from reportjoin_main t where t.create_by={0} order by t.statisticsdate1", workId);

            }
            else
            {
                // The years are bound as parameters, while workId, an int, is written into the
                // text.
                strSql = string.Format(@" select MAIN_ID,STATISTICSDATE1,STATISTICSDATE2,STATISTICSMONEY,OTHERMONEY,JOINMONEY,JOINDATE,CREATE_BY,CREATE_NAME from reportjoin_main t where to_char(t.statisticsdate1, 'yyyy') in ({0}) and t.create_by={1} order by t.statisticsdate1", BindYearList(strYears, parms), workId);
            }
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable dt = null;
            try
            {
                // Only the year branch adds parameters, so the count selects the matching
                // ExecuteDataset overload.
                if (parms.Count > 0)
                {
                    dt = oda.ExecuteDataset(CommandType.Text, strSql, parms).Tables[0];
                }
                else
                {
                    dt = oda.ExecuteDataset(strSql).Tables[0];
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
            finally
            {
                oda.Close();
            }
            return dt;
        }

        /// <summary>
        /// Same scheme as the id list in reportjoin_detailBF: two parts become :year0,:year1. The
        /// values stay strings because they are compared with to_char output. Stripping quotes
        /// makes quoted and unquoted lists bind the same values.
        /// </summary>
        private static string BindYearList(string yearList, QueryParameterCollection parms)
        {
            string[] parts = yearList.Split(',');
            string[] names = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                names[i] = ":year" + i;
                parms.Add("year" + i, parts[i].Trim().Trim('\'').Trim(), DbType.String);
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// 判断日期段是否存在
        /// </summary>
        public bool IsExitsDate(DateTime startDT, DateTime endDT)
        {
            // Every stored range is read and compared in memory.
            string sql = @" select t.statisticsdate1,t.statisticsdate2 from   reportjoin_main t ";
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable dt = null;
            bool b = false;
            try
            {
                dt = oda.ExecuteDataset(sql).Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DateTime dtTime1 = Convert.ToDateTime(dt.Rows[i]["statisticsdate1"]);
                    DateTime dtTime2 = Convert.ToDateTime(dt.Rows[i]["statisticsdate2"]);
                    // The three tests catch a start inside an existing range, an end inside one,
                    // and a new range that covers one. Bounds are inclusive: with times as
                    // numbers, an existing range 1–10 and a new range 10–15 overlap because 10
                    // equals the end, while 11–15 does not.
                    if (((startDT >= dtTime1) && (startDT <= dtTime2)) || ((endDT >= dtTime1) && (endDT <= dtTime2)) || ((startDT <= dtTime1) && (endDT >= dtTime2)))
                    {
                        b = true;
                        // The first overlap is enough, so the loop stops.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
            finally
            {
                oda.Close();
            }
            return b;
        }
    }

    
}

/*
 * Lists people for department check statistics. GetNotCheckByKsID asks a database function for
 * each person's state in one department and keeps the unfinished ones. GetNotGuideBack returns a
 * fixed set of aliased person columns, optionally limited to a registration date range.
 */
using System;
using System.Linq;
using Common;
using CheckUpBE;
using System.Data;
namespace CheckUpBF
{
    public class KsCheckStatBF
    {
        /// <summary>
        /// Created in the constructor and used by both methods.
        /// </summary>
        private QueryBF query;
        private Tools tools;
        public KsCheckStatBF()
        {
            query = new QueryBF();
            tools = new Tools();
        }


        /// <summary>
        /// 科室未检查的人
        /// </summary>
        /// <returns></returns>
        public DataTable GetNotCheckByKsID(int ksID)
        {
            // Adds a state column that is set to 1 only for people whose department state is 未检完
            // or 未检. All other rows keep a null state and are excluded by the filter passed below.
            DataTable dt = query.GetTable("select * from v_fendavio_TodayQianDao");
            dt.Columns.Add("state", typeof(int));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int regID = Convert.ToInt32(dt.Rows[i]["reg_id"]);
                // One scalar query per person, so the cost grows with the number of rows.
                string str = query.GetScalar("select GetKsCheckState( " + regID + ", " + ksID + ") from dual");
                if (str == "未检完" || str == "未检")
                {
                    dt.Rows[i]["state"] = 1;
                }
            }
            // Passes the filter expression state = 1 to GetCondisonTable.
            return query.GetCondisonTable(dt, "state = 1");
        }


        /// <summary>
        /// 未导检人员，可按登记日期
        /// </summary>
        /// <returns></returns>
        public DataTable GetNotGuideBack(string startDate, string endDate)
        {
            string where = "";
            // The date condition is added only when the start date is non-empty. It begins with "
            // where " because the base query has none, and both end days are included in full.
            if (startDate != "")
            {
                string tmpStartDate = EscapeSqlLiteral(startDate) + " 00:00:00";
                string tmpEndDate = EscapeSqlLiteral(endDate) + " 23:59:59";
                where = " where (reg_date >= to_date('" + tmpStartDate + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + tmpEndDate + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            string str;
            str = "select ccode as 客户编号,barcode as 预约单号,check_in_no as 检查序号,name as 姓名,sex_name as 性别,identity_card as 身份证,get_group_all_name_by_id(dwid)as 所属单位,get_group_all_name_by_id(group_id) as 体检跟随单位,phone1 as 手机,phone2 as 电话 from v_fendavio_GuideNotBack";
            str = str + where;
            return query.GetTable(str);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes so they stay inside the SQL string literal. Null passes
            // through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

/*
 * Builds two report tables from the v_zyl_user_check_com view. QueryCom gives one row per charge
 * item with its distinct registration count and amount due, and QueryKs gives one row per
 * department and item with its count. Both first run a DISTINCT query for the row keys and then
 * run one count query per key through the shared QueryBF instance. Each call replaces its result
 * table field with a new table, so a table returned earlier is not changed by a later call.
 */
using System;
using System.Data;
using CheckUpBE;
using System.Data.OracleClient;
using System.Data.Common;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// ۲ ӡ
    /// </summary>
    public class Report_QueryS
    {
        /// <summary>
        /// 췽
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// 췽
        /// </summary>
        private QueryBF query;
        private DataTable groupTable;
        private DataTable batchTable;
        private DataTable dayTable;
        private DataTable monthTable;
        private DataTable yearTable;
        private DataTable docTable;
        private DataTable ksTable;
        private DataTable comTable;
        /// <summary>
        /// SQL fragment appended to every query here. It starts with a space so it can follow a
        /// number or literal directly, and it limits all counts to rows with is_checked = 1.
        /// </summary>
        private string isChecked = " and is_checked = 1";

        public Report_QueryS()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
        }

        /// <summary>
        /// Replaces comTable with a new, empty table. All six columns are typed string, so the
        /// counts and amounts assigned later are stored as text.
        /// </summary>
        private void createComTable()
        {
            comTable = new DataTable();
            comTable.Columns.Add("科室", typeof(string));
            comTable.Columns.Add("收费项目名称", typeof(string));
            comTable.Columns.Add("检查人次", typeof(string));
            comTable.Columns.Add("项目收费价格", typeof(string));
            comTable.Columns.Add("应收金额", typeof(string));
            comTable.Columns.Add("实收价格", typeof(string));
        }

        public DataTable QueryCom(string whereStr)
        {
            createComTable();
            // whereStr is caller SQL appended verbatim. It must be empty or begin with a space and
            // an "and" condition, because the count query below appends it straight after a
            // number. DISTINCT covers the whole selected row, so one com_id with two prices or
            // departments yields two rows.
            string sqlStr = "select distinct(com_id),com_name,com_pay_price,ksname from v_zyl_user_check_com where 1=1 "
                + whereStr + isChecked;
            DataTable table = query.GetTable(sqlStr);

            for (int i = 0; i < table.Rows.Count; i++)
            {
                
                int cid = Convert.ToInt32(table.Rows[i]["com_id"]);
                string cname = table.Rows[i]["com_name"].ToString();
                string price = table.Rows[i]["com_pay_price"].ToString();
                string ksname = table.Rows[i]["ksname"].ToString();
                // Several view rows that share a reg_id count once. The filter is com_id plus
                // whereStr only, not the row's price or department.
                int comCount = query.GetInt("select count(distinct reg_id) from v_zyl_user_check_com where com_id = " + cid +
                    whereStr + isChecked);
                DataRow row = comTable.NewRow();
                row["科室"] = ksname;
                row["收费项目名称"] = cname;
                row["检查人次"] = comCount;
                row["项目收费价格"] = price;
                row["应收金额"] = "";
                row["实收价格"] = "";
                if (price != "")
                {
                    row["应收金额"] = comCount * Convert.ToDouble(price);
                    row["实收价格"] = "";
                }
                comTable.Rows.Add(row);
            }
            return comTable;
        }

        /// <summary>
        /// 科室统计报表
        /// </summary>
        /// <param name="dateStr"></param>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public DataTable QueryKs(string dateStr,int groupid)
        {
            createKsTable();
            string whereStr = "";
            // A groupid of -1 means no group filter. Any other value is expanded by
            // getItSlefAndChilder into text placed straight after "in", so that text must carry
            // its own parentheses.
            if (groupid != -1)
            {
                GroupPayQueryBF groupboll = new GroupPayQueryBF();
                string groupids=groupboll.getItSlefAndChilder(groupid);
                whereStr="and group_id in "+groupids+"";
            }
            string sqlStr = "select distinct(ksnameid),ksname from v_zyl_user_check_com where 1=1 " + dateStr + isChecked + whereStr;
            DataTable table = query.GetTable(sqlStr);

            for (int i = 0; i < table.Rows.Count; i++)
            {
                int ksnameid = Convert.ToInt32(table.Rows[i]["ksnameid"]);
                string ksname = table.Rows[i]["ksname"].ToString();
                // For each department, this fetches its items under the same filters and counts
                // distinct reg_id per item and department. A department with no matching items
                // adds no rows.
                sqlStr = "select distinct com_id,com_name from v_zyl_user_check_com where ksnameid = " + ksnameid + dateStr + isChecked+whereStr;
                DataTable cTable = query.GetTable(sqlStr);
                for (int j = 0; j < cTable.Rows.Count; j++)
                {
                    int comid = Convert.ToInt32(cTable.Rows[j]["com_id"]);
                    string comnaem = cTable.Rows[j]["com_name"].ToString();
                    int comCount = query.GetInt("select count(distinct reg_id) from v_zyl_user_check_com where com_id = " + comid +
                        " and ksnameid = " + ksnameid + dateStr + isChecked+whereStr);
                    DataRow row = ksTable.NewRow();
                    row["科室"] = ksname;
                    row["体检收费项目"] = comnaem;
                    row["检查人次"] = comCount;
                    ksTable.Rows.Add(row);
                }
            }
            return ksTable;
        }

        private void createKsTable()
        {
            ksTable = new DataTable();
            ksTable.Columns.Add("科室", typeof(string));
            ksTable.Columns.Add("体检收费项目", typeof(string));
            ksTable.Columns.Add("检查人次", typeof(string));
        }
    }

}

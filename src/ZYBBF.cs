/*
 * Builds occupational-health report tables from Oracle views, running its queries through the
 * QueryBF helper. Text placed inside SQL literals goes through EscapeSql, while the ResultByString
 * methods append a caller-supplied filter fragment to a fixed SELECT. GetZYBHZResultByString
 * produces the summary. It loads rows that carry group_id and check_type, adds count columns
 * including one per displayed hazard type, then fills each row with counts from further queries
 * limited to a date window.
 */
using System;
using System.Linq;
using System.Data;

using Websharp.Data;
using Common;
using CheckUpBE;


namespace CheckUpBF
{
    public   class ZYBBF
    {
        /// <summary>
        /// Runs every query in this class; none of the methods here opens or closes a connection
        /// itself.
        /// </summary>
        private QueryBF query;
        OracleDataAccess oda;
        Tools tool = new Tools();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ZYBBF()
        {
            query = new QueryBF();
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal, for example
        /// it's becomes it''s. Null passes through as null, which string concatenation then renders
        /// as nothing.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable GetAllGroup()
        {
            string sqlString = " select  group_id ,pym, group_name , father from v_tt_groups ";
            return query.GetTable(sqlString);
        }

        public string GetPYM(string str)
        {
            // getpym is a database function called through dual; its result comes back as the
            // string from QueryBF.GetScalar.
            string sql = "select getpym('" + EscapeSql(str) + "') from dual";
            string pym = query.GetScalar(sql);
            return pym;
        }

        public DataTable GetZYBResultByString(string sqlString) {
            // sqlString must be empty or begin with a joiner such as " and ", because it follows
            // where 1=1 directly.
            sqlString = " select  * from v_zyb_whys_yszyb t where 1=1 " + sqlString + " ";
            return query.GetTable(sqlString);
        }

        public DataTable GetZYJJResultByString(string sqlString) {
            sqlString = " select  * from v_zyb_zyjj_zyjjz t where 1=1 " + sqlString + " ";
            return query.GetTable(sqlString);
        }

        public DataTable GetZYBHZResultByString(string dateStart, string dateEnd ,string dwString) {
            // dwString follows the same rule: empty, or a condition starting with a joiner,
            // appended after where 1=1.
            string sqlString = @" select  * from v_zyb_hz_1 t where 1=1 " + dwString;

            DataTable result = query.GetTable(sqlString);
            result.Columns.Add("检查人数", typeof(string));
            result.Columns.Add("检查女工数", typeof(string));

            // Only hazard types with is_show = 1 get a column, in place order. The same rows drive
            // the per-type counts below, so columns and counts line up. Each whystype_name must
            // differ from the others and from the fixed column names, because Columns.Add rejects
            // duplicate names.
            sqlString = @"select t.tj_zyb_whystype_id, t.whystype_name from tj_zyb_whystype t where t.is_show = 1 order by t.place";
            DataTable dtWhys = query.GetTable(sqlString);
            for (int i= 0 ; i< dtWhys.Rows.Count; i++)
            {
                result.Columns.Add(dtWhys.Rows[i]["whystype_name"].ToString(), typeof(string));
            }
           
            result.Columns.Add("职业禁忌人数", typeof(string));
            result.Columns.Add("职业病人数", typeof(string));
            result.Columns.Add("疑似职业病人数", typeof(string));
            result.Columns.Add("有损害人数", typeof(string));
            string tempString;
            if (result.Rows.Count > 0)
            {
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    // group_id and check_type must be present and numeric in every summary row, or
                    // Convert.ToInt32 throws.
                    int groupId = Convert.ToInt32(result.Rows[i]["group_id"].ToString());
                    int checkType = Convert.ToInt32(result.Rows[i]["check_type"].ToString());
                    // Date window used by every count for this row. It runs from dateStart at
                    // 00:00:00 through dateEnd at 23:59:59, both inclusive, and each date must
                    // match the yyyy-MM-dd mask.
                    string temp2String = @" and reg_id in (select reg_id from v_fendavio_check_time where   time >= to_date('" + EscapeSql(dateStart) + @" 00:00:00','yyyy-MM-dd hh24:mi:ss' ) and time <= to_date('" + EscapeSql(dateEnd) + @" 23:59:59','yyyy-MM-dd hh24:mi:ss' ))";
                    string dw2 = " and  group_id =" + groupId;

                    sqlString = "select reg_id,ccode as 档案号,  barcode as 体检号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,group_id,GROUP_ID  from V_tj_zyb_REG_CLIENT_BASE where check_type =" + checkType;
                    sqlString += temp2String + dw2;
                    DataTable dtReg = query.GetTable(sqlString);
                    // Females are counted in memory from the registrations already loaded. For
                    // example, 12 rows with 5 marked 女 set 检查人数 to "12" and 检查女工数 to "5".
                    DataRow[] dtNvgong = dtReg.Select("性别 = '女'");
                    result.Rows[i]["检查人数"] = dtReg.Rows.Count.ToString();
                    result.Rows[i]["检查女工数"] = dtNvgong.Length.ToString();
          


                    for (int j = 0; j < dtWhys.Rows.Count; j++)
                    {
                        int whyType = Convert.ToInt32(dtWhys.Rows[j]["tj_zyb_whystype_id"].ToString());
                        // Counts reg_id rows, not distinct reg_id values as the three counts below
                        // do.
                        string sql = "select count(reg_id) from v_tj_zyb_whys_result t where group_id=" + groupId + "  and check_type=" + checkType + " and  tj_zyb_whystype_id = " + whyType + temp2String;
                        string returnNum = query.GetScalar(sql);
                        result.Rows[i][dtWhys.Rows[j]["whystype_name"].ToString()] =returnNum;
                    }

                    sqlString = "select count( distinct(reg_id)) from v_tj_zyb_zyjj_result t where group_id=" + groupId + " and check_type =" + checkType + temp2String;
                    tempString = query.GetScalar(sqlString);
                    result.Rows[i]["职业禁忌人数"] = tempString;

                    // zyb_result_type 3, 2 and 1 fill the occupational disease, suspected
                    // occupational disease and damage columns respectively, each as a distinct
                    // reg_id count.
                    sqlString = "select count(distinct(reg_id)) from v_tj_zyb_result t where group_id=" + groupId + " and check_type= "+ checkType+ " and  t.zyb_result_type = 3" + temp2String;
                    tempString = query.GetScalar(sqlString);
                    result.Rows[i]["职业病人数"] = tempString;

                    sqlString = "select count(distinct(reg_id)) from v_tj_zyb_result t where group_id=" + groupId + " and check_type= " + checkType + " and  t.zyb_result_type = 2" + temp2String;
                    tempString = query.GetScalar(sqlString);
                    result.Rows[i]["疑似职业病人数"] = tempString;

                    sqlString = "select count(distinct(reg_id)) from v_tj_zyb_result t where group_id=" + groupId + " and check_type= " + checkType + " and  t.zyb_result_type = 1" + temp2String;
                    tempString = query.GetScalar(sqlString);
                    result.Rows[i]["有损害人数"] = tempString;


                }

            }

          


            return result;
        }
    }


}
